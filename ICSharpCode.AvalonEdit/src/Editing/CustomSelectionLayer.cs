using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Draws a box around each occurrence of Text near the visible area. Weak events keep the
    /// TextView from holding this layer alive.
    /// </summary>
    class CustomSelectionLayer : Layer, IWeakEventListener
    {
        public Brush SelectionBrush { get; set; } = new SolidColorBrush(System.Windows.Media.Color.FromArgb((byte)128, (byte)156, (byte)199, (byte)230));

        public Pen SelectionBorderPen { get; set; } = new Pen(new SolidColorBrush(Color.FromRgb((byte)184, (byte)185, (byte)181)), 1d);

        public string Text { get; set; } = string.Empty;

        public CustomSelectionLayer(TextArea textArea) : base(textArea.TextView, KnownLayer.Selection)
        {
            // Mouse input passes through to the text below.
            IsHitTestVisible = false;
            this.TextArea = textArea;
            // The match boxes depend on the scroll position and the built lines, so both events
            // trigger a redraw.
            WeakEventManagerBase<TextViewWeakEventManager.VisualLinesChanged, TextView>.AddListener(textView, this);
            WeakEventManagerBase<TextViewWeakEventManager.ScrollOffsetChanged, TextView>.AddListener(textView, this);
        }

        private TextArea TextArea { get; }

        public double SelectionCornerRadius { get; set; }

        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Returning false for any other manager reports the event as unhandled.
            if (managerType == typeof(TextViewWeakEventManager.VisualLinesChanged) || managerType == typeof(TextViewWeakEventManager.ScrollOffsetChanged))
            {
                InvalidateVisual();
                return true;
            }
            return false;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (string.IsNullOrEmpty(Text))
            {
                return;
            }
            if (this.Text != String.Empty && this.Text.Length > 0)
            {
                List<int> selectStartList = new List<int>();
                int start = 0;
                int end = 0;
                // A selection may run backwards, so the offsets are ordered. With no selection,
                // both stay 0.
                if (!TextArea.Selection.IsEmpty)
                {
                    start = Math.Min(this.TextArea.Document.GetOffset(this.TextArea.Selection.StartPosition.Location), this.TextArea.Document.GetOffset(this.TextArea.Selection.EndPosition.Location));
                    end = Math.Max(this.TextArea.Document.GetOffset(this.TextArea.Selection.StartPosition.Location), this.TextArea.Document.GetOffset(this.TextArea.Selection.EndPosition.Location));
                }
                //先普通查找
                if (this.Text.Contains("\r\n") || StringCanPassed(Text))
                {
                    // Text that holds CRLF or only whitespace is not searched; only the selection
                    // start is boxed, with the length of Text.
                    if (TextArea.Selection != null && !TextArea.Selection.IsEmpty)
                    {
                        selectStartList.Add(start);
                    }
                }
                else
                {
                    // Without a usable document, the search covers the whole text.
                    int scrollStartOffset = 0;
                    int scrollEndOffset = this.TextArea.Document.Text.Length;
                    //当前可见区域列
                    if (this.TextArea != null && this.TextArea.Document != null && this.TextArea.Document.Lines.Count > 0)
                    {
                        // The bottom line is the first built line after the top whose lower edge
                        // reaches the view height. Lines with no visual line are skipped, and if
                        // none reaches it, the last document line is used.
                        DocumentLine topLine = textView.GetDocumentLineByVisualTop(textView.ScrollOffset.Y);
                        int botLineNumber = this.TextArea.Document.Lines.Count;
                        for (int ln = topLine.LineNumber + 1; ln <= this.TextArea.Document.Lines.Count; ln++)
                        {
                            VisualLine tempBottomLine = this.TextArea.TextView.GetVisualLine(ln);
                            if (tempBottomLine != null)
                            {
                                if (tempBottomLine.VisualTop - textView.ScrollOffset.Y + tempBottomLine.Height >= this.TextArea.TextView.ActualHeight)
                                {
                                    botLineNumber = ln;
                                    break;
                                }
                            }
                        }

                        DocumentLine botLine = this.textView.Document.GetLineByNumber(botLineNumber);
                        scrollStartOffset = topLine.Offset;
                        scrollEndOffset = botLine.Offset + botLine.Length;
                        // The window is widened by one line above and below, so matches at the
                        // edges of the view are still found.
                        if (topLine.PreviousLine != null)
                        {
                            scrollStartOffset = topLine.PreviousLine.Offset;
                        }
                        if (botLine.NextLine != null)
                        {
                            scrollEndOffset = botLine.NextLine.Offset + botLine.NextLine.Length;
                        }
                    }
                    bool runloop = true;
                    int searchOffset = scrollStartOffset;
                    // Each hit must start before scrollEndOffset but may end after it. The search
                    // resumes after the hit, so overlaps are not found: "aa" in "aaaa" gives 0 and
                    // 2.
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
                        else if (searchOffset < scrollEndOffset)
                        {
                            int findSelectStartIndex = searchOffset;
                            int findSelectEndIndex = searchOffset + Text.Length;
                            if (TextArea.Selection != null && !TextArea.Selection.IsEmpty)
                            {
                                bool isSelected = false;
                                // An occurrence covering exactly the selection is not added.
                                if (findSelectStartIndex == start && findSelectEndIndex == end)
                                {
                                    isSelected = true;
                                }
                                if (!isSelected && !selectStartList.Contains(searchOffset))
                                {
                                    selectStartList.Add(searchOffset);
                                }
                                else
                                {
                                    searchOffset += Text.Length;
                                    if (searchOffset < scrollEndOffset)
                                    {
                                        continue;
                                    }
                                    else
                                    {
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                selectStartList.Add(searchOffset);
                            }
                            searchOffset = searchOffset + Text.Length;
                        }
                        else
                        {
                            break;
                        }
                    }
                }
                // If the first listed start inside the selection is also the only entry, it is
                // removed. Remove is followed at once by break, so the enumeration never continues
                // over a changed list.
                if (TextArea.Selection != null && !TextArea.Selection.IsEmpty)
                {
                    foreach (var ss in selectStartList)
                    {
                        if (start <= ss && ss <= end)
                        {
                            if (selectStartList.Count == 1)
                            {
                                selectStartList.Remove(ss);
                            }
                            break;
                        }
                    }
                }
                // Each match gets its own builder and geometry. It is drawn with the text area's
                // selection brush and border.
                foreach (var ss in selectStartList)
                {
                    BackgroundGeometryBuilder builder = new BackgroundGeometryBuilder();
                    builder.AlignToWholePixels = true;
                    builder.BorderThickness = TextArea.SelectionBorder != null ? TextArea.SelectionBorder.Thickness : 0;
                    // With virtual space enabled, a box at the end of a line stretches to the full
                    // width.
                    builder.ExtendToFullWidthAtLineEnd = this.TextArea.Selection.EnableVirtualSpace;
                    builder.CornerRadius = this.SelectionCornerRadius;
                    SelectionSegment segment = new SelectionSegment(ss, ss + Text.Length);
                    builder.AddSegment(textView, segment);
                    Geometry geometry = builder.CreateGeometry();
                    if (geometry != null)
                    {
                        drawingContext.DrawGeometry(TextArea.SelectionBrush, TextArea.SelectionBorder, geometry);
                    }
                }
            }
        }
        /// <summary>
        /// True only for '_', ASCII digits and ASCII letters.
        /// </summary>
        private bool IsSupportChar(char chr)
        {
            bool result = true;
            if (!(chr == '_'
                 || chr == '1'
                 || chr == '2'
                 || chr == '3'
                 || chr == '4'
                 || chr == '5'
                 || chr == '6'
                 || chr == '7'
                 || chr == '8'
                 || chr == '9'
                 || chr == '0'
                 || chr == 'a'
                 || chr == 'b'
                 || chr == 'c'
                 || chr == 'd'
                 || chr == 'e'
                 || chr == 'f'
                 || chr == 'g'
                 || chr == 'h'
                 || chr == 'i'
                 || chr == 'j'
                 || chr == 'k'
                 || chr == 'l'
                 || chr == 'm'
                 || chr == 'n'
                 || chr == 'o'
                 || chr == 'p'
                 || chr == 'q'
                 || chr == 'r'
                 || chr == 's'
                 || chr == 't'
                 || chr == 'u'
                 || chr == 'v'
                 || chr == 'w'
                 || chr == 'x'
                 || chr == 'y'
                 || chr == 'z'
                 || chr == 'A'
                 || chr == 'B'
                 || chr == 'C'
                 || chr == 'D'
                 || chr == 'E'
                 || chr == 'F'
                 || chr == 'G'
                 || chr == 'H'
                 || chr == 'I'
                 || chr == 'J'
                 || chr == 'K'
                 || chr == 'L'
                 || chr == 'M'
                 || chr == 'N'
                 || chr == 'O'
                 || chr == 'P'
                 || chr == 'Q'
                 || chr == 'R'
                 || chr == 'S'
                 || chr == 'T'
                 || chr == 'U'
                 || chr == 'V'
                 || chr == 'W'
                 || chr == 'X'
                 || chr == 'Y'
                 || chr == 'Z'))
            {
                result = false;
            }
            return result;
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
