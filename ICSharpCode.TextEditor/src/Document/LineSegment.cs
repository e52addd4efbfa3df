namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// One line of the document: where it starts, its text length and the length of its line break.
	/// </summary>
	public class LineSegment
	{
		int offset, length, delimiterLength;
		
		public LineSegment(int offset, int length, int delimiterLength)
		{
			this.offset = offset;
			this.length = length;
			this.delimiterLength = delimiterLength;
		}
		
		public int Offset {
			get { return offset; }
		}
		
		/// <summary>
		/// Length without the line break.
		/// </summary>
		public int Length {
			get { return length; }
		}
		
		public int DelimiterLength {
			get { return delimiterLength; }
		}
	}
}
