using SpecDesigner.Infrastructure.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Controls
{
    /// <summary>
    /// Scrollbar that draws bookmark strips and difference ticks beside its track, sizing the
    /// template's PART_Canvas to fit them.
    /// </summary>
    public class ScrollBarEnhanced : ScrollBar
    {
        private Canvas _canvas;
        private ObservableCollection<ScrollBarBookmark> _bookmarks;
        private Dictionary<Color, Pen> _PensCache = new Dictionary<Color, Pen>();
        private Dictionary<Color, Brush> _BrushesCache = new Dictionary<Color, Brush>();
        private ObservableCollection<DiffColor> _diffColorArea;
        private int _diffTotalLineNumber;

        public ScrollBarEnhanced()
        {
            this.Bookmarks = new ObservableCollection<ScrollBarBookmark>();
            this.DiffColorArea = new ObservableCollection<DiffColor>();
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            // The template must supply a Canvas named PART_Canvas; DrawBookmarks sets its width on
            // every render.
            _canvas = Template.FindName("PART_Canvas", this) as Canvas;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            DrawBookmarks(drawingContext);
        }

        private void DrawBookmarks(DrawingContext drawingContext)
        {
            // Width is 2 for bookmark strips plus 15 for difference ticks: 17 with both, 0 with
            // neither.
            var wh = 0;
            if (this.Bookmarks.Count > 0)
            {
                wh += 2;
            }
            if (this.DiffColorArea.Count > 0)
            {
                wh += 15;
            }

            this._canvas.Width = wh;
            // The canvas origin in track coordinates; its absolute y is added to convert track
            // positions into drawing positions.
            Point p = this._canvas.TranslatePoint(new Point(0, 0), this.Track);
            //绘制书签
            foreach (BasicShapeScrollBarBookmark item in this.Bookmarks)
            {
                // On a horizontal bar this returns before any bookmark and before the difference
                // ticks below.
                if (Orientation.Vertical != this.Orientation) {
                    return;
                }

                Rect rect = new Rect();
				rect.Width = 2;
				// Scales value units to pixels: track 400 px, Maximum 200, Height 5 gives 10 px.
				rect.Height = this.Track.ActualHeight * (item.Height / Track.Maximum);
				switch (item.Alignment)
                {
                     case ScrollBarBookmarkAlignment.LeftOrTop: {
							// Only Modified bookmarks get a position; other purposes and
							// alignments leave the rectangle at 0,0.
							if (item.Purpose == MarkPurpose.Modified) {
								var valueOffset = this.Track.ActualHeight * (item.Value / Track.Maximum);
								// Keeps the strip inside the track: Value 198 of 200 on 400 px
								// gives 396, and with a 10 px strip it moves to 390.
								if (this.Track.ActualHeight - valueOffset < rect.Height) {
									valueOffset = this.Track.ActualHeight - rect.Height;
								}
								rect.Location = new Point (0, valueOffset + Math.Abs(p.Y));
							}
								
							   }break;
                     case ScrollBarBookmarkAlignment.RightOrBottom: break;
                     case ScrollBarBookmarkAlignment.Center: break;
                }

                drawingContext.DrawRectangle(item.Brush, item.Pen, rect);
            }

            // Ticks start 5 px right when bookmarks exist, otherwise at x 0.
            var diffWidth = 0;
            if (this.Bookmarks.Count > 0)
            {
                diffWidth = 5;
            }
            else
            {
                diffWidth = 0;
            }
            //差异色
            foreach (var diffColor in DiffColorArea)
            {
                // Proportional position: line 50 of 200 on a 400 px track gives 100 px;
                // DiffTotalLineNumber must be above zero.
                double height = this.Track.ActualHeight * diffColor.LineNumber / DiffTotalLineNumber;
                if (height < 1)
                {
                    // Positions under one pixel are pinned to the top of the track.
                    height = Math.Abs(p.Y);
                }
                else if (height + Math.Abs(p.Y) >= this.Track.ActualHeight)
                {
                    // Near the bottom the tick is placed at track height minus thumb height, the
                    // lowest point the thumb's top can reach.
                    height = Math.Abs(p.Y) + (this.Track.ActualHeight - this.Track.Thumb.ActualHeight);
                }
                else
                {
                    height = height + Math.Abs(p.Y);
                }
                Rect rect = new Rect();
                rect.Location = new Point(diffWidth, height);
                rect.Size = new Size(15, 1);
                drawingContext.DrawRectangle(new SolidColorBrush(Colors.Goldenrod), new Pen(new SolidColorBrush(Colors.Goldenrod), 1), rect);
            }
        }

        #region 书签块颜色
        public ObservableCollection<ScrollBarBookmark> Bookmarks
        {
            get
            {
                return _bookmarks;
            }
            set
            {
                // Moves the handler so that only the current collection triggers repaints.
                if (_bookmarks != null)
                {
                    _bookmarks.CollectionChanged -= Bookmarks_CollectionChanged;
                }
                _bookmarks = value;
                if (_bookmarks != null)
                {
                    _bookmarks.CollectionChanged += Bookmarks_CollectionChanged;
                }
            }
        }
        private void Bookmarks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.InvalidateVisual();
        }

        public void AddBookmark(BasicShapeScrollBarBookmark shapeBookmark)
        {
            this.Bookmarks.Add(shapeBookmark);
            // The brush must be filled first, because a newly cached pen is built from the
            // bookmark's Brush.
            RefreshBrushFromCache(shapeBookmark);
            RefreshPenFromCache(shapeBookmark);
        }
        private void RefreshBrushFromCache(BasicShapeScrollBarBookmark shapeBookmark)
        {
            if (shapeBookmark.Brush == null)
            {
                // Brushes are shared per colour; pens are cached per colour with width 5.
                if (!this._BrushesCache.ContainsKey(shapeBookmark.Color))
                {
                    this._BrushesCache.Add(shapeBookmark.Color, new SolidColorBrush(shapeBookmark.Color));
                }
                shapeBookmark.Brush = _BrushesCache[shapeBookmark.Color];
            }
        }

        private void RefreshPenFromCache(BasicShapeScrollBarBookmark shapeBookmark)
        {
            if (shapeBookmark.Pen == null)
            {
                if (!this._PensCache.ContainsKey(shapeBookmark.Color))
                {
                    this._PensCache.Add(shapeBookmark.Color, new Pen(shapeBookmark.Brush, 5));
                }
                shapeBookmark.Pen = _PensCache[shapeBookmark.Color];
            }
        }


        internal void ClearBookmark()
        {
            // Clear raises CollectionChanged, so the scrollbar repaints.
            _bookmarks.Clear();
        }


        /// <summary>
        /// 根据标记特征清除书签
        /// </summary>
        internal void ClearBookmark(MarkPurpose purpose)
        {
            for (int i = 0; i < this.Bookmarks.Count;)
            {
                var bookmark = this.Bookmarks[i];
                // The index advances only when nothing was removed, since Remove shifts the next
                // item into slot i.
                if (purpose == bookmark.Purpose)
                {
                    this.Bookmarks.Remove(bookmark);
                    continue;
                }
                ++i;
            }
        }
        #endregion

        #region 差异色
        public ObservableCollection<DiffColor> DiffColorArea
        {
            get
            {
                return this._diffColorArea;
            }
            set
            {
                if (this._diffColorArea != null)
                {
                    this._diffColorArea.CollectionChanged -= DiffColorArea_CollectionChanged;
                }
                this._diffColorArea = value;
                if (this._diffColorArea != null)
                {
                    this._diffColorArea.CollectionChanged += DiffColorArea_CollectionChanged;
                }
            }
        }
        private void DiffColorArea_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.InvalidateVisual();
        }

        public void AddDiffColorArea(DiffColor diffcolor)
        {
            this.DiffColorArea.Add(diffcolor);
        }

        public int DiffTotalLineNumber
        {
            get { return this._diffTotalLineNumber; }
            set
            {
                // Setting this does not repaint; the value is used at the next render.
                this._diffTotalLineNumber = value;
            }
        }
        

        internal void ClearDiffColorArea()
        {
            this._diffColorArea.Clear();
        }

		#endregion

    }
}
