using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Utils;
using SpecDesigner.Infrastructure;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Linq;

namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// 可编辑区标签栏
    /// </summary>
    public class EditableAreaMargin : AbstractMargin, System.Windows.IWeakEventListener
    {

        /// <summary>
        /// Stays 1 here, so the margin is as wide as one "9" in the current font.
        /// </summary>
        int maxLineNumberLength = 1;
        Pen modifiedPen;
        Pen standardPen;
        Pen productPen;
        Pen customizedPen;
        Pen unCitedPen;
        Typeface typeface;
        double emSize;

        /// <summary>
        /// Points WPF's default-style lookup at this type instead of the base margin.
        /// </summary>
        static EditableAreaMargin()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(EditableAreaMargin),
                                                     new FrameworkPropertyMetadata(typeof(EditableAreaMargin)));
        }
        

        /// <summary>
        /// 计算可视区元素尺寸
        /// </summary>
        /// <param name="availableSize"></param>
        /// <returns></returns>
        protected override System.Windows.Size MeasureOverride(System.Windows.Size availableSize)
        {
            // Pens are rebuilt on each measure so the bar thickness follows the font size: emSize
            // / 3, e.g. 12 gives 4 device-independent pixels.
            typeface = this.CreateTypeface();
            emSize = (double)GetValue(TextBlock.FontSizeProperty);
            modifiedPen = new Pen(new SolidColorBrush(Colors.Red), emSize / 3);
            standardPen = new Pen(new SolidColorBrush(Colors.Green), emSize / 3);
            productPen = new Pen(new SolidColorBrush(Color.FromRgb(147, 188, 0)), emSize / 3);
            customizedPen = new Pen(new SolidColorBrush(Color.FromRgb(255, 255, 0)), emSize / 3);
            unCitedPen = new Pen(new SolidColorBrush(Color.FromRgb(255, 0, 255)), emSize / 3);
            FormattedText text = TextFormatterFactory.CreateFormattedText(
                this,
                new string('9', maxLineNumberLength),
                typeface, emSize, (Brush)GetValue(Control.ForegroundProperty));
            // Only the width is requested. The margin's height comes from the editor layout.
            return new System.Windows.Size(text.Width, 0);
        }



        /// <summary>
        /// 绘制加点标签
        /// </summary>
        /// <param name="drawingContext">图形上下文</param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            //如果没有项目被打开则不绘制文档标签
            if (null == ResourceController.GetInstance().GetProgramInfo(
                Application.Current.MainWindow.Tag as SpecDesignerCommon.PackageKey))
            {
                return;
            }

            if (TextView == null)
                throw new ArgumentNullException("textView");
            if (drawingContext == null)
                throw new ArgumentNullException("drawingContext");
            // Visual lines are invalid mid-layout. VisualLinesChanged triggers another render once
            // they are ready.
            if (!TextView.VisualLinesValid)
                return;
            var visualLines = TextView.VisualLines;
            if (visualLines.Count == 0)
                return;

            // Visual positions are in document coordinates; subtracting the scroll offset gives
            // coordinates inside the margin.
            double textScrollOffset = TextView.ScrollOffset.Y;
            // OPEN marks every visible line green. ADP and SEC colour per segment. Any other
            // content type draws nothing.
            switch (Document.Type)
            {
                //打开内容时为每一行添加标签
                case ContentType.OPEN:
                    foreach (VisualLine visualline in visualLines)
                    {
                        double y = visualline.GetVisualPosition(0, VisualYPosition.LineTop).Y - textScrollOffset;
                        double ey = visualline.GetVisualPosition(0, VisualYPosition.LineBottom).Y - textScrollOffset;
                        DocumentLine docline = this.Document.GetLineByOffset(visualline.StartOffset);
                        int x = 0;
                        drawingContext.DrawLine(standardPen, new Point(x, y), new Point(x, ey));
                    }
                    break;
                //新增要求标题、条文时如果该行可编辑则根据增加的类型添加相应的标签
                case ContentType.ADP:
                case ContentType.SEC:
                    foreach (VisualLine visualline in visualLines)
                    {
                        double y = visualline.GetVisualPosition(0, VisualYPosition.LineTop).Y - textScrollOffset;
                        double ey = visualline.GetVisualPosition(0, VisualYPosition.LineBottom).Y - textScrollOffset;
                        DocumentLine docline = this.Document.GetLineByOffset(visualline.StartOffset);
                        int x = 0;
                        switch (this.Document.Type)
                        {
                            case ContentType.ADP:
                                // Lines with no ADP segment, or no add point with the segment's
                                // ID, get no bar.
                                SegmentObject adpsegment = this.Document.SectionProvider.Find(ContentType.ADP, docline.LineNumber);
                                if (null != adpsegment)
                                {
                                    var adppoint = SpecDesigner.Infrastructure.ResourceController.GetInstance().GetProgramInfo(
                                        Application.Current.MainWindow.Tag as SpecDesignerCommon.PackageKey).AddPoints.Where(adp => adp.ID == adpsegment.ID).ElementAtOrDefault(0);
                                    if (null != adppoint)
                                    {
                                        // A self-defined point in a non-editable segment gets no
                                        // bar.
                                        if (!(adppoint.IsSelfDefinition && !adpsegment.IsEditable)) 
                                        {
                                            // Colour precedence: modified red, then uncited
                                            // magenta (non-standard program with CiteSetting No),
                                            // then SRC "c" yellow, then "m" product green, else
                                            // standard green.
                                            if (adppoint.IsModified)
                                            {
                                                drawingContext.DrawLine(this.modifiedPen, new Point(x, y),
                                                    new Point(x, ey));
                                            }
                                            else if (!ResourceController
                                                .GetInstance().GetProgramInfo(adppoint.ProgramKey).IsStandard
                                                && adppoint.CiteSetting ==
                                                SpecDesigner.Infrastructure.Model.YesNo.No)
                                            {
                                                drawingContext.DrawLine(this.unCitedPen, new Point(x, y),
                                                    new Point(x, ey));
                                            }
                                            else if (adppoint.SRC == "c")
                                            {
                                                drawingContext.DrawLine(customizedPen, new Point(x, y),
                                                    new Point(x, ey));
                                            }
                                            else if (adppoint.SRC == "m")
                                            {
                                                drawingContext.DrawLine(productPen, new Point(x, y),
                                                    new Point(x, ey));
                                            }
                                            else
                                            {
                                                drawingContext.DrawLine(standardPen, new Point(x, y),
                                                    new Point(x, ey));
                                            }
                                        }
                                    }
                                }
                                break;
                            case ContentType.SEC:
                                // For SEC, only lines where CanInsert is true at the line start
                                // get a bar.
                                if (this.Document.SectionProvider.CanInsert(visualline.StartOffset))
                                {
                                    var currSegment = this.Document.SectionProvider.Find(ContentType.SEC, docline.LineNumber);
                                    SpecDesigner.Infrastructure.Model.SectionModel sec = SpecDesigner.Infrastructure.ResourceController.GetInstance().GetProgramInfo(
                                        Application.Current.MainWindow.Tag as SpecDesignerCommon.PackageKey).Sections.Where<SpecDesigner.Infrastructure.Model.SectionModel>(s => s.ID == currSegment.ID).ElementAtOrDefault(0);
                                    if (null != sec)
                                    {
                                        if (sec.IsModified)
                                        {
                                            drawingContext.DrawLine(this.modifiedPen, new Point(x, y),
                                                new Point(x, ey));
                                        }
                                        else
                                        {
                                            // Only src values "s", "m" and "c" draw. Any other
                                            // value leaves the line unmarked.
                                            var src = sec.Source.Attribute("src").Value;
                                            switch (src)
                                            {
                                                case "s":
                                                    drawingContext.DrawLine(standardPen, new Point(x, y), new Point(x, ey));
                                                    break;
                                                case "m":
                                                    drawingContext.DrawLine(productPen, new Point(x, y), new Point(x, ey));
                                                    break;
                                                case "c":
                                                    drawingContext.DrawLine(customizedPen, new Point(x, y), new Point(x, ey));
                                                    break;
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Occurs when the TextView property changes.
        /// </summary>
        protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
        {
            // The old view is unsubscribed first, so a replaced view stops invalidating this
            // margin.
            if (oldTextView != null)
            {
                oldTextView.VisualLinesChanged -= TextViewVisualLinesChanged;
            }
            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
            {
                newTextView.VisualLinesChanged += TextViewVisualLinesChanged;
            }
            InvalidateVisual();
        }
        void TextViewVisualLinesChanged(object sender, EventArgs e)
        {
            // Scrolling or editing changes the visual lines, so the bars are redrawn to stay
            // aligned.
            InvalidateVisual();
        }

        /// <inheritdoc/>
        public bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
        {
            // No weak events are handled by this margin.
            return false;
        }
    }
}
