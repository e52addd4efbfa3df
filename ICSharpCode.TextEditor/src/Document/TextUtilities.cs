namespace ICSharpCode.TextEditor.Document
{
	public static class TextUtilities
	{
		public static bool IsLetterDigitOrUnderscore(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}
	}
}
