using System;
using System.ComponentModel;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Controls
{
    /// <summary>
    /// Bookmark drawn as a coloured shape; pen and brush are derived from Color and filled from
    /// ScrollBarEnhanced's caches.
    /// </summary>
    [Serializable]
    [RefreshProperties(RefreshProperties.All)]
    [Description("Bookmark shown as colored rectangle or oval.")]
    public class BasicShapeScrollBarBookmark : ScrollBarBookmark
    {
        /// <summary>
        /// Left out of serialization; after deserializing they are null until AddBookmark refills
        /// them.
        /// </summary>
        [NonSerialized]
        private Pen m_Pen;

        [NonSerialized]
        private Brush m_Brush;

        private Color m_Color = Colors.Transparent;

        public BasicShapeScrollBarBookmark()
            : base("", 0, ScrollBarBookmarkAlignment.LeftOrTop, null)
        {
            this.Height = 5;
            this.Width = 5;
            this.Shape = ScrollbarBookmarkShape.Rectangle;
            this.Color = Colors.Transparent;
            this.FillBookmarkShape = true;
            this.Stretch = false;
        }

        /// <summary>
        /// Height and width are in scrollbar value units, not pixels.
        /// </summary>
        public BasicShapeScrollBarBookmark(string name, double value, ScrollBarBookmarkAlignment alignment, int height, int width,
            ScrollbarBookmarkShape shape, Color color, bool fillBookmarkShape, bool stretchToScrollBarWidth, object tag)
            : base(name, value, alignment, tag)
        {
            this.Height = height;
            this.Width = width;
            this.Shape = shape;
            this.Color = color;
            this.FillBookmarkShape = fillBookmarkShape;
            this.Stretch = stretchToScrollBarWidth;
        }

        [DefaultValue(false)]
        public bool Stretch { get; set; }

        [DefaultValue(ScrollbarBookmarkShape.Rectangle)]
        public ScrollbarBookmarkShape Shape { get; set; }

        [DefaultValue(true)]
        public bool FillBookmarkShape { get; set; }

        [DefaultValue(typeof(Color), "Orange")]
        public Color Color
        {
            get { return m_Color; }
            set
            {
                // Only a real colour change clears Pen and Brush; they are refilled only when the
                // bookmark goes through ScrollBarEnhanced.AddBookmark.
                if (this.m_Color != value)
                {
                    this.m_Color = value;

                    this.Pen = null;
                    this.Brush = null;
                }
            }
        }

        protected internal Pen Pen
        {
            get { return this.m_Pen; }
            set { this.m_Pen = value; }
        }

        protected internal Brush Brush
        {
            get { return this.m_Brush; }
            set { this.m_Brush = value; }
        }
    }
}
