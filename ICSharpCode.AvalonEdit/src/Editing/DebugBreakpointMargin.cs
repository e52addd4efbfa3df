using System;
using System.Linq;
using System.Windows.Media;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// The margin where Debug、Breakpoint are shown.
    /// </summary>
    public class DebugBreakPointMargin : AbstractMargin
    {
        #region Debug Breakspoint、书签Begin
        /// <summary>
        /// 画笔
        /// </summary>
        static Pen pen = new Pen(Brushes.Transparent, 1);

        /// <summary>
        /// Debug、Breakpoint 添加/取消 委托类型及事件定义
        /// </summary>
        public event Action<int> ToggleBreakPointEvent;

        #endregion Debug Breakspoint End
        /// <summary>
        /// Text view was changed.
        /// </summary>
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            // Move the VisualLinesChanged subscription to the new view so only the current view
            // triggers redraws.
            if (oldTextView != null)
            {
                oldTextView.VisualLinesChanged -= TextViewVisualLinesChanged;
            }
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
            {
                newTextView.VisualLinesChanged += TextViewVisualLinesChanged;
            }
            // Redraw now, since the markers depend on the view's lines.
            InvalidateVisual();
        }
        void TextViewVisualLinesChanged(object sender, EventArgs e)
        {
            InvalidateVisual();
        }
        /// <inheritdoc/>
        protected override void OnRender(DrawingContext drawingContext)
        {
            TextView textView = this.TextView;
            Size renderSize = this.RenderSize;

            // Same sizing as the bookmark margin: halfH is half the margin width and quarterH a
            // third of it.
            double halfH = renderSize.Width / 2.0, quarterH = halfH / 3;

            drawingContext.DrawRectangle(GetValue(Control.BackgroundProperty) as Brush, null, new Rect(0, 0, renderSize.Width, renderSize.Height));

            // VisualLines may only be read while VisualLinesValid is true.
            if (textView != null && textView.VisualLinesValid)
            {
                #region Debug Render
                foreach (var item in textView.VisualLines)
                {
                    halfH = renderSize.Width / 2.0;
                    //画线条
                    double source_y = item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.TextMiddle) - textView.VerticalOffset;

                    // These checks are independent, so one line can get several markers, each
                    // later one drawn over the earlier.
                    if (item.FirstDocumentLine.IsBreakPoint)
                    {
                        double itemH = item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineBottom) - item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineTop);
                        // The reduced halfH also applies to any arrow drawn after the circle on
                        // this line.
                        halfH = Math.Min(halfH, itemH / 2);
                        drawingContext.DrawEllipse(Brushes.Red, pen, new Point(halfH, source_y), halfH - 0.5, halfH - 0.5);
                    }
                    if (item.FirstDocumentLine.IsDebugRunHere)
                    {
                        StreamGeometry geometry = new StreamGeometry();
                        using (StreamGeometryContext ctx = geometry.Open())
                        {
                            ctx.BeginFigure(new Point(halfH, source_y - quarterH), true /* is filled */, true /* is closed */);
                            PointCollection points = new PointCollection
                            {
                                new Point(halfH, source_y - (halfH - 1)),
                                new Point(halfH * 2 - 1, source_y),
                                new Point(halfH, source_y + (halfH - 1)),                                
                                new Point(halfH, source_y + quarterH),
                                new Point(1, source_y + quarterH),
                                new Point(1, source_y - quarterH)};
                            ctx.PolyLineTo(points, true /* is stroked */, true /* is smooth join */);
                        }

                        drawingContext.DrawGeometry(Brushes.Yellow, new Pen(Brushes.Black, .5), geometry);
                    }
                    // Same head as the current-line arrow, closed with a slanted tail to mark this
                    // state.
                    if (item.FirstDocumentLine.IsDebugRunInside)
                    {
                        StreamGeometry geometry = new StreamGeometry();

                        using (StreamGeometryContext ctx = geometry.Open())
                        {
                            ctx.BeginFigure(new Point(halfH, source_y - quarterH), true /* is filled */, true /* is closed */);
                            PointCollection points = new PointCollection
                            {
                                new Point(halfH, source_y - (halfH - 1)),
                                new Point(halfH * 2 - 1, source_y),
                                new Point(halfH, source_y + (halfH - 1)),
                                new Point(halfH, source_y + quarterH),
                                new Point(1, source_y - quarterH)};
                            ctx.PolyLineTo(points, true /* is stroked */, true /* is smooth join */);
                        }

                        drawingContext.DrawGeometry(Brushes.Green, new Pen(Brushes.Black, .5), geometry);
                    }
                }
                #endregion
            }
        }

        #region OnMouseLeftButtonDown
        /// <summary>
        /// 获取左键单击事件，对非空行触发断点切换事件
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base handler runs first, and a click that is already handled raises no event.
            base.OnMouseLeftButtonDown(e);
            if (!e.Handled && TextView != null)
            {
                e.Handled = true;

                VisualLine vl = TextView.GetVisualLineFromVisualTop(e.GetPosition(this).Y + TextView.ScrollOffset.Y);
                // Length excludes the line delimiter, so empty lines never raise the event. vl is
                // null when the click falls below the last line.
                if (vl != null && vl.FirstDocumentLine.Length>0)
                {
                    // Passes the 1-based document line number. With no subscriber the click is
                    // still consumed and nothing else happens.
                    if (ToggleBreakPointEvent != null) ToggleBreakPointEvent(vl.FirstDocumentLine.LineNumber);
                }
            }
        }

        #endregion OnMouseLeftButtonDown End
    }
}
