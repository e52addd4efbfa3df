namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
	/// <summary>
	/// An entry of a completion list.
	/// </summary>
	public interface ICompletionData
	{
	}
}
