using System;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// Delegate that peeks characters in an array to access the document text.
	/// </summary>
	public delegate void BufferPeeker(char[] buffer, int offset, int count, object state);
}
