using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Recolours occurrences of Text inside the visual line being built. An occurrence equal to the
    /// selection gets an orange background instead.
    /// </summary>
    sealed class CustomSelectionColorizer : ColorizingTransformer
    {
        Brush SelectionForeground { get; set; } = new SolidColorBrush(Color.FromArgb((byte)255, (byte)230, (byte)255, (byte)255));

        Brush CaretSelectionForeground { get; set; } = Brushes.Orange;

        public string Text { get; set; } = string.Empty;

        public CustomSelectionColorizer(TextArea textArea)
        {
            this.TextArea = textArea ?? throw new ArgumentNullException("textArea");
        }

        private TextArea TextArea { get; }

        protected override void Colorize(ITextRunConstructionContext context)
        {
            if (SelectionForeground == null)
                return;
            // Without a selection, nothing is coloured, even when Text is set.
            if (this.TextArea.Selection.IsEmpty)
                return;
            int sourceStart = this.TextArea.Document.GetOffset(this.TextArea.Selection.StartPosition.Line, this.TextArea.Selection.StartPosition.Column);
            int sourceEnd = this.TextArea.Document.GetOffset(this.TextArea.Selection.EndPosition.Line, this.TextArea.Selection.EndPosition.Column);

            var min = Math.Min(sourceStart, sourceEnd);
            var max = Math.Max(sourceStart, sourceEnd);

            // min is clamped to the last character index and max to the document length. Substring then
            // takes max - min characters: min 4 and max 7 give the three characters at offsets 4 to 6.
            if (min >= this.TextArea.Document.Text.Length)
            {
                min = this.TextArea.Document.Text.Length - 1;
            }
            if (max > this.TextArea.Document.Text.Length)
            {
                max = this.TextArea.Document.Text.Length;
            }
            string findStr = this.TextArea.Document.Text.Substring(min, max - min);
            int firstIndex = this.TextArea.Document.Text.IndexOf(findStr);
            int lastIndex = this.TextArea.Document.Text.LastIndexOf(findStr);
            bool unique = true;
            // The text counts as unique when its first and last occurrences coincide. A unique
            // text keeps the text area's foreground; a repeated one uses this class's brush.
            if (firstIndex != -1 && lastIndex != -1 && firstIndex != lastIndex)
            {
                unique = false;
            }
            
            Brush selectionForeground = this.TextArea.SelectionForeground;
            if (!unique)
            {
                selectionForeground = this.SelectionForeground;
            }


            if (this.Text != String.Empty && this.Text.Length > 0)
            {
                List<int> selectStartList = new List<int>();
                int start = this.TextArea.Document.GetOffset(this.TextArea.Selection.StartPosition.Location);
                int end = this.TextArea.Document.GetOffset(this.TextArea.Selection.EndPosition.Location);

                int start1 = Math.Min(start, end);
                int end1 = Math.Max(start, end);
                //先普通查找
                if (this.Text.Contains("\r\n") || StringCanPassed(Text))
                {
                    // For multi-line or whitespace-only Text, only the selection start is used,
                    // and a selection spanning lines colours nothing.
                    if (TextArea.Selection != null && !TextArea.Selection.IsEmpty)
                    {
                        var startLine = TextArea.Document.GetLineByOffset(start1);
                        var endLine = TextArea.Document.GetLineByOffset(end1);
                        if (startLine.LineNumber != endLine.LineNumber)
                        {
                            return;
                        }
                        selectStartList.Add(start1);
                    }
                }
                else
                {
                    int scrollStartOffset = 0;
                    int scrollEndOffset = this.TextArea.Document.Text.Length;
                    //当前可见区域列
                    if (this.TextArea != null && this.TextArea.Document != null && this.TextArea.Document.Lines.Count > 0)
                    {
                        // The visible window runs from the top line to the first line reaching the
                        // bottom of the view, with no extra line on either side.
                        DocumentLine topLine = this.TextArea.TextView.GetDocumentLineByVisualTop(this.TextArea.TextView.ScrollOffset.Y);
                        int botLineNumber = this.TextArea.Document.Lines.Count;
                        for (int ln = topLine.LineNumber + 1; ln <= this.TextArea.Document.Lines.Count; ln++)
                        {
                            VisualLine tempBottomLine = this.TextArea.TextView.GetVisualLine(ln);
                            if (tempBottomLine != null)
                            {
                                if (tempBottomLine.VisualTop - this.TextArea.TextView.ScrollOffset.Y + tempBottomLine.Height >= this.TextArea.TextView.ActualHeight)
                                {
                                    botLineNumber = ln;
                                    break;
                                }
                            }
                        }
                        DocumentLine botLine = this.TextArea.TextView.Document.GetLineByNumber(botLineNumber);
                        scrollStartOffset = topLine.Offset;
                        scrollEndOffset = botLine.Offset + botLine.Length;
                    }
                    bool runloop = true;
                    int searchOffset = scrollStartOffset;
                    // The loop stops once the next search position reaches scrollEndOffset or no
                    // further match exists. Duplicate starts are kept out of the list.
                    while (runloop)
                    {
                        if (searchOffset >= scrollEndOffset)
                        {
                            break;
                        }
                        searchOffset = this.TextArea.Document.Text.IndexOf(Text, searchOffset);
                        if (searchOffset == -1)
                        {
                            runloop = false;
                        }
                        else
                        {
                            if (!selectStartList.Contains(searchOffset))
                            {
                                selectStartList.Add(searchOffset);
                            }
                            searchOffset += Text.Length;
                        }
                    }
                    // No matches means nothing to colour.
                    if (selectStartList.Count < 1)
                    {
                        return;
                    }
                }

                //绘制选中区域
                var line = context.VisualLine.FirstDocumentLine.Offset;
                // line to line1 spans this visual line, including the delimiter of its last
                // document line.
                var line1 = context.VisualLine.LastDocumentLine.Offset + context.VisualLine.LastDocumentLine.TotalLength;
                foreach (var ss in selectStartList)
                {
                    var sp = ss;
                    var se = ss + Text.Length;
                    var s1 = ss;
                    var e1 = ss + Text.Length;
                    if (s1 >= line || e1 >= line)
                    {
                        if (s1 <= line1 || e1 <= line1)
                        {
                            if (s1 < line)
                            {
                                s1 = line;
                            }
                            else if (s1 > line1)
                            {
                                s1 = line1;
                            }
                            if (e1 < line)
                            {
                                e1 = line;
                            }
                            else if (e1 > line1)
                            {
                                e1 = line1;
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                    else
                    {
                        continue;
                    }

                    var documentLine = this.TextArea.Document.GetLineByOffset(s1);
                    var documentLine1 = this.TextArea.Document.GetLineByOffset(e1);

                    // Columns are taken relative to each end's own document line.
                    // ValidateVisualColumn maps them to visual columns of this line.
                    int strIndex = s1 - documentLine.Offset;
                    int endIndex = e1 - documentLine1.Offset;

                    int start2 = context.VisualLine.ValidateVisualColumn(s1, strIndex, this.TextArea.Selection.EnableVirtualSpace);
                    int end2 = context.VisualLine.ValidateVisualColumn(e1, endIndex, this.TextArea.Selection.EnableVirtualSpace);
                    ChangeVisualElements(start2, end2, e =>
                    {
                        // The occurrence matching the selection exactly gets the caret brush as
                        // background. The others get the foreground chosen above.
                        if (start1 == sp && end1 == se)
                        {
                            e.TextRunProperties.SetBackgroundBrush(CaretSelectionForeground);
                        }
                        else
                        {
                            e.TextRunProperties.SetForegroundBrush(selectionForeground);
                        }
                    });
                }
            }
        }

        /// <summary>
        /// True when every character is a space, tab, CR or LF.
        /// </summary>
        private bool StringCanPassed(string str)
        {
            bool result = true;
            string strTemp = str;
            foreach (var chr in strTemp)
            {
                if (chr != ' ' && chr != '\r' && chr != '\n' && chr != '\t')
                {
                    result = false;
                    break;
                }
            }
            return result;
        }
    }
}
