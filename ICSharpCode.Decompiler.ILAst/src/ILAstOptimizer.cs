using System;
using System.Collections.Generic;
using System.Linq;
using Mono.Cecil;

namespace ICSharpCode.Decompiler.ILAst
{
	public class ILTryCatchBlockInfo
	{
		public ILTryCatchBlock blk;
		public List<ILNode> nodelistRef;
	}

	public class YieldVMStat
	{
		public int scanningStat = 0;
		public int fieldStat = 0;
		public int localStat = 0;
		public int localDisposeFlag = 0;
		public int localReturnValue = 0;
		public ILVariable statILVariable = null;
		public ILVariable diposeFlagILVariable = null;
		public ILExpression firstStatSwitchExpr = null;
		public bool markingLocalChangePos = false;

        private Dictionary<int, ILNode> newBody = new Dictionary<int, ILNode>();
		public List<ILNode> usefulList = new List<ILNode>();
		public Dictionary<ILLabel, int> labelMaping = new Dictionary<ILLabel, int>();
		public List<ILLabel> fistStateSwitchLabelList = new List<ILLabel>();
		public Dictionary<int, int> fieldStatChangedPos = new Dictionary<int, int>();
		public Dictionary<int, int> localStatChangedPos = new Dictionary<int, int>();
		public Dictionary<int, ILTryCatchBlockInfo> tryBlockMapping = new Dictionary<int, ILTryCatchBlockInfo>();

		public void resetStatVariable()
		{
			fieldStat = 0;
			localStat = 0;
			localDisposeFlag = 0;
			localReturnValue = 0;
			localStatChangedPos.Clear();
			markingLocalChangePos = false;
		}

		public bool addNewNode(ILNode node, int pos)
		{
			// An occupied position leaves the body unchanged and returns false.
			if (newBody.ContainsKey(pos))
			{
				return false;
			}
			if (pos > maxCodePos)
			{
				maxCodePos = pos;
			}
			newBody.Add(pos, node);
			return true;
		}

		public bool addCreateNewNode(ILNode node, int pos)
		{
			if (newBody.ContainsKey(pos))
			{
				// An occupied position does not reject the node: it is appended one past the
				// highest position used so far, so it is emitted last.
				return addNewNode(node, maxCodePos + 1);
			}
			return addNewNode(node, pos);
		}

		/// <summary>
		/// -1 means nothing is stored yet.
		/// </summary>
		private int maxCodePos = -1;

		public void clearCreatedNodes()
		{
			maxCodePos = -1;
            newBody.Clear();
		}

		public List<ILNode> outputNewBody()
		{
			List<ILNode> ret = new List<ILNode>();
			ILNode lastNode = null;
			HashSet<ILTryCatchBlock> trySet = new HashSet<ILTryCatchBlock>();
			// Positions are emitted in ascending order; unused positions are skipped.
			for (int index = 0; index <= maxCodePos; index++)
			{
                if (newBody.ContainsKey(index))
				{
					List<ILExpression> nop_arg = new List<ILExpression>();

					//concat two labels with a Nop
					if (lastNode != null)
					{
                        if (lastNode is ILLabel && newBody[index] is ILLabel)
						{
							// A Nop is placed between two consecutive labels so they stay separate
							// statements.
							ret.Add(new ILExpression(ILCode.Nop, null, nop_arg));	//nop
						}
                        else if (lastNode is ILExpression && newBody[index] is ILLabel && (lastNode as ILExpression).Code == ILCode.Br &&
                                 ((lastNode as ILExpression).Operand as ILLabel).Name == (newBody[index] as ILLabel).Name)
						{
							// A branch straight to the label that follows it only falls through,
							// so the branch is dropped and the label kept.
							ret.Remove(lastNode);
						}
					}

                    lastNode = newBody[index];
                    if (tryBlockMapping.ContainsKey(index))
					{
						// The try block is emitted once, where its first mapped node appears.
						// Later mapped nodes go into its own list instead of the outer list.
						if (!trySet.Contains(tryBlockMapping[index].blk))
						{
							trySet.Add(tryBlockMapping[index].blk);
							ret.Add(tryBlockMapping[index].blk);
						}
						tryBlockMapping[index].nodelistRef.Add(lastNode);
					}
					else
					{
                        ret.Add(lastNode);
					}
				}
			}
			//End of function, will never flow out.
			if (!ret.LastOrDefault().IsUnconditionalControlFlow())
			{
				ret.Add(new ILExpression(ILCode.YieldBreak, null, new ILExpression[] { }));
			}
			return ret;
		}
	}
}
