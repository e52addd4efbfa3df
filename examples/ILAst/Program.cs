using System;
using System.Collections.Generic;
using ICSharpCode.Decompiler.ILAst;

namespace ILAst
{
	class Program
	{
		static void Main(string[] args)
		{
			// The nodes a yield state machine's MoveNext was found to hold, each at its position in
			// the new body; they are handed over out of order.
			ILLabel start = new ILLabel { Name = "IL_0000" };
			ILLabel state1 = new ILLabel { Name = "IL_0010" };
			ILLabel state2 = new ILLabel { Name = "IL_0020" };
			ILLabel done = new ILLabel { Name = "IL_0030" };
			ILTryCatchBlock tryBlock = new ILTryCatchBlock();

			YieldVMStat stat = new YieldVMStat();
			stat.addNewNode(new ILExpression(ILCode.YieldReturn, null, new ILExpression(ILCode.Ldc_I4, 1)), 2);
			stat.addNewNode(start, 0);
			stat.addNewNode(state1, 1);
			stat.addNewNode(new ILExpression(ILCode.Br, state2), 3);
			stat.addNewNode(state2, 4);
			stat.addNewNode(new ILExpression(ILCode.YieldReturn, null, new ILExpression(ILCode.Ldc_I4, 2)), 5);
			stat.addNewNode(new ILExpression(ILCode.Leave, done), 6);
			stat.addNewNode(done, 7);
			// Position 5 is taken, so this node is placed after the last one.
			stat.addCreateNewNode(new ILExpression(ILCode.YieldReturn, null, new ILExpression(ILCode.Ldc_I4, 3)), 5);

			// Positions 5 and 6 belong to a try block.
			stat.tryBlockMapping[5] = new ILTryCatchBlockInfo { blk = tryBlock, nodelistRef = tryBlock.TryBlock };
			stat.tryBlockMapping[6] = stat.tryBlockMapping[5];

			Print(stat.outputNewBody(), "");
		}

		static void Print(List<ILNode> body, string indent)
		{
			foreach (ILNode node in body)
			{
				if (node is ILTryCatchBlock)
				{
					Console.WriteLine(indent + ".try {");
					Print(((ILTryCatchBlock)node).TryBlock, indent + "    ");
					Console.WriteLine(indent + "}");
				}
				else
				{
					Console.WriteLine(indent + node);
				}
			}
		}
	}
}
