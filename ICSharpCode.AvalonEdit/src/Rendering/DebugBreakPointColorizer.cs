using System.Windows.Media;
using System.Windows;

namespace ICSharpCode.AvalonEdit.Rendering
{
    /// <summary>
    /// Colours the whole line yellow at the current debug position, else red at a breakpoint. The
    /// debug position wins when both apply, and other lines are left as they are.
    /// </summary>
    public class DebugBreakPointColorizer : DocumentColorizingTransformer
    {
        /// <summary>
        /// The field is static, so all instances share one brush. Colorize sets it right before
        /// base.Colorize so that ColorizeLine reads the colour chosen for this line.
        /// </summary>
        private static Brush backgroundBrush;
        public Brush BackgroundBrush
        {
            get { return backgroundBrush; }
            set { backgroundBrush = value; }
        }
        protected override void Colorize(ITextRunConstructionContext context)
        {
            if (context.VisualLine.FirstDocumentLine.IsDebugRunHere)
            {
                this.BackgroundBrush = Brushes.Yellow;
                base.Colorize(context);
            }
            else if (context.VisualLine.FirstDocumentLine.IsBreakPoint)
            {
                this.BackgroundBrush = Brushes.Red;
                base.Colorize(context);
            }
        }
        private void ApplyChangesColor(VisualLineElement element)
        {
            element.TextRunProperties.SetBackgroundBrush(this.BackgroundBrush);
            // Reference comparison with the shared Brushes.Red, so only breakpoint lines get white
            // text.
            if (this.BackgroundBrush == Brushes.Red)
                element.TextRunProperties.SetForegroundBrush(Brushes.White);
        }

        protected override void ColorizeLine(Document.DocumentLine line)
        {
            this.ChangeVisualElements(0, line.Length, ApplyChangesColor);
        }
    }
}
