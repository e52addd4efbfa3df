using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Bookmark tied to a DocumentLine, with Text caching that line's text.
    /// </summary>
    public class Bookmark
    {
        public bool IsEnabled { get; set; } = true;
        public int Id { get; set; } = -1;
        public string Name { get; set; } = string.Empty;

        private DocumentLine _line;

        public Bookmark(DocumentLine line, int id)
        {
            Line = line;
            Id = id;
        }

        public DocumentLine Line
        {
            get 
            {
                return _line;
            }
            set
            {
                // Null and the current line are ignored. The delimiter handler moves from the old
                // line to the new one.
                if (_line != value && value != null)
                {
                    if (_line != null)
                        _line.OnDelimiterLengthChanged -= Value_OnDelimiterLengthChanged;
                    _line = value;
                    Text = value?.Text;
                    value.OnDelimiterLengthChanged += Value_OnDelimiterLengthChanged;
                }
            }
        }

        private void Value_OnDelimiterLengthChanged(DocumentLine obj)
        {
            // A deleted line leaves the last cached text in place.
            if (!obj.IsDeleted)
            {
                Text = obj?.Text;
            }
        }

        public int LineNumber
        {
            get
            {
                if (Line != null)
                    return Line.LineNumber;
                // -1 when no line is set.
                return -1;
            }
        }
        public string Text { get; set; }
    }
}
