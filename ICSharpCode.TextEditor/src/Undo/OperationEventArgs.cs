using System;

namespace ICSharpCode.TextEditor.Undo
{
	public class OperationEventArgs : EventArgs 
	{
		IUndoableOperation op;
		
		/// <summary>
		/// The operation is stored as given, and null is not rejected.
		/// </summary>
		public OperationEventArgs(IUndoableOperation op) 
		{
			this.op = op;
		}
		
		public IUndoableOperation Operation {
			get {
				return op;
			}
		}
	}
}
