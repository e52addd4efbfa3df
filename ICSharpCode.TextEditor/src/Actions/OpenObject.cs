using ICSharpCode.TextEditor.Gui.CompletionWindow;
using ICSharpCode.TextEditor.Document;
namespace ICSharpCode.TextEditor.Actions
{
	public class OpenObject : AbstractEditAction
	{
		private string tempObjName = "";
		public override void Execute(TextArea textArea)
		{
			// Keeps the current selection when the clipboard handler opens the object.
			textArea.AutoClearSelection = false;
			tempObjName = textArea.ClipboardHandler.OpenObject(null, null);
		}

		public string findObjectName(TextArea textArea)
		{
			// Execute stores its result in a field, so the value returned next is the one from
			// this call.
			Execute(textArea);
			return tempObjName;
		}
	}
}
