namespace ICSharpCode.TextEditor.Actions
{
	/// <summary>
	/// What a key bound in TextEditorControl.EditActions does to the text area.
	/// </summary>
	public abstract class AbstractEditAction
	{
		public abstract void Execute(TextArea textArea);
	}
}
