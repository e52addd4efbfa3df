using System;
using System.Windows.Controls;
using System.Windows;

namespace ICSharpCode.AvalonEdit.Controls
{
    /// <summary>
    /// The part must really be a ScrollBarEnhanced; a part of any other type is treated as absent.
    /// </summary>
    [TemplatePart(Name = "PART_VerticalScrollBar", Type = typeof(FrameworkElement))]
    public class ScrollViewerEnhanced : ScrollViewer
    {
        #region Fields

        private ScrollBarEnhanced _verticalScrollBar;
        private int _diffTotalLineNumber;

        #endregion

        #region Constructors

        public ScrollViewerEnhanced()
            : base()
        {
        }

        #endregion
        #region Overriding members

        /// <summary>
        /// When overridden in a derived class, is invoked whenever application code or internal processes 
        /// (such as a rebuilding layout pass) call <see cref="M:System.Windows.Controls.Control.ApplyTemplate"/>. 
        /// In simplest terms, this means the method is called just before a UI element displays in an application. 
        /// For more information, see Remarks.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // The cast yields null when the part is missing or of another type, and every public
            // method then does nothing. Calls made before the template is applied are dropped, not
            // queued.
            _verticalScrollBar = this.Template.FindName("PART_VerticalScrollBar", this) as ScrollBarEnhanced;
        }

        #endregion

        #region Public methods

        public void AddBookmark(BasicShapeScrollBarBookmark bookmark)
        {
            if (_verticalScrollBar != null)
            {
                _verticalScrollBar.AddBookmark(bookmark);
            }
        }

        public void ClearBookmark()
        {
            if (_verticalScrollBar != null)
            {
                _verticalScrollBar.ClearBookmark();
                // Forces a new arrange pass so the scroll bar is laid out again without the
                // removed markers.
                this.InvalidateArrange();
            }
        }

        public void ClearBookmark(MarkPurpose purpose)
        {
            if (_verticalScrollBar != null)
            {
                _verticalScrollBar.ClearBookmark(purpose);
                this.InvalidateArrange();
            }
        }

        public void AddDiffColorArea(SpecDesigner.Infrastructure.Model.DiffColor test)
        {
            if (_verticalScrollBar != null)
            {
                _verticalScrollBar.AddDiffColorArea(test);
            }
        }

        public void SetDiffTotalLineNumber(int number)
        {
            if (_verticalScrollBar != null)
            {
                // Kept only on the scroll bar; without one the number is discarded.
                _verticalScrollBar.DiffTotalLineNumber = number;
            }
        }

        public void ClearDiffColorArea()
        {
            if (_verticalScrollBar != null)
            {
                _verticalScrollBar.ClearDiffColorArea();
                this.InvalidateArrange();
            }
        }

        #endregion
    }
}
