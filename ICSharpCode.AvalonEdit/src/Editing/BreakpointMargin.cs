using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Utils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using System.Windows.Shapes;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Left gutter that draws right-aligned line numbers with bookmark, breakpoint and current-line
    /// markers. A left click at or left of BreakpointMarginX toggles a breakpoint or bookmark on
    /// that line. A click or drag further right selects whole lines.
    /// </summary>
    public class BreakpointMargin : AbstractMargin, IWeakEventListener
    {
        /// <summary>
        /// Count of '9' characters whose width sets the margin width. OnDocumentLineCountChanged
        /// keeps it at the line-count digit count plus 3.
        /// </summary>
        protected int MaxLineNumberLength { get; set; } = 1;
        private TextArea textArea;
        protected Typeface typeface;
        protected double emSize;

        /// <summary>
        /// Static, so every margin shares it. It starts at 6 and is overwritten with the radius of
        /// the last breakpoint drawn. The click zone in BreakpointMarginX depends on it.
        /// </summary>
        private static double BreakpointRadius { get; set; } = 6.0;

        private static LinearGradientBrush BookmarkBrush { get; } = new LinearGradientBrush()
        {
            GradientStops = new GradientStopCollection()
            {
                new GradientStop(Colors.White, 0.0),
                new GradientStop(Colors.LightBlue, 1.0)
            },
        };
        private static LinearGradientBrush DisableBookmarkBrush { get; } = new LinearGradientBrush()
        {
            GradientStops = new GradientStopCollection()
            {
                new GradientStop(Colors.White, 0.0),
                new GradientStop(Colors.LightGray, 1.0)
            },
        };

        private static LinearGradientBrush BreakpointBrush { get; } = new LinearGradientBrush()
        {
            GradientStops = new GradientStopCollection()
            {
                new GradientStop(Colors.White, 0.0),
                new GradientStop(Colors.LightPink, 0.5),
                new GradientStop(Color.FromArgb(255, 180, 38, 38), 1.0)
            },
        };

        /// <summary>
        /// Transparent fill with the gray pen draws a disabled breakpoint as a hollow circle.
        /// </summary>
        private static SolidColorBrush DisabledBreakpointBrush { get; } = new SolidColorBrush(Colors.Transparent);
        private static LinearGradientBrush InvalidBreakpointBrush { get; } = new LinearGradientBrush()
        {
            GradientStops = new GradientStopCollection()
            {
                new GradientStop(Colors.White, 0.0),
                new GradientStop(Colors.LightGray, 1.0)
            },
        };

        private static LinearGradientBrush CurrentLineArrowBrush { get; } = new LinearGradientBrush()
        {
            GradientStops = new GradientStopCollection()
            {
                new GradientStop(Colors.Yellow, 0.0),
                new GradientStop(Colors.Yellow, 1.0)
            },
        };

        private static Pen BookmarkPen { get; } = new Pen(new SolidColorBrush(Colors.Blue), 1.0);

        private static Pen DisableBookmarkPen { get; } = new Pen(new SolidColorBrush(Colors.Gray), 1.0);

        private static Pen BreakPointPen { get; } = new Pen(new SolidColorBrush(Color.FromArgb(255, 180, 38, 38)), 1.0);

        private static Pen DisableBreakPointPen { get; } = new Pen(new SolidColorBrush(Colors.Gray), 1.0);

        private static Pen CurrentLineArrowPen { get; } = new Pen(new SolidColorBrush(Colors.Gray), 1.0);

        /// <summary>
        /// Kept per margin. This is the 1-based line that shows the arrow; 0 means
        /// no arrow.
        /// </summary>
        private int CurrentLine { get; set; } = 0;

        static BreakpointMargin()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BreakpointMargin), new FrameworkPropertyMetadata(typeof(BreakpointMargin)));
        }

        /// <summary>
        /// Set on each render. Both the breakpoint circles and the click zone use it.
        /// </summary>
        private static double BreakpointCenterX { get; set; }

        /// <summary>
        /// Right edge of the marker click zone. Clicks at X up to this value toggle markers; clicks
        /// beyond it select lines.
        /// </summary>
        private static double BreakpointMarginX => BreakpointCenterX + BreakpointRadius;

        private static double BookmarkRadius => 2.0;

        private static double CurrentLineArrowOffsetX => 3.0;

        private static double CurrentLineArrowOffsetY => 3.0;

        /// <summary>
        /// Sort comparison by line number. It returns 0 when either side is null, so a null entry
        /// compares equal to everything.
        /// </summary>
        private static int CompareBookmarkLineNumber(Bookmark bm1, Bookmark bm2)
        {
            int result = 0;
            if (bm1 != null && bm2 != null && bm1.LineNumber != bm2.LineNumber)
            {
                if (bm1.LineNumber < bm2.LineNumber)
                    result = -1;
                else
                    result = 1;
            }
            return result;
        }
        private static int CompareBreakpointLineNumber(Breakpoint bp1, Breakpoint bp2)
        {
            int result = 0;
            if (bp1 != null && bp2 != null && bp1.LineNumber != bp2.LineNumber)
            {
                if (bp1.LineNumber < bp2.LineNumber)
                    result = -1;
                else
                    result = 1;
            }
            return result;
        }
        private static bool CtrlKeyIsPressed()
        {
            bool result = false;
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                result = true;
            }
            return result;
        }
        public List<Bookmark> Bookmarks => textArea?.Bookmarks;
        public List<Breakpoint> Breakpoints => textArea?.Breakpoints;

        public void ClearAllBookmarks()
        {
            textArea.Bookmarks.Clear();
            TextView.Redraw();
        }
        public bool ContainsBookmark(int id)
        {
            foreach (var bookmark in textArea.Bookmarks)
            {
                if (bookmark.Id == id)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Bookmarks are kept ordered by line after every insert.
        /// </summary>
        public void InsertBookmark(Bookmark bookmark)
        {
            textArea.AddBookmark(bookmark);

            textArea.Bookmarks.Sort(CompareBookmarkLineNumber);

            TextView.Redraw();
        }
        public bool RemoveBookmark(Bookmark bookmark)
        {
            bool result = false;
            foreach (var bm in textArea.Bookmarks)
            {
                if (bm.Id == bookmark.Id)
                {
                    textArea.RemoveBookmarkLines(bm);
                    TextView.Redraw();
                    result = true;
                    break;
                }
            }
            return result;
        }
        public bool EnableBookmark(int id, string name, bool isEnabled)
        {
            bool result = false;
            foreach (var bm in textArea.Bookmarks)
            {
                if (bm.Id == id)
                {
                    textArea.EnableBookmarkLine(bm, name, isEnabled);
                    TextView.Redraw();
                    result = true;
                    break;
                }
            }
            return result;
        }
        public bool EnableAllBookmarks(bool isEnabled)
        {
            bool result = textArea.EnableAllBookmarks(isEnabled);
            TextView.Redraw();
            return result;
        }

        public void ClearAllBreakpoint()
        {
            textArea.Breakpoints.Clear();
            TextView.Redraw();
        }
        public bool ContainsBreakPoint(int lineNumber)
        {
            foreach (var breakPoint in textArea.Breakpoints)
            {
                if (breakPoint.LineNumber == lineNumber)
                {
                    return true;
                }
            }
            return false;
        }

        public Breakpoint GetBreakPoint(int lineNumber)
        {
            foreach (var breakPoint in textArea.Breakpoints)
            {
                if (breakPoint.LineNumber == lineNumber)
                {
                    return breakPoint;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false only when the line already has a breakpoint. True does not mean one was
        /// added, since AddBreakpoint still skips blank lines and vetoed breakpoints.
        /// </summary>
        public bool InsertBreakpoint(int lineNumber, BreakpointStatus status = BreakpointStatus.Enabled)
        {
            foreach (var breakPoint in textArea.Breakpoints)
            {
                if (breakPoint.LineNumber == lineNumber)
                {
                    return false;
                }
            }
            AddBreakpoint(lineNumber, status);
            return true;
        }
        /// <summary>
        /// lineNumber must be a 1-based line within the document.
        /// </summary>
        private void AddBreakpoint(int lineNumber, BreakpointStatus status = BreakpointStatus.Enabled)
        {
            var docLine = textArea.Document.GetLineByNumber(lineNumber);

            // Whitespace-only lines get no breakpoint.
            if (string.IsNullOrEmpty(docLine.Text.Trim()))
            {
                return;
            }

            var breakpoint = new Breakpoint(docLine) { Status = status };

            // Raised before adding, so a handler can clear CanToggle to keep the breakpoint out.
            OnAddBreakpoint?.Invoke(breakpoint);

            if (breakpoint.CanToggle)
            {
                textArea.AddBreakpoint(breakpoint);



                // The sort is repeated after every add so Breakpoints stays ordered by line.
                textArea.Breakpoints.Sort(CompareBreakpointLineNumber);

                TextView.Redraw();
            }
        }
        public event Action<Breakpoint> OnAddBreakpoint;

        public bool RemoveBreakpoint(int lineNumber)
        {
            foreach (var breakPoint in textArea.Breakpoints)
            {
                if (breakPoint.LineNumber == lineNumber)
                {
                    RemoveBreakpoint(breakPoint);
                    return true;
                }
            }
            return false;
        }
        private void RemoveBreakpoint(Breakpoint bp)
        {
            // Here the event fires before removal. The click toggle in AddRemoveBreakpoint fires
            // it after removal.
            OnReomveBreakpoint?.Invoke(bp);

            textArea.RemoveBreakPointLines(bp);

            TextView.Redraw();
        }
        public event Action<Breakpoint> OnReomveBreakpoint;

        public bool EnableAllBreakpoints(bool isEnabled)
        {
            bool result = textArea.EnableAllBreakpoints(isEnabled, false);
            TextView.Redraw();
            return result;
        }
        /// <summary>
        /// For each input, copies Character, Condition and Status onto the first existing
        /// breakpoint with the same Line. Inputs with no match are ignored. Redraws only if at
        /// least one matched.
        /// </summary>
        public bool ChangeBreakpoints(List<Breakpoint> breakPoints)
        {
            bool ret = false;
            foreach (var breakpoint in breakPoints)
            {
                foreach (var breakpoint2 in Breakpoints)
                {
                    if (breakpoint.Line == breakpoint2.Line)
                    {
                        ret = true;
                        breakpoint2.Character = breakpoint.Character;
                        breakpoint2.Condition = breakpoint.Condition;
                        breakpoint2.Status = breakpoint.Status;
                        break;
                    }
                }
            }
            if (ret)
            {
                TextView.Redraw();
            }
            return ret;
        }
        /// <summary>
        /// Removes straight from the list, without RemoveBreakPointLines and without raising
        /// OnReomveBreakpoint.
        /// </summary>
        public bool RemoveBreakpoints(List<Breakpoint> breakPoints)
        {
            bool ret = false;
            foreach (var breakpoint in breakPoints)
            {
                foreach (var breakpoint2 in Breakpoints)
                {
                    if (breakpoint.Line == breakpoint2.Line)
                    {
                        ret = true;
                        // Leaving the inner loop right after Remove keeps the List enumerator from
                        // advancing over a changed list, which would throw.
                        Breakpoints.Remove(breakpoint2);
                        break;
                    }
                }
            }
            if (ret)
            {
                TextView.Redraw();
            }
            return ret;
        }

        public bool SetCurrentLineArrow(int lineNumber)
        {
            bool ret = false;
            // Line numbers are 1-based. Anything outside 1..LineCount clears the arrow and returns
            // false.
            if (0 < lineNumber && lineNumber <= textArea.Document.LineCount)
            {
                CurrentLine = lineNumber;
                ret = true;
            }
            else
            {
                CurrentLine = 0;
            }
            TextView.Redraw();
            return ret;
        }
        public void ClearCurrentLineArrow()
        {
            CurrentLine = 0;
            TextView.Redraw();
        }
        public int GetCurrLineArrowLineNumber()
        {
            return CurrentLine;
        }
        public bool HasCurrentLineArrow(out int lineNumber)
        {
            lineNumber = CurrentLine;
            return CurrentLine != 0 ? true : false;
        }

        /// <summary>
        /// Only the width matters: the margin is as wide as MaxLineNumberLength nines in the
        /// current font. For example, a 250-line document gives 3+3 = 6 nines. Height 0 leaves the
        /// height to the layout. This also sets typeface and emSize, which OnRender reuses.
        /// </summary>
        protected override Size MeasureOverride(Size availableSize)
        {
            typeface = this.CreateTypeface();
            emSize = (double)GetValue(TextBlock.FontSizeProperty);
            var text = TextFormatterFactory.CreateFormattedText(
                this, new string('9', MaxLineNumberLength), typeface, emSize, (Brush)GetValue(ForegroundProperty));
            return new Size(text.Width, 0);
        }

        private void PaintBookmark(DrawingContext drawingContext, VisualLine line)
        {
            // The radius is limited by half of (half the margin width minus 4) and by half of
            // (line height minus 2). For example, width 42 and line height 16 give min((21-4)/2,
            // 7) = 7.
            double bookmarkHalfMarginWidth = (RenderSize.Width / 2 - 4) / 2;

            foreach (var bm in Bookmarks)
            {
                if (bm.LineNumber == line.FirstDocumentLine.LineNumber)
                {
                    double y = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
                    y -= TextView.VerticalOffset;
                    double y2 = y + line.Height;
                    // Bookmarks sit at a quarter of the margin width, centred vertically on the
                    // visual line.
                    double markerCenterX = RenderSize.Width / 4;
                    double newy = y + (y2 - y) / 2;
                    double markerRadius = (line.Height - 2) / 2;
                    var r = Math.Min(bookmarkHalfMarginWidth, markerRadius);
                    var rect = new Rect(markerCenterX - r, newy - r, r * 2, r * 2);
                    Brush brush = BookmarkBrush;
                    var pen = BookmarkPen;
                    if (!bm.IsEnabled)
                    {
                        brush = DisableBookmarkBrush;
                        pen = DisableBookmarkPen;
                    }
                    drawingContext.DrawRoundedRectangle(brush, pen, rect, BookmarkRadius, BookmarkRadius);

                    // Only the first bookmark on a line is drawn.
                    break;
                }
            }
        }
        private void PaintBreakpoint(DrawingContext drawingContext, VisualLine line)
        {
            var bp = GetBreakPoint(line.FirstDocumentLine.LineNumber);
            if (bp != null)
            {
                double bookmarkHalfMarginWidth = (RenderSize.Width / 2 - 4) / 2;
                double y = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
                y -= TextView.VerticalOffset;
                double y2 = y + line.Height;
                double newy = y + (y2 - y) / 2;
                Point ptMarkerCenter = new Point(BreakpointCenterX, newy);
                double markerRadius = (line.Height - 2) / 2;
                // Written back to the static radius, so BreakpointMarginX matches the circle just
                // drawn.
                BreakpointRadius = Math.Min(bookmarkHalfMarginWidth, markerRadius);

                Brush brush = BreakpointBrush;
                var pen = BreakPointPen;
                if (bp.Status == BreakpointStatus.Invalid)
                {
                    brush = InvalidBreakpointBrush;
                    pen = DisableBreakPointPen;
                }
                else if (bp.Status == BreakpointStatus.Disabled)
                {
                    brush = DisabledBreakpointBrush;
                    pen = DisableBreakPointPen;
                }
                drawingContext.DrawEllipse(brush, pen, ptMarkerCenter, BreakpointRadius, BreakpointRadius);
            }
        } 
        private void PaintDebugCurrentLine(DrawingContext drawingContext, VisualLine line)
        {

            if (CurrentLine == line.FirstDocumentLine.LineNumber)
            {
                double y = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
                y -= TextView.VerticalOffset;

                // Closed outline of a right-pointing arrow. The shaft is a third of the line
                // height tall and the head spans the full height. Overall width is 35% of the
                // margin, and p9 repeats p1 to close the figure.
                var points = new List<Point>();
                double height = line.Height + 1;

                double HorizontalWidth = RenderSize.Width * 0.35;
                double VerticalWidth = height * 1 / 3;

                double sy = y;
                double sx = RenderSize.Width / 4 - HorizontalWidth / 2 + 2;


                Point p1 = new Point(0 + sx, height / 2 + sy);
                Point p2 = new Point(0 + sx, height / 2 - VerticalWidth / 2 + sy);
                Point p3 = new Point(HorizontalWidth / 2 + sx, p2.Y);
                Point p4 = new Point(p3.X, 0 + sy);
                Point p5 = new Point(HorizontalWidth + sx, height / 2 + sy);
                Point p6 = new Point(p4.X, height + sy);
                Point p7 = new Point(p6.X, height / 2 + VerticalWidth / 2 + sy);
                Point p8 = new Point(p2.X, height / 2 + VerticalWidth / 2 + sy);
                Point p9 = new Point(p1.X, p1.Y);

                points = new List<Point>() { p1, p2, p3, p4, p5, p6, p7, p8, p9 };

                PolyLineSegment poly = new PolyLineSegment();
                poly.Points.AddRange(points);

                PathFigure figure = new PathFigure();
                figure.StartPoint = points[0];
                figure.Segments.Add(poly);

                PathGeometry geo = new PathGeometry();
                geo.Figures.Add(figure);

                drawingContext.DrawGeometry(CurrentLineArrowBrush, CurrentLineArrowPen, geo);

            }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (Document == null)
                return;

            TextView textView = TextView;
            var renderSize = RenderSize;
            // Positions come from the visual lines, so nothing is drawn while they are invalid.
            if (textView != null && textView.VisualLinesValid)
            {
                var foreground = (Brush)GetValue(ForegroundProperty);
                // Width of the digits the line count actually needs, without the +3 padding used
                // by MeasureOverride.
                var text = TextFormatterFactory.CreateFormattedText(
                    this, new string('9', Document.LineCount.ToString(CultureInfo.CurrentCulture).Length), typeface, emSize, foreground);

                // Breakpoints are centred in the spare space left of the numbers. For example, a
                // margin 42 wide with digits 21 wide gives (42-21)/2 - 1 = 9.5.
                BreakpointCenterX = (RenderSize.Width - text.Width) / 2 - 1;

                foreach (var line in textView.VisualLines)
                {
                    int lineNumber = line.FirstDocumentLine.LineNumber;

                    var text2 = TextFormatterFactory.CreateFormattedText(
                            this, lineNumber.ToString(CultureInfo.CurrentCulture), typeface, emSize, foreground);
                    // Y is in document coordinates; subtracting VerticalOffset maps it into the
                    // margin.
                    double y = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
                    drawingContext.DrawText(text2, new Point(renderSize.Width - text2.Width, y - textView.VerticalOffset));

                    // Drawing order sets stacking: the breakpoint covers the bookmark, and the
                    // arrow is drawn over both.
                    PaintBookmark(drawingContext, line);
                    PaintBreakpoint(drawingContext, line);
                    PaintDebugCurrentLine(drawingContext, line);
                }
            }
        }
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            if (oldTextView != null)
            {
                // Unsubscribing first means the old view no longer triggers redraws.
                oldTextView.VisualLinesChanged -= TextViewVisualLinesChanged;
            }
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
            {
                newTextView.VisualLinesChanged += TextViewVisualLinesChanged;
                // textArea holds the bookmark and breakpoint lists that this margin reads and
                // changes.
                textArea = newTextView.GetService(typeof(TextArea)) as TextArea;
            }
            else
            {
                textArea = null;
            }
            InvalidateVisual();
        }
        protected override void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
        {
            if (oldDocument != null)
            {
                // A weak listener on LineCount, so the document does not keep this margin alive.
                // It is removed from the old document before the switch.
                PropertyChangedEventManager.RemoveListener(oldDocument, this, "LineCount");
            }
            base.OnDocumentChanged(oldDocument, newDocument);
            if (newDocument != null)
            {
                PropertyChangedEventManager.AddListener(newDocument, this, "LineCount");
            }
            // Recompute the width for the new document, or for no document.
            OnDocumentLineCountChanged();
        }
        protected virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // Any change delivered by this manager recomputes the width; only LineCount was
            // registered.
            if (managerType == typeof(PropertyChangedEventManager))
            {
                OnDocumentLineCountChanged();
                return true;
            }
            return false;
        }
        bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            return ReceiveWeakEvent(managerType, sender, e);
        }
        private void OnDocumentLineCountChanged()
        {
            // Digit count of the line count (1 when there is no document), plus 3 for the marker
            // area. For example, 1234 lines give 4+3 = 7.
            int newLength = (Document != null ? Document.LineCount : 1).ToString(CultureInfo.CurrentCulture).Length;
            newLength += 3; // We set minimum width to cover all types of breakpoints.
            if (newLength < 2)
            {
                newLength = 2;
            }
            // Re-measure only when the width really changes.
            if (newLength != MaxLineNumberLength)
            {
                MaxLineNumberLength = newLength;
                InvalidateMeasure();
            }
        }

        private void TextViewVisualLinesChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
        }

        /// <summary>
        /// True makes clicks in the marker zone toggle breakpoints; false makes them toggle
        /// bookmarks.
        /// </summary>
        public bool AddBreakpointMode { get; set; } = true;

        private AnchorSegment SelectionStart { get; set; }

        private bool Selecting { get; set; }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            if (e.Source is BreakpointMargin thisMargin)
            {
                var pos = e.GetPosition(thisMargin);
                // Marker zone: toggle a breakpoint or bookmark on the clicked line.
                if (pos.X <= BreakpointMarginX)
                {
                    // Get lines which are currently touched by the click position.
                    DocumentLine clickedLine = TextView.GetDocumentLineByVisualTop(pos.Y + TextView.VerticalOffset);
                    if (clickedLine != null)
                    {
                        if (AddBreakpointMode)
                        {
                            AddRemoveBreakpoint(clickedLine);
                        }
                        else
                        {
                            AddRemoveBookmark(clickedLine);
                        }
                    }
                    // Marked handled even when no line is under the click, so it never starts a
                    // selection.
                    e.Handled = true;
                }
            }

            // Outside the marker zone, the click starts a whole-line selection.
            if (!e.Handled && TextView != null && textArea != null)
            {
                e.Handled = true;
                textArea.Focus();

                SimpleSegment currentSeg = GetTextLineSegment(e);
                if (currentSeg == SimpleSegment.Invalid)
                    return;

                // The caret goes to the end of the clicked segment.
                textArea.Caret.Offset = (currentSeg.Offset + currentSeg.Length);

                // Capture keeps move and up events arriving while the drag leaves the margin.
                if (this.CaptureMouse())
                {
                    Selecting = true;
                    SelectionStart = new AnchorSegment(Document, currentSeg.Offset, currentSeg.Length);
                    // With Shift held, the anchor becomes the surrounding segment of the existing
                    // selection.
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        if (textArea.Selection is SimpleSelection simpleSelection)
                        {
                            SelectionStart = new AnchorSegment(Document, simpleSelection.SurroundingSegment);
                        }
                    }
                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        ExtendSelection(currentSeg);
                    }
                    else if (textArea.Document.GetText(SelectionStart) == "\r")
                    {
                        // A segment that is only a carriage return is an empty CRLF line, so the
                        // caret is placed on it instead of selecting.
                        textArea.Caret.Offset = SelectionStart.Offset;
                    }
                    else
                    {
                        textArea.Selection = Selection.Create(textArea, SelectionStart);
                    }
                    textArea.Caret.BringCaretToView(5.0);
                }
            }
            base.OnMouseLeftButtonDown(e);
        }
        /// <summary>
        /// Click toggle. Removing moves the caret to the line start and raises OnReomveBreakpoint
        /// after removal. Adding raises OnAddBreakpoint after the add, so CanToggle is not
        /// consulted here.
        /// </summary>
        private void AddRemoveBreakpoint(DocumentLine docLine)
        {
            // Get all breakpoints
            bool value = false;
            int index = -1;
            foreach (var breakpoint in textArea.Breakpoints)
            {
                if (breakpoint.LineNumber == docLine.LineNumber)
                {
                    value = true;
                    index = textArea.Breakpoints.IndexOf(breakpoint);
                    break;
                }
            }

            if (value)
            {
                textArea.Caret.Offset = docLine.Offset;

                var bp = Breakpoints[index];

                textArea.RemoveBreakPointLines(bp);

                TextView.Redraw();

                OnReomveBreakpoint?.Invoke(bp);
            }
            else
            {
                var _line = textArea.Document.GetLineByNumber(docLine.LineNumber);
                {
                    var flag = true; // 判断是否为空行
                    {
                        foreach (var item in _line.Text)
                        {
                            // Only space and tab count as blank here, while AddBreakpoint uses
                            // Trim, which also treats other whitespace as blank.
                            if (item != ' ' && item != '\t') //不是空格且不是tap视为非空行
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            var newbp = new Breakpoint(_line);

                            textArea.AddBreakpoint(newbp);

                            textArea.Breakpoints.Sort(CompareBreakpointLineNumber);

                            TextView.Redraw();

                            OnAddBreakpoint?.Invoke(newbp);
                        }
                    }
                }
            }
        }
        private void AddRemoveBookmark(DocumentLine docLine)
        {
            // Get all bookmarks
            bool value = false;
            int index = -1;
            foreach (var bookmark in textArea.Bookmarks)
            {
                if (bookmark.LineNumber == docLine.LineNumber)
                {
                    value = true;
                    index = textArea.Bookmarks.IndexOf(bookmark);
                    break;
                }
            }

            if (value)
            {
                textArea.Caret.Offset = docLine.Offset;

                var bm = Bookmarks[index];

                textArea.RemoveBookmarkLines(bm);

                TextView.Redraw();
            }
            else
            {
                var _line = textArea.Document.GetLineByNumber(docLine.LineNumber);
                {
                    var flag = true; // 判断是否为空行
                    {
                        foreach (var item in _line.Text)
                        {
                            if (item != ' ' && item != '\t') //不是空格且不是tap视为非空行
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (!flag)
                        {
                            // The new Id is one more than the highest Id in use at the time of adding.
                            var newBm = new Bookmark(_line, Bookmarks.Select(b => b.Id).DefaultIfEmpty(-1).Max() + 1);

                            textArea.AddBookmark(newBm);

                            textArea.Bookmarks.Sort(CompareBookmarkLineNumber);

                            TextView.Redraw();
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Segment for the text line under the pointer, with the delimiter added and then one
        /// character dropped, except at the end of a last line that has no delimiter. For example, "abc\r\n" at offset 10 gives start 10, end 13+2 = 15 and
        /// length 15-10-1 = 4, covering "abc\r". An empty CRLF line gives just "\r".
        /// </summary>
        private SimpleSegment GetTextLineSegment(MouseEventArgs e)
        {
            var pos = e.GetPosition(TextView);
            // X is ignored and Y is clamped to the view, so dragging above or below it picks the
            // first or last visible line.
            pos.X = 0;
            pos.Y = pos.Y.CoerceValue(0, TextView.ActualHeight);
            pos.Y += TextView.VerticalOffset;
            VisualLine vl = TextView.GetVisualLineFromVisualTop(pos.Y);
            if (vl == null)
                return SimpleSegment.Invalid;

            TextLine textLine = vl.GetTextLineByVisualYPosition(pos.Y);
            int visualColumn = vl.GetTextLineVisualStartColumn(textLine);
            int textLineEndColumn = visualColumn + textLine.Length;
            int offset = vl.FirstDocumentLine.Offset;
            int start = vl.GetRelativeOffset(visualColumn) + offset;
            int end = vl.GetRelativeOffset(textLineEndColumn) + offset;
            // Only the last text line of the visual line takes the delimiter.
            if (end == vl.LastDocumentLine.Offset + vl.LastDocumentLine.Length)
            {
                end += vl.LastDocumentLine.DelimiterLength;
            }

            return new SimpleSegment(start, end - start - (vl.LastDocumentLine.DelimiterLength > 0 || end != vl.LastDocumentLine.Offset + vl.LastDocumentLine.Length ? 1 : 0));
        }
        /// <summary>
        /// SelectionStart is the fixed anchor. Dragging above it selects from the current segment's
        /// start to the anchor's end, with the caret at the top. Otherwise the selection runs from
        /// the anchor's start to the current segment's end.
        /// </summary>
        private void ExtendSelection(SimpleSegment currentSeg)
        {
            if (currentSeg.Offset < SelectionStart.Offset)
            {
                textArea.Caret.Offset = currentSeg.Offset;
                textArea.Selection = Selection.Create(textArea, currentSeg.Offset, SelectionStart.Offset + SelectionStart.Length);
            }
            else
            {
                textArea.Caret.Offset = currentSeg.Offset + currentSeg.Length;
                textArea.Selection = Selection.Create(textArea, SelectionStart.Offset, currentSeg.Offset + currentSeg.Length);
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (Selecting && textArea != null && TextView != null)
            {
                e.Handled = true;
                SimpleSegment currentSeg = GetTextLineSegment(e);
                if (currentSeg == SimpleSegment.Invalid)
                    return;

                ExtendSelection(currentSeg);

                textArea.Caret.BringCaretToView(5.0);
            }
            base.OnMouseMove(e);
        }

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            // Ends the drag started in OnMouseLeftButtonDown and releases the capture.
            if (Selecting)
            {
                Selecting = false;
                SelectionStart = null;
                this.ReleaseMouseCapture();
                e.Handled = true;
            }
            base.OnMouseLeftButtonUp(e);
        }

        /// <summary>
        /// Every point counts as a hit, so clicks on transparent parts of the margin still reach
        /// it.
        /// </summary>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            return new PointHitTestResult(this, hitTestParameters.HitPoint);
        }

        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
        }
    }
}
