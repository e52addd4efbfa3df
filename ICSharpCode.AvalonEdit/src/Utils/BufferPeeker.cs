using System;

namespace ICSharpCode.AvalonEdit.Utils
{
	/// <summary>
	/// Delegate that peeks characters in an array to access the document text.
	/// </summary>
	public delegate void BufferPeeker(char[] buffer, int offset, int count, object state);
}
