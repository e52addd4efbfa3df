using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit{
    /// <summary>
    /// Sets how much text the focus renderer leaves bright around the caret. Only Sentence and
    /// Paragraph are given their own handling; any other level except None uses the whole line.
    /// </summary>
    public enum FocusModeLevel {
        None,
        Sentence,
        Paragraph,
        Block
    }

}
