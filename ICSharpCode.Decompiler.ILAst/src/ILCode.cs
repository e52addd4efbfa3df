namespace ICSharpCode.Decompiler.ILAst
{
	public enum ILCode
	{
		Nop,
		Ldc_I4,
		Br,
		Leave,
		Ret,
		Throw,
		Rethrow,
		Endfinally,
		YieldReturn,
		YieldBreak
	}

	public static class ILCodeExtensions
	{
		/// <summary>
		/// True when the node is an expression whose code never goes on to the next node; false for
		/// any other node and for no node at all.
		/// </summary>
		public static bool IsUnconditionalControlFlow(this ILNode node)
		{
			ILExpression expr = node as ILExpression;
			if (expr == null)
			{
				return false;
			}
			switch (expr.Code)
			{
				case ILCode.Br:
				case ILCode.Leave:
				case ILCode.Ret:
				case ILCode.Throw:
				case ILCode.Rethrow:
				case ILCode.Endfinally:
				case ILCode.YieldBreak:
					return true;
				default:
					return false;
			}
		}
	}
}
