using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;



namespace ICSharpCode.AvalonEdit
{

    /// <summary>
    /// Background renderer that tints every line listed in ErrorLines across the full view width.
    /// </summary>
    public class ErrorHighlighter : IBackgroundRenderer
    {

        private TextEditor _editor;

        /// <summary>
        /// One-based line numbers, as GetLineByNumber expects; a number outside the document is
        /// skipped and the other lines are still drawn.
        /// </summary>
        public List<int> ErrorLines = new List<int>();

        public ErrorHighlighter(TextEditor editor) { _editor = editor; }

        public KnownLayer Layer
        {
            get { return KnownLayer.Caret; }
        }


        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            if (_editor.Document == null) return;
            if (ErrorLines.Count < 1) return;
            try
            {
                // Visual lines must exist before rectangles can be computed for a segment.
                textView.EnsureVisualLines();  
                DocumentLine line;
                foreach (var erline in ErrorLines)
                {
                    if (erline < 1 || erline > _editor.Document.LineCount) continue;
                    line = _editor.Document.GetLineByNumber(erline);
                    foreach (Rect r in BackgroundGeometryBuilder.GetRectsForSegment(textView, line))
                    {
                        // Alpha 50 of 255 keeps the text readable; width spans the whole view, not
                        // just the line's text.
                        drawingContext.DrawRectangle(new SolidColorBrush(Color.FromArgb(50, 255, 100, 100)), null, new Rect(r.Location, new Size(textView.ActualWidth, r.Height)));
                    }
                }
            }
            catch(Exception)
            { }
        }
    }
}
