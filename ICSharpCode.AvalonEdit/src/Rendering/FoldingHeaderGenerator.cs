using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Rendering;
using System.Text.RegularExpressions;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Rendering {
    /// <summary>
    /// Creates clickable visual line elements for header lines that toggle their folding.
    /// </summary>
    public class FoldingHeaderGenerator : VisualLineElementGenerator, IBuiltinElementGenerator {
        /// <summary>
        /// One to four '#' marks at line start, followed by whitespace.
        /// </summary>
        internal static readonly Regex defaultHeaderRegex = new Regex (@"^\#{1,4}\s");
        readonly Regex headerRegex;
        FoldingManager foldingManager;
        readonly List<TextView> textViews = new List<TextView>();

        public FoldingHeaderGenerator () {
            this.headerRegex = defaultHeaderRegex;
        }

        protected FoldingHeaderGenerator (Regex regex) : this () {
            if (regex == null)
                throw new ArgumentNullException ("regex");
            this.headerRegex = regex;
        }


        public FoldingManager FoldingManager {
            get { return foldingManager; }
            set {
                if (foldingManager != value) {
                    foldingManager = value;
                }
            }
        }

        void IBuiltinElementGenerator.FetchOptions (TextEditorOptions options) {
        }

        /// <summary>
        /// Searches only from startOffset to the end of the visual line; matchOffset is turned back
        /// into a document offset, or is -1 when nothing matches.
        /// </summary>
        Match GetMatch (int startOffset, out int matchOffset) {
            int endOffset = CurrentContext.VisualLine.LastDocumentLine.EndOffset;
            StringSegment relevantText = CurrentContext.GetText (startOffset, endOffset - startOffset);
            Match m = headerRegex.Match (relevantText.Text, relevantText.Offset, relevantText.Count);
            matchOffset = m.Success ? m.Index - relevantText.Offset + startOffset : -1;
            return m;
        }

        public override int GetFirstInterestedOffset (int startOffset) {
            int matchOffset;
            GetMatch (startOffset, out matchOffset);
            return matchOffset;
        }

        public override VisualLineElement ConstructElement (int offset) {
            int matchOffset;
            Match m = this.GetMatch (offset, out matchOffset);
            // Builds an element only when the match begins exactly at the offset asked for;
            // otherwise the text renders as usual.
            if (m.Success && matchOffset == offset) {

                return ConstructElementFromMatch (m);
            }
            return null;
        }

        protected virtual VisualLineElement ConstructElementFromMatch (Match m) {
            return new VisualLineFoldingHeader(CurrentContext.VisualLine, m.Length) { foldingManager = this.foldingManager };
        }
    }

    public class FormatedFoldingTextRun : FormattedTextRun {

        public FormatedFoldingTextRun (FormattedTextElement element, System.Windows.Media.TextFormatting.TextRunProperties properties) : base (element, properties) {
        }

        /// <summary>
        /// Widens the box by 12 so the 12-unit shift of the text in Draw and the marker drawn in
        /// front of it stay inside the run.
        /// </summary>
        public override Rect ComputeBoundingBox (bool rightToLeft, bool sideways) {
            var r = base.ComputeBoundingBox (rightToLeft, sideways);

            r.Width += 12;

            return r;
        }
        
        public override void Draw (System.Windows.Media.DrawingContext drawingContext, Point origin, bool rightToLeft, bool sideways) {
            base.Draw (drawingContext, new Point(origin.X + 12, origin.Y), rightToLeft, sideways);
            drawingContext.DrawEllipse (System.Windows.Media.Brushes.Red, null, new Point (origin.X + 6, origin.Y - 5), 5, 5);
        }
    }

    public class TaskElementGenerator : VisualLineElementGenerator, IBuiltinElementGenerator {
        /// <summary>
        /// Matches "- [ ]" or "1. [x]" task items, with optional leading whitespace.
        /// </summary>
        internal static readonly Regex defaultTaskRegex = new Regex (@"\s*\-\s\[[ xX]\]|\s*\d+\.\s\[[ xX]\]");
        readonly Regex taskRegex;

        public TaskElementGenerator () {
            this.taskRegex = defaultTaskRegex;
        }

        protected TaskElementGenerator (Regex regex) : this () {
            if (regex == null)
                throw new ArgumentNullException ("regex");
            this.taskRegex = regex;
        }

        void IBuiltinElementGenerator.FetchOptions (TextEditorOptions options) {
        }

        Match GetMatch (int startOffset, out int matchOffset) {
            int endOffset = CurrentContext.VisualLine.LastDocumentLine.EndOffset;
            StringSegment relevantText = CurrentContext.GetText (startOffset, endOffset - startOffset);
            Match m = taskRegex.Match (relevantText.Text, relevantText.Offset, relevantText.Count);
            // Reported offset is the match end minus 2, which is the mark character inside the
            // brackets. Example: "- [x]" at offset 10 is 5 long, giving 13, the 'x'.
            matchOffset = m.Success ? (m.Index - relevantText.Offset + startOffset + m.Length - 2) : -1;
            return m;
        }

        public override int GetFirstInterestedOffset (int startOffset) {
            int matchOffset;
            GetMatch (startOffset, out matchOffset);
            return matchOffset;
        }

        public override VisualLineElement ConstructElement (int offset) {
            int matchOffset;
            // Starts matching 3 before the offset so that a match reported at the mark can be
            // found again here.
            int lineStart = CurrentContext.VisualLine.FirstDocumentLine.Offset;
            for (int start = offset - 3; start >= lineStart; start--) {
                Match m = this.GetMatch (start, out matchOffset);
                if (m.Success && matchOffset == offset) {
                    return ConstructElementFromMatch (m);
                }
            }
            return null;
        }

        protected virtual VisualLineElement ConstructElementFromMatch (Match m) {

            // Length 2 covers the mark and the closing bracket.
            VisualLineTask c = new VisualLineTask (CurrentContext.VisualLine, 2);



            return c;
        }
    }

    public class VisualLineFoldingHeader : VisualLineText {
        public FoldingManager foldingManager { get; set; }
        public VisualLineFoldingHeader (VisualLine parentVisualLine, int length) : base (parentVisualLine, length) {
        }

        public override System.Windows.Media.TextFormatting.TextRun CreateTextRun (int startVisualColumn, ITextRunConstructionContext context) {
            return base.CreateTextRun (startVisualColumn, context);
        }

        protected internal override void OnQueryCursor (QueryCursorEventArgs e) {
            e.Handled = true;
            e.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// A left click toggles the next folding that starts at or after the header text.
        /// </summary>
        protected internal override void OnMouseDown (MouseButtonEventArgs e) {
            if(e.ChangedButton == MouseButton.Left) {
                if (!e.Handled && foldingManager != null) {
                    var folding = foldingManager.GetNextFolding (
                       ParentVisualLine.StartOffset + RelativeTextOffset);
                    if (folding != null) {
                        folding.IsFolded = !folding.IsFolded;
                    }
                }
            }
        }
    }

    public class VisualLineTask : VisualLineText {
        public VisualLineTask (VisualLine parentVisualLine, int length) : base (parentVisualLine, length) {
        }

        public override System.Windows.Media.TextFormatting.TextRun CreateTextRun (int startVisualColumn, ITextRunConstructionContext context) {
            return base.CreateTextRun (startVisualColumn, context);
        }

        protected internal override void OnQueryCursor (QueryCursorEventArgs e) {
            e.Handled = true;
            e.Cursor = Cursors.Hand;
        }

        /// <summary>
        /// A left click swaps the mark: an 'x' or 'X' becomes a space, anything else becomes 'x'.
        /// The event is marked as handled so the click does nothing further.
        /// </summary>
        protected internal override void OnMouseDown (MouseButtonEventArgs e) {
            if (e.ChangedButton == MouseButton.Left) {
                if (!e.Handled) {
                    string s = ParentVisualLine.Document.GetText (ParentVisualLine.StartOffset + RelativeTextOffset, 1);
                    if(s == "x" || s == "X") {
                        ParentVisualLine.Document.Replace (ParentVisualLine.StartOffset + RelativeTextOffset, 1, " ");
                    } else {
                        ParentVisualLine.Document.Replace (ParentVisualLine.StartOffset + RelativeTextOffset, 1, "x");
                    }
                    e.Handled = true;
                }
            }
        }
    }
}
