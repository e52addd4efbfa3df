namespace ICSharpCode.TextEditor
{
	public enum TextAreaUpdateType
	{
		WholeTextArea,
		LinesBetween
	}
	
	/// <summary>
	/// A repaint request queued on the document until CommitUpdate.
	/// </summary>
	public class TextAreaUpdate
	{
		TextAreaUpdateType type;
		int startLine, endLine;
		
		public TextAreaUpdate(TextAreaUpdateType type)
		{
			this.type = type;
		}
		
		/// <summary>
		/// For LinesBetween: the lines from startLine to endLine, both included.
		/// </summary>
		public TextAreaUpdate(TextAreaUpdateType type, int startLine, int endLine)
		{
			this.type = type;
			this.startLine = startLine;
			this.endLine = endLine;
		}
		
		public TextAreaUpdateType TextAreaUpdateType {
			get { return type; }
		}
		
		public int StartLine {
			get { return startLine; }
		}
		
		public int EndLine {
			get { return endLine; }
		}
	}
}
