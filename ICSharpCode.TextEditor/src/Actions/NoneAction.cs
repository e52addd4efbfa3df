using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor.Src.Actions
{
    /// <summary>
    /// Edit action that does nothing when executed.
    /// </summary>
    internal class NoneAction:ICSharpCode.TextEditor.Actions.AbstractEditAction 
    {
        public override void Execute(TextArea textArea)
        {
        }
    }
}
