using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// The insertion point. It is kept as a document offset and moves with the text when text changes before it.
	/// </summary>
	public class Caret
	{
		TextArea textArea;
		int offset;
		
		public Caret(TextArea textArea)
		{
			this.textArea = textArea;
		}
		
		public int Offset {
			get { return offset; }
			set {
				offset = System.Math.Max(0, System.Math.Min(value, textArea.Document.TextLength));
				textArea.CaretMoved();
			}
		}
		
		public TextLocation Position {
			get { return textArea.Document.OffsetToPosition(offset); }
			set { Offset = textArea.Document.PositionToOffset(value); }
		}
		
		public int Line {
			get { return Position.Y; }
		}
		
		public int Column {
			get { return Position.X; }
		}
		
		/// <summary>
		/// Text replaced in front of the caret shifts it; a caret inside the replaced text goes to the end of the new text.
		/// </summary>
		internal void Follow(DocumentEventArgs e)
		{
			if (offset >= e.Offset + e.Length) {
				offset += e.Text.Length - e.Length;
			} else if (offset > e.Offset) {
				offset = e.Offset + e.Text.Length;
			}
		}
	}
}
