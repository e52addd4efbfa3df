using System;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Order matters only for how the status is stored; callers compare by name.
    /// </summary>
    public enum BreakpointStatus
    {
        Disabled,
        Enabled,
        Invalid
    }

    public class Breakpoint
    {
        private DocumentLine _Line;

        /// <summary>
        /// Takes its text, start column and change subscription from the given line.
        /// </summary>
        public Breakpoint(DocumentLine line)
        {
            Line = line;
        }

        public int Character { get; set; } = -1;

        public string Text { get; private set; } = String.Empty;

        public string Condition { get; set; } = String.Empty;

        public BreakpointStatus Status { get; set; } = BreakpointStatus.Enabled;

        public int Id { get; set; } = -1;

        public bool CanToggle { get; set; } = true;

        public DocumentLine Line { get
            {
                return _Line;
            }
            set
            {
                // Assigning null or the line already held changes nothing; the old line's handler
                // is removed before the new one is added, so only one line ever refreshes Text.
                if(_Line != value)
                {
                    if(value != null)
                    {
                        if(_Line != null)
                        {
                            _Line.OnDelimiterLengthChanged -= Value_OnDelimiterLengthChanged;
                        }
                        _Line = value;
                        Text = value?.Text;
                        value.OnDelimiterLengthChanged += Value_OnDelimiterLengthChanged;
                        string str = Text.Trim();
                        // Character is the 1-based column of the first non-blank character, e.g. "
                        // x = 1" gives IndexOf 4, Character 5.
                        Character = Text.IndexOf(str) + 1;
                    }
                }
            }
        }

        private void Value_OnDelimiterLengthChanged(DocumentLine obj)
        {
            // A deleted line keeps its last text.
            if (!obj.IsDeleted)
            {
                Text = obj?.Text;
            }
 
        }

        public int LineNumber
        {
            get
            {
                // -1 when no line is attached.
                if (Line != null)
                {
                    return Line.LineNumber;
                }
                return -1;
            }
        }
    }
}
