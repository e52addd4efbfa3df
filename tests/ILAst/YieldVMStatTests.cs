/*
 * Checks how YieldVMStat turns ILAst nodes, each added at an integer position, into a method body.
 * Nodes come out in position order whatever the order they were added. A position mapped in
 * tryBlockMapping puts its node into that try block, and the block itself takes that place in the
 * body. A YieldBreak is appended unless the last node is a Ret. addNewNode refuses a taken
 * position, addCreateNewNode appends instead, and the clear and reset methods empty the collected
 * nodes and the state counters.
 */
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.Decompiler.ILAst;
using Xunit;

namespace Tests.ILAst
{
	public class YieldVMStatTests
	{
		private static ILExpression Yield(int value)
		{
			// A yield return of one int constant, so each such node prints as
			// YieldReturn(Ldc_I4(n)).
			return new ILExpression(ILCode.YieldReturn, null, new ILExpression(ILCode.Ldc_I4, value));
		}

		[Fact]
		public void OutputNewBody_BuildsBodyInPositionOrder()
		{
			ILLabel a = new ILLabel { Name = "a" };
			ILLabel b = new ILLabel { Name = "b" };
			ILLabel c = new ILLabel { Name = "c" };
			ILExpression first = Yield(1), second = Yield(2), inTry = Yield(3);
			ILTryCatchBlock tryBlock = new ILTryCatchBlock();
			YieldVMStat stat = new YieldVMStat();
			// Positions are added out of order and leave 1 and 6 unused, so only the sorting by
			// position can give the expected body.
			stat.addNewNode(b, 2);
			stat.addNewNode(a, 0);
			stat.addNewNode(first, 3);
			stat.addNewNode(new ILExpression(ILCode.Br, c), 4);
			stat.addNewNode(c, 5);
			stat.addNewNode(inTry, 7);
			stat.addNewNode(second, 8);
			// Position 7 maps to the try block, so inTry goes into its TryBlock list rather than
			// into the body.
			stat.tryBlockMapping[7] = new ILTryCatchBlockInfo { blk = tryBlock, nodelistRef = tryBlock.TryBlock };

			List<ILNode> body = stat.outputNewBody();

			// The expected body shows a Nop between a and b, and no Br to c, which is followed
			// directly by c.
			Assert.Equal(new[] { "a:", "Nop()", "b:", "YieldReturn(Ldc_I4(1))", "c:" }, body.Take(5).Select(n => n.ToString()));
			Assert.Same(tryBlock, body[5]);
			Assert.Equal(new ILNode[] { inTry }, tryBlock.TryBlock);
			Assert.Same(second, body[6]);
			Assert.Equal(ILCode.YieldBreak, ((ILExpression)body[7]).Code);
			Assert.Equal(8, body.Count);
		}

		[Fact]
		public void AddingAtTakenPosition()
		{
			ILExpression first = Yield(1), ret = new ILExpression(ILCode.Ret, null), appended = Yield(3);
			YieldVMStat stat = new YieldVMStat();
			stat.addNewNode(first, 0);
			stat.addNewNode(ret, 1);

			// The taken position is refused and nothing is replaced.
			Assert.False(stat.addNewNode(Yield(2), 0));
			Assert.True(stat.addCreateNewNode(appended, 0));
			// The appended node comes after ret although position 0 was given; Take(3) leaves out
			// the YieldBreak that follows it.
			Assert.Equal(new ILNode[] { first, ret, appended }, stat.outputNewBody().Take(3));
		}

		[Fact]
		public void YieldBreakAddedOnlyWhenControlCanFlowOut()
		{
			YieldVMStat stat = new YieldVMStat();
			// An empty stat still yields a body of one YieldBreak.
			Assert.Equal(ILCode.YieldBreak, ((ILExpression)stat.outputNewBody().Single()).Code);

			stat.addNewNode(new ILExpression(ILCode.Ret, null), 0);
			Assert.Equal(ILCode.Ret, ((ILExpression)stat.outputNewBody().Single()).Code);

			stat.clearCreatedNodes();
			stat.addNewNode(Yield(1), 0);
			// After clearCreatedNodes the earlier Ret is gone, so a YieldBreak follows the yield
			// again.
			Assert.Equal(ILCode.YieldBreak, ((ILExpression)stat.outputNewBody().Last()).Code);
		}

		[Fact]
		public void ResetStatVariable_ResetsLocalState()
		{
			YieldVMStat stat = new YieldVMStat { fieldStat = 2, localStat = 3 };
			stat.localStatChangedPos[4] = 3;

			stat.resetStatVariable();

			Assert.Equal(0, stat.fieldStat);
			Assert.Equal(0, stat.localStat);
			Assert.Empty(stat.localStatChangedPos);
		}
	}
}
