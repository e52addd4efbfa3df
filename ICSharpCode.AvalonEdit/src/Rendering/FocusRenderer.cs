using System;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Rendering {
    internal sealed class FocusRenderer : IBackgroundRenderer {
        private int offset = 0;
        private TextView textView;
        private TextArea textArea;
        private FocusModeLevel focusLevel = FocusModeLevel.None;

        public Color BackgroundColor {
            get { return backgroundColor; }
            set {
                backgroundColor = value;
                // Alpha is forced to 100 whatever colour is given, so the dimming overlay always
                // stays translucent.
                backgroundColor.A = 100;
                BorderPen = new Pen (new SolidColorBrush (backgroundColor), 0.1);
                BackgroundBrush = new SolidColorBrush (backgroundColor);
                // Only the Layer is redrawn; the caret layer is where this renderer draws.
                textView.InvalidateLayer (Layer);
            }
        }

        private Color backgroundColor;

        public static readonly Color DefaultBackground = Color.FromArgb (100, 249, 249, 249);
        public static readonly Color DefaultBorder = Color.FromArgb (100, 249, 249, 249);

        /// <summary>
        /// Usually the caret offset; the focused sentence or paragraph is found around it. Setting
        /// the same value again skips the redraw.
        /// </summary>
        public int Offset {
            get { return offset; }
            set {
                if (offset != value) {
                    offset = value;
                    textView.InvalidateLayer (Layer);
                }
            }
        }

        public FocusModeLevel FocusLevel {
            get { return focusLevel; }
            set {
                focusLevel = value;
                textView.InvalidateLayer (Layer);
            }
        }

        public void Invalidate () {
            textView.InvalidateLayer (Layer);
        }

        public KnownLayer Layer {
            get { return KnownLayer.Caret; }
        }

        public Brush BackgroundBrush { get; set; }
        public Pen BorderPen { get; set; }

        public FocusRenderer (TextView textView, TextArea area) {
            if (textView == null) {
                throw new ArgumentNullException ("textView");
            }
            if (area == null) {
                throw new ArgumentNullException ("textArea");
            }
            BorderPen = new Pen (new SolidColorBrush (DefaultBackground), 0.1);
            BackgroundBrush  = new SolidColorBrush (DefaultBackground);
            this.textView = textView;
            this.textArea = area;

            this.textView.BackgroundRenderers.Add (this);
            offset = 0;
        }

        /// <summary>
        /// A newline also ends a sentence, so a sentence never runs past its line.
        /// </summary>
        bool isSentenceSeparatorChar (char c) {
            switch (c) {
                case '.':
                case '?':
                case '!':
                case ';':
                case '\n' :
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Steps back one character first so that a caret just after a separator stays in the
        /// sentence it ends. Example: text "Hi. Yo", caret at 3 scans from 2 back to '.', giving 3;
        /// caret at 4 scans from 3 and returns 3 as well.
        /// </summary>
        int sentenceStart (int off) {
            var safeOff = Math.Max (0, off - 1);
            var first = textView.Document.GetLineByOffset (safeOff);
            if (first == null)
                return 0;
            var lineStart = first.Offset;
            // At or past the end of the text there is nothing to scan, so the line start is used.
            if (safeOff >= textView.Document.TextLength)
                return lineStart;
            if (focusLevel == FocusModeLevel.Paragraph)
                return lineStart;
            // Returns the offset after the nearest separator at or before safeOff, or the line
            // start if the line has none.
            if (focusLevel == FocusModeLevel.Sentence) {
                for (var i = safeOff; i >= lineStart; i--) {
                    if (isSentenceSeparatorChar (textView.Document.GetCharAt (i)))
                        return i + 1;
                }
            }
            return lineStart;
        }

        /// <summary>
        /// Scans forward from off up to the line end and returns the offset just after the first
        /// separator, so the separator stays in the bright part.
        /// </summary>
        int sentenceEnd (int off) {
            var first = textView.Document.GetLineByOffset (off);
            if (first == null)
                return 0;
            var lineEnd = first.EndOffset;
            // Near the end of the text the scan is skipped and the line end is used.
            if (off >= textView.Document.TextLength - 1)
                return lineEnd;
            if (focusLevel == FocusModeLevel.Paragraph)
                return lineEnd;
            if (focusLevel == FocusModeLevel.Sentence) {
                for (var i = off; i < lineEnd; i++) {
                    if (isSentenceSeparatorChar (textView.Document.GetCharAt (i)))
                        return i + 1;
                }
            }
            return lineEnd;
        }

        Rect aligneRect (Rect r) {
            r.Offset (0.5, 0.5);
            return r;
        }

        /// <summary>
        /// Dims everything visible outside the focused range: the region before it and the region
        /// after it become one geometry filled with the translucent brush. The None level draws
        /// nothing.
        /// </summary>
        public void Draw (TextView textView, DrawingContext drawingContext) {
            try {
                if (focusLevel == FocusModeLevel.None)
                    return;
                if (this.textView == null)
                    return;
                if (this.textView.VisualLines == null)
                    return;
                if (this.textView.VisualLines.Count == 0)
                    return;

                TextSegment beforeSelection;
                TextSegment afterSelection;
                var beforeSelectionAndRanges = new BackgroundGeometryBuilder ();
                beforeSelectionAndRanges.AlignToWholePixels = true;
                beforeSelectionAndRanges.ExtendToFullWidthAtLineEnd = true;

                // With no selection these bounds cover the visible lines, so the Min and Max below
                // leave the sentence bounds in charge.
                int dimBeforeEnd = this.textView.VisualLines [this.textView.VisualLines.Count - 1].LastDocumentLine.EndOffset;
                int dimAfterStart = this.textView.VisualLines [0].FirstDocumentLine.Offset;

                // A selection widens the bright range: the dim part before it ends no later than
                // the selection start, and the dim part after it begins no earlier than the
                // selection end.
                if (!textArea.Selection.IsEmpty) {
                    var v = textArea.Selection.Segments.First ();
                    dimBeforeEnd = v.StartOffset;
                    dimAfterStart = textArea.Selection.Segments.Last ().EndOffset;
                }
                beforeSelection = new TextSegment ();
                afterSelection = new TextSegment ();
                beforeSelection.StartOffset = this.textView.VisualLines [0].FirstDocumentLine.Offset;
                // The Max keeps the segment from ending before it starts when the focus lies above
                // the first visible line.
                beforeSelection.EndOffset = Math.Max (Math.Min (sentenceStart (offset), dimBeforeEnd), beforeSelection.StartOffset);
                
                afterSelection.StartOffset  = Math.Max (sentenceEnd (offset), dimAfterStart);
                afterSelection.EndOffset = Math.Max (this.textView.VisualLines [this.textView.VisualLines.Count - 1].LastDocumentLine.EndOffset, afterSelection.StartOffset);

                Rect r;

                // Dims the full width above the last line of the segment, then that line up to its
                // right edge, so the dimming stops right where the bright text begins.
                if (BackgroundGeometryBuilder.GetRectsForSegment (textView, beforeSelection, false).Count () > 0 ) {
                    r = BackgroundGeometryBuilder.GetRectsForSegment (textView, beforeSelection, false).Last ();
                    beforeSelectionAndRanges.AddRectangle (textView, new Rect (0, 0, Math.Max (textView.ActualWidth, 0), Math.Max (r.Top, 0)));
                    beforeSelectionAndRanges.AddRectangle (textView, new Rect (0, r.Top, Math.Max (r.Right - 1, 0), Math.Max (r.Height, 0)));
                }
                // The mirror of the above: the full width below the first line of the after
                // segment, then that line from its left edge to the right.
                if (BackgroundGeometryBuilder.GetRectsForSegment (textView, afterSelection, false).Count () > 0) {
                    r = BackgroundGeometryBuilder.GetRectsForSegment (textView, afterSelection, false).First ();
                    beforeSelectionAndRanges.AddRectangle (textView, new Rect (0, r.Bottom, Math.Max (textView.ActualWidth, 0), Math.Max (textView.ActualHeight - r.Bottom, 0)));
                    beforeSelectionAndRanges.AddRectangle (textView, new Rect (r.Left + 1, r.Top, Math.Max (textView.ActualWidth - r.Left, 0), Math.Max (r.Height, 0)));
                }
                var geometry = beforeSelectionAndRanges.CreateGeometry ();
                if (geometry != null) {
                    drawingContext.DrawGeometry (BackgroundBrush, null, geometry);
                }
            } catch (Exception) {

            }
        }
    }
}
