using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing {
    /// <summary>
    /// Layer on the focus slot of the text view; it never takes hit tests, so clicks pass through
    /// to the text.
    /// </summary>
    internal class FocusLayer : Layer {
        private TextArea textArea;

        public FocusLayer (TextArea textArea) : base (textArea.TextView, KnownLayer.Focus) {
            this.textArea = textArea;
            IsHitTestVisible = false;
        }
    }
}
