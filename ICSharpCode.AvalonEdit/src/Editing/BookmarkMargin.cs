using System;
using System.Linq;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Controls;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// The margin where bookmarks are shown.
    /// </summary>
    public class BookmarkMargin : AbstractMargin
    {

        #region Debug Breakspoint、书签Begin
        /// <summary>
        /// 画笔
        /// </summary>
        static Pen pen = new Pen(Brushes.Transparent, 1);

        #endregion Debug Breakspoint End

        /// <summary>
        /// Text view was changed.
        /// </summary>
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            // Unsubscribe from the old view so it no longer triggers redraws of this margin.
            if (oldTextView != null)
            {
                oldTextView.VisualLinesChanged -= TextViewVisualLinesChanged;
            }
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
            {
                newTextView.VisualLinesChanged += TextViewVisualLinesChanged;
            }
            // Markers are drawn per visible line, so the margin must redraw whenever the visible
            // lines change, including on scrolling.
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

            // halfH is half the margin width and quarterH a third of that. Example: width 16 gives
            // halfH 8 and quarterH about 2.67.
            double halfH = renderSize.Width / 2.0, quarterH = halfH / 3;

            // When Background is set, filling the whole margin also lets clicks anywhere on it
            // hit-test.
            drawingContext.DrawRectangle(GetValue(Control.BackgroundProperty) as Brush, null, new Rect(0, 0, renderSize.Width, renderSize.Height));

            // VisualLines may only be read while VisualLinesValid is true.
            if (textView != null && textView.VisualLinesValid)
            {
                #region Debug、Bookmark Render
                // Each marker is centred on the middle of the line's first text row. Subtracting
                // VerticalOffset turns document coordinates into margin coordinates.
                foreach (var item in textView.VisualLines)
                {
                    //画线条
                    double source_y = item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.TextMiddle) - textView.VerticalOffset;

                    // At most one of breakpoint, current-line arrow and inside arrow is drawn, in
                    // that priority. A bookmark icon is drawn on top of any of them.
                    if (item.FirstDocumentLine.IsBreakPoint)
                    {
                        double itemH = item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineBottom) - item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineTop);
                        // Clamping halfH to half the line height keeps the circle inside its row,
                        // and the reduced value stays in effect for later lines in this pass.
                        // Example: width 16 and line height 14 give centre x 7 and radius 6.5.
                        halfH = Math.Min(halfH, itemH / 2);
                        drawingContext.DrawEllipse(Brushes.Red, pen, new Point(halfH, source_y), halfH - 0.5, halfH - 0.5);
                    }
                    else if (item.FirstDocumentLine.IsDebugRunHere)
                    {
                        StreamGeometry geometry = new StreamGeometry();

                        using (StreamGeometryContext ctx = geometry.Open())
                        {
                            // The outline runs from the shaft's upper edge up to the head, to the
                            // tip one unit short of the right edge, back down, then along the
                            // shaft to x = 1.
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
                    else if (item.FirstDocumentLine.IsDebugRunInside)
                    {
                        StreamGeometry geometry = new StreamGeometry();

                        using (StreamGeometryContext ctx = geometry.Open())
                        {
                            // The head matches the current-line arrow, but the outline closes from
                            // the lower shaft edge straight to (1, y - quarterH). The slanted tail
                            // tells this state apart.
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

                    if (item.FirstDocumentLine.IsBookmark)
                    {
                        //获取顶部，底部坐标，并获取行高来重新调整显示图标的大小。
                        double itemTop = item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineTop) - textView.VerticalOffset;
                        double itemH = item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineBottom) - item.GetTextLineVisualYPosition(item.TextLines[0], VisualYPosition.LineTop);
                        double width = renderSize.Width;
                        // The icon is 4/5 of the line height and starts 1/5 down, so its bottom
                        // meets the line bottom. Example: line height 15 gives top offset 3 and
                        // height 12, and the width fills the margin.
                        double height = itemH  * 4.0 / 5.0;
                        drawingContext.DrawImage(new BitmapImage(new Uri("pack://application:,,,/PelreLin.DranoVel.PI;component/Resources/Images/Platform/BOP_Bookmark.ico")),
                            new Rect(0, itemTop + itemH / 5.0, width, height));
                    }
                    
                }
                #endregion
            }
        }

        #region OnMouseLeftButtonDown
        /// <summary>
        /// 获取左键单击事件，切换所点击行的书签
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            // The base handler runs first, and if something already handled the click, no bookmark
            // is toggled.
            base.OnMouseLeftButtonDown(e);
            if (!e.Handled && TextView != null)
            {
                e.Handled = true;

                // Mouse Y plus the scroll offset gives the visual top in document coordinates. A
                // click below the last line finds no line and toggles nothing.
                VisualLine vl = TextView.GetVisualLineFromVisualTop(e.GetPosition(this).Y + TextView.ScrollOffset.Y);
                if (vl != null) TextView.ToggleBookmark(vl.FirstDocumentLine.LineNumber);
            }
        }

        #endregion OnMouseLeftButtonDown End
    }

}
