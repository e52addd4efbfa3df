using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Actions
{
	public class CancelAnnotation : AbstractEditAction
	{
		public override void Execute(TextArea textArea)
		{
			// Read-only documents keep their annotations; the cancel does nothing then.
			if (textArea.Document.ReadOnly) {
				return;
			}
			textArea.CancelAnnotation();
		}
	}
}
