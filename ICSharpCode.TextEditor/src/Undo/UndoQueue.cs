using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Undo
{
	/// <summary>
	/// The operations of one undo group, undone last-first as one step.
	/// </summary>
	public class UndoQueue : IUndoableOperation
	{
		List<IUndoableOperation> operations;
		
		public UndoQueue(List<IUndoableOperation> operations)
		{
			this.operations = operations;
		}
		
		public void Undo()
		{
			for (int i = operations.Count - 1; i >= 0; --i) {
				operations[i].Undo();
			}
		}
		
		public void Redo()
		{
			foreach (IUndoableOperation operation in operations) {
				operation.Redo();
			}
		}
	}
}
