using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
    public class DebugRunHelper
    {
        DocumentLine preDocumentLine;
        public DocumentLine PreDocumentLine
        {
            get { return preDocumentLine; }
            set { preDocumentLine = value; }
        }

        public int PreLineNumber
        {
            get
            {
                // Returns -1 while no line is stored, otherwise the stored line's 1-based number.
                if (preDocumentLine == null) return -1;
                return preDocumentLine.LineNumber;
            }
        }
    }
}
