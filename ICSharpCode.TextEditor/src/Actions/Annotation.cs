using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Actions
{
	public class Annotation : AbstractEditAction
	{
		public override void Execute(TextArea textArea)
		{
			// A read-only document is left unchanged; the annotation is never applied.
			if (textArea.Document.ReadOnly) {
				return;
			}
			textArea.Annotation();
		}
	}
}
