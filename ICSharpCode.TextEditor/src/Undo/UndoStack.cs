using System;
using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Undo
{
	/// <summary>
	/// Undo and redo history of a document. Operations pushed between StartUndoGroup and the matching
	/// EndUndoGroup become one step.
	/// </summary>
	public class UndoStack
	{
		Stack<IUndoableOperation> undostack = new Stack<IUndoableOperation>();
		Stack<IUndoableOperation> redostack = new Stack<IUndoableOperation>();
		List<IUndoableOperation> group;
		int undoGroupDepth;
		bool replaying;
		
		/// <summary>
		/// Raised for each step that goes onto the stack.
		/// </summary>
		public event EventHandler<OperationEventArgs> OperationPushed;
		
		public bool CanUndo {
			get { return undostack.Count > 0; }
		}
		
		public bool CanRedo {
			get { return redostack.Count > 0; }
		}
		
		public void StartUndoGroup()
		{
			if (undoGroupDepth++ == 0) {
				group = new List<IUndoableOperation>();
			}
		}
		
		public void EndUndoGroup()
		{
			if (undoGroupDepth == 0)
				throw new InvalidOperationException("EndUndoGroup without StartUndoGroup");
			if (--undoGroupDepth == 0) {
				if (group.Count == 1) {
					PushStep(group[0]);
				} else if (group.Count > 1) {
					PushStep(new UndoQueue(group));
				}
				group = null;
			}
		}
		
		/// <summary>
		/// Records a change; the changes made while undoing or redoing are not recorded.
		/// </summary>
		public void Push(IUndoableOperation operation)
		{
			if (replaying) {
				return;
			}
			if (undoGroupDepth > 0) {
				group.Add(operation);
			} else {
				PushStep(operation);
			}
		}
		
		public void Undo()
		{
			if (undostack.Count > 0) {
				IUndoableOperation operation = undostack.Pop();
				replaying = true;
				try {
					operation.Undo();
				} finally {
					replaying = false;
				}
				redostack.Push(operation);
			}
		}
		
		public void Redo()
		{
			if (redostack.Count > 0) {
				IUndoableOperation operation = redostack.Pop();
				replaying = true;
				try {
					operation.Redo();
				} finally {
					replaying = false;
				}
				undostack.Push(operation);
			}
		}
		
		public void ClearAll()
		{
			undostack.Clear();
			redostack.Clear();
		}
		
		void PushStep(IUndoableOperation operation)
		{
			undostack.Push(operation);
			redostack.Clear();
			if (OperationPushed != null) {
				OperationPushed(this, new OperationEventArgs(operation));
			}
		}
	}
}
