using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Actions
{
	/// <summary>
	/// Tab key: indents the lines of a selection that spans lines, otherwise types a tab at the caret.
	/// </summary>
	public class Tab : AbstractEditAction
	{
		/// <summary>
		/// Puts a tab in front of lines y1 to y2; a selection that ends at the start of y2 leaves y2 alone.
		/// </summary>
		protected void InsertTabs(IDocument document, ISelection selection, int y1, int y2)
		{
			for (int i = y2; i >= y1; --i) {
				if (i == selection.EndPosition.Y && selection.EndPosition.X == 0 && i > y1) {
					continue;
				}
				document.Insert(document.GetLineSegment(i).Offset, "\t");
			}
		}
		
		/// <summary>
		/// Types a tab at the caret, replacing the selected text.
		/// </summary>
		protected void InsertTabAtCaretPosition(TextArea textArea)
		{
			textArea.SelectionManager.RemoveSelectedText();
			textArea.Document.Insert(textArea.Caret.Offset, "\t");
		}
		
		public override void Execute(TextArea textArea)
		{
			if (textArea.Document.ReadOnly) {
				return;
			}
			textArea.Document.UndoStack.StartUndoGroup();
			ISelection selection = textArea.SelectionManager.HasSomethingSelected ? textArea.SelectionManager.SelectionCollection[0] : null;
			if (selection != null && selection.StartPosition.Y != selection.EndPosition.Y) {
				InsertTabs(textArea.Document, selection, selection.StartPosition.Y, selection.EndPosition.Y);
				textArea.AutoClearSelection = false;
			} else {
				InsertTabAtCaretPosition(textArea);
			}
			textArea.Document.UndoStack.EndUndoGroup();
		}
	}
}
