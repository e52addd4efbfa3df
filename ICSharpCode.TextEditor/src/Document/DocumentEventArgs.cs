using System;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// A change of the text: Length characters at Offset were replaced by Text.
	/// </summary>
	public class DocumentEventArgs : EventArgs
	{
		int offset, length;
		string text;
		
		public DocumentEventArgs(int offset, int length, string text)
		{
			this.offset = offset;
			this.length = length;
			this.text = text;
		}
		
		public int Offset {
			get { return offset; }
		}
		
		public int Length {
			get { return length; }
		}
		
		public string Text {
			get { return text; }
		}
	}
}
