using System.Collections.Generic;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// Holds the selection of a text area: none, or one stretch of text.
	/// </summary>
	public class SelectionManager
	{
		IDocument document;
		List<ISelection> selectionCollection = new List<ISelection>();
		
		public SelectionManager(IDocument document)
		{
			this.document = document;
		}
		
		public List<ISelection> SelectionCollection {
			get { return selectionCollection; }
		}
		
		public bool HasSomethingSelected {
			get { return selectionCollection.Count > 0; }
		}
		
		public string SelectedText {
			get { return HasSomethingSelected ? selectionCollection[0].SelectedText : ""; }
		}
		
		/// <summary>
		/// Selects the text between the two positions, in either order; equal positions select nothing.
		/// </summary>
		public void SetSelection(TextLocation anchor, TextLocation end)
		{
			selectionCollection.Clear();
			int anchorOffset = document.PositionToOffset(anchor);
			int endOffset = document.PositionToOffset(end);
			if (anchorOffset < endOffset) {
				selectionCollection.Add(new DefaultSelection(document, anchor, end));
			} else if (endOffset < anchorOffset) {
				selectionCollection.Add(new DefaultSelection(document, end, anchor));
			}
		}
		
		public void ClearSelection()
		{
			selectionCollection.Clear();
		}
		
		public void RemoveSelectedText()
		{
			if (HasSomethingSelected) {
				ISelection selection = selectionCollection[0];
				selectionCollection.Clear();
				document.Remove(selection.Offset, selection.Length);
			}
		}
	}
}
