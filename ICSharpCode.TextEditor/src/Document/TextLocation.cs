namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// A place in the document: X is the column (characters from the line start), Y the line, both from 0.
	/// </summary>
	public struct TextLocation
	{
		int x, y;
		
		public TextLocation(int column, int line)
		{
			x = column;
			y = line;
		}
		
		public int X {
			get { return x; }
		}
		
		public int Y {
			get { return y; }
		}
	}
}
