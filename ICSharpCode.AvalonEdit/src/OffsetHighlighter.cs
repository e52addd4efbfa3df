using System.Windows.Media;
using System.Windows;
using System.Windows.Shapes;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;


namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// Background renderer that outlines the caret line in light grey.
    /// </summary>
    public class OffsetHighlighter : IBackgroundRenderer
    {
        private TextEditor _editor;

        public OffsetHighlighter(TextEditor editor)
        {
            _editor = editor;
        }

        public KnownLayer Layer
        {
            get { return KnownLayer.Caret; }
        }


        public void Draw(TextView textView, DrawingContext drawingContext)
        {
            if (_editor.Document == null) return;
            // Rectangles for a segment need built visual lines.
            textView.EnsureVisualLines();
            // The caret offset maps to its containing line, so the outline follows the caret on
            // every redraw.
            var line = _editor.Document.GetLineByOffset(_editor.CaretOffset);
            foreach (Rect r in BackgroundGeometryBuilder.GetRectsForSegment(textView, line))
            {
                Rectangle rectangle = new Rectangle();
                rectangle.Height = r.Height;
                rectangle.Width = textView.ActualWidth;
                rectangle.Stroke = new SolidColorBrush(Colors.LightGray);
                rectangle.StrokeThickness = 1;
                // The stroked shape is painted through a brush because DrawRectangle fills with a
                // brush; each rectangle gets its own.
                VisualBrush vb = new VisualBrush(rectangle);

                drawingContext.DrawRectangle(vb, null, new Rect(r.Location, new Size(textView.ActualWidth, r.Height)));
            }
        }
    }
}
