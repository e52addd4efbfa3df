namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// A stretch of text between two positions; StartPosition comes first in the document.
	/// </summary>
	public class DefaultSelection : ISelection
	{
		IDocument document;
		TextLocation startPosition, endPosition;
		
		public DefaultSelection(IDocument document, TextLocation startPosition, TextLocation endPosition)
		{
			this.document = document;
			this.startPosition = startPosition;
			this.endPosition = endPosition;
		}
		
		public TextLocation StartPosition {
			get { return startPosition; }
		}
		
		public TextLocation EndPosition {
			get { return endPosition; }
		}
		
		public int Offset {
			get { return document.PositionToOffset(startPosition); }
		}
		
		public int Length {
			get { return document.PositionToOffset(endPosition) - Offset; }
		}
		
		public string SelectedText {
			get { return document.GetText(Offset, Length); }
		}
	}
}
