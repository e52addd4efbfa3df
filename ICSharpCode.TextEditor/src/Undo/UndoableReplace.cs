/*
 * Reverts or repeats one recorded text replacement at a fixed offset. Undo swaps newText back to
 * oldText, and Redo does the reverse. Each assumes the document is in the other state.
 */
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Undo
{
	/// <summary>
	/// One change of the text: oldText at offset became newText.
	/// </summary>
	public class UndoableReplace : IUndoableOperation
	{
		IDocument document;
		int offset;
		string oldText, newText;
		
		public UndoableReplace(IDocument document, int offset, string oldText, string newText)
		{
			this.document = document;
			this.offset = offset;
			this.oldText = oldText;
			this.newText = newText;
		}
		
		public void Undo()
		{
			document.Replace(offset, newText.Length, oldText);
		}
		
		public void Redo()
		{
			document.Replace(offset, oldText.Length, newText);
		}
	}
}
