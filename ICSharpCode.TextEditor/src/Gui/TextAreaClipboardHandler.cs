using System;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	public class TextAreaClipboardHandler
	{
		TextArea textArea;
		
		public TextAreaClipboardHandler(TextArea textArea)
		{
			this.textArea = textArea;
		}
		
		/// <summary>
		/// The name of the object to open: the selected text, or else the name under the caret
		/// (letters, digits, '_' and '.' as in "dbo.Orders").
		/// </summary>
		public string OpenObject(object sender, EventArgs e)
		{
			if (textArea.SelectionManager.HasSomethingSelected) {
				return textArea.SelectionManager.SelectedText.Trim();
			}
			IDocument document = textArea.Document;
			int start = textArea.Caret.Offset;
			int end = start;
			while (start > 0 && IsNameChar(document.GetCharAt(start - 1))) {
				--start;
			}
			while (end < document.TextLength && IsNameChar(document.GetCharAt(end))) {
				++end;
			}
			return document.GetText(start, end - start);
		}
		
		static bool IsNameChar(char c)
		{
			return TextUtilities.IsLetterDigitOrUnderscore(c) || c == '.';
		}
	}
}
