using System.Collections.Generic;
using System.Linq;

namespace ICSharpCode.Decompiler.ILAst
{
	/// <summary>
	/// A node of a method body in the IL abstract syntax tree.
	/// </summary>
	public abstract class ILNode
	{
	}

	/// <summary>
	/// A jump target inside a body.
	/// </summary>
	public class ILLabel : ILNode
	{
		public string Name;

		public override string ToString()
		{
			return Name + ":";
		}
	}

	/// <summary>
	/// One operation: its code, its operand (a label for branches, a constant ...) and
	/// the expressions it takes as arguments.
	/// </summary>
	public class ILExpression : ILNode
	{
		public ILCode Code { get; set; }
		public object Operand { get; set; }
		public List<ILExpression> Arguments { get; set; }

		public ILExpression(ILCode code, object operand, List<ILExpression> args)
		{
			this.Code = code;
			this.Operand = operand;
			this.Arguments = args;
		}

		public ILExpression(ILCode code, object operand, params ILExpression[] args)
			: this(code, operand, new List<ILExpression>(args))
		{
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			if (Operand is ILLabel)
			{
				parts.Add(((ILLabel)Operand).Name);
			}
			else if (Operand != null)
			{
				parts.Add(Operand.ToString());
			}
			parts.AddRange(Arguments.Select(a => a.ToString()));
			return Code + "(" + string.Join(", ", parts) + ")";
		}
	}

	/// <summary>
	/// A protected region and the nodes of its try block.
	/// </summary>
	public class ILTryCatchBlock : ILNode
	{
		public List<ILNode> TryBlock = new List<ILNode>();
	}

	/// <summary>
	/// A local variable of the method.
	/// </summary>
	public class ILVariable
	{
	}
}
