using System.ComponentModel;

namespace ICSharpCode.AvalonEdit.Controls
{
    /// <summary>
    /// Base for markers drawn by ScrollBarEnhanced; Value uses the same scale as the track's
    /// Maximum.
    /// </summary>
    public abstract class ScrollBarBookmark
    {
        /// <summary>
        /// DefaultValue only informs designers and serializers; the constructor and subclasses must
        /// assign values themselves.
        /// </summary>
        [DefaultValue(MarkPurpose.General)]
        [Description("Mark Purpose")]
        public MarkPurpose Purpose { get; set; }

        [DefaultValue("")]
        [Description("Bookmark Name")]
        public string Name { get; set; }

        [DefaultValue(0)]
        [Description("Bookmark value. Defines position on the scrollbar where bookmark graphical indicator is displayed.")]
        public double Value { get; set; }

        [DefaultValue(ScrollBarBookmarkAlignment.LeftOrTop)]
        [Description("Bookmark alignment along shortest scrollbar dimension.")]
        public ScrollBarBookmarkAlignment Alignment { get; set; }

        [DefaultValue(null)]
        [Description("Tag object associated with the bookmark")]
        public object Tag { get; set; }

        /// <summary>
        /// In scrollbar value units: ScrollBarEnhanced scales it by Track.ActualHeight /
        /// Track.Maximum.
        /// </summary>
        [DefaultValue(5)]
        public virtual int Height { get; set; }

        [DefaultValue(5)]
        public virtual int Width { get; set; }

        protected internal int X { get; set; }

        protected internal int Y { get; set; }

        public ScrollBarBookmark(string name, double value, ScrollBarBookmarkAlignment alignment, object tag)
        {
            this.Name = name;
            this.Value = value;
            this.Alignment = alignment;
            this.Tag = tag;
        }
    }
}
