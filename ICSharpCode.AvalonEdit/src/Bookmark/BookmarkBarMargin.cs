using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Rendering;
using System.Windows.Media.Imaging;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.AvalonEdit.Search;
using SpecDesignerCommon.Bookmark;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Bookmark
{
    /// <summary>
    /// Margin left of the text that draws one bookmark icon per line and moves the caret when the
    /// manager's selected bookmark changes.
    /// </summary>
    public class BookmarkBarMargin : AbstractMargin, IDisposable
    {        
        private readonly IBookmarkMargin manager;
        private TextArea _textArea;

        static BookmarkBarMargin()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(BookmarkBarMargin), new FrameworkPropertyMetadata(typeof(BookmarkBarMargin)));
        }

        readonly BitmapImage Image = new BitmapImage(new Uri("pack://application:,,,/T100Designer;component/Images/bookmark.png", UriKind.Absolute));

        public BookmarkBarMargin(IBookmarkMargin manager)
        {
            // The left margin equals the icon width, and OnRender draws at x = -Image.Width, so
            // the icon falls inside this reserved space.
            this.Margin = new Thickness(this.Image.Width, 0, 0, 0);
            if (manager == null)
            {
                throw new ArgumentNullException("manager");
            }
            this.manager = manager;
        }

        protected override void OnTextViewChanged(ICSharpCode.AvalonEdit.Rendering.TextView oldTextView, ICSharpCode.AvalonEdit.Rendering.TextView newTextView)
        {
            if (oldTextView != null)
            {
                // Handlers come off the old view and the manager before they are added for the new
                // view, so each event stays subscribed once.
                oldTextView.VisualLinesChanged -= OnRedrawRequested;
                manager.RedrawRequested -= OnRedrawRequested;
                manager.SelectedBookmarkChanged -= manager_SelectedBookmarkChanged;
            }

            base.OnTextViewChanged(oldTextView, newTextView);
            if (newTextView != null)
            {
                newTextView.VisualLinesChanged += OnRedrawRequested;
                manager.RedrawRequested += OnRedrawRequested;
                manager.SelectedBookmarkChanged += manager_SelectedBookmarkChanged;
                // Stays null if the view has no TextArea service; the caret handler then does
                // nothing.
                _textArea = newTextView.Services.GetService(typeof(TextArea)) as TextArea;
            }
            else
            {
                _textArea = null;
            }
            this.InvalidateVisual();
        }

        /// <summary>
        /// Manager的SelectedBookmarkChanged事件触发时，选择响应的位置
        /// </summary>
        private void manager_SelectedBookmarkChanged(object sender, EventArgs e)
        {
            if (this.manager.SelectedBookmark == null)
                return;

            if (_textArea == null)
                return;

            var curline = this.Document.GetLineByOffset(_textArea.Caret.Offset);

            // The bookmark's line number must lie between 1 and the document's line count, or
            // GetLineByNumber throws.
            var targetLine = this.Document.GetLineByNumber(this.manager.SelectedBookmark.LineNumber);
            // If the caret is already on the bookmarked line it is left alone and keeps its
            // column.
            if (curline.LineNumber == targetLine.LineNumber)
                return;

            _textArea.Caret.Offset = targetLine.Offset;
            _textArea.Caret.BringCaretToView();
            _textArea.Focus();
        }

        private void OnRedrawRequested(object sender, EventArgs e)
        {
            // OnRender draws nothing unless visual lines are valid, so invalidating before that
            // would only repaint an empty margin.
            if (this.TextView != null && this.TextView.VisualLinesValid)
            {
                // re-measure on next layout
                this.InvalidateVisual();
            }
        }

        /// <summary>
        /// Disconnects the margin from the text view; and thus stops background rendering.
        /// </summary>
        public virtual void Dispose()
        {
            this.TextView = null;
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Size renderSize = this.RenderSize;
            TextView textView = this.TextView;
            if (textView != null && textView.VisualLinesValid)
            {
                //合并同一行不同优先级的书签
                var books = new Dictionary<int, IBookmark>();
                int num;
                IBookmark other;
                // Only the highest ZOrder per line is kept; on equal ZOrder the first bookmark in
                // manager order wins.
                foreach (var book in manager.Bookmarks)
                {
                    num = book.LineNumber;
                    if (!books.TryGetValue(num, out other) || book.ZOrder > other.ZOrder)
                    {
                        books[num] = book;
                    }
                }

                var pixelSize = PixelSnapHelpers.GetPixelSize(this);
                int lineNumber;
                IBookmark prior;
                double lineTop;
                Rect markRect;

                // Only lines currently built as visual lines are visited, so bookmarks scrolled
                // out of view are not drawn.
                foreach (VisualLine line in textView.VisualLines)
                {
                    lineNumber = line.FirstDocumentLine.LineNumber;
                    //拥有书签的行
                    if (books.TryGetValue(lineNumber, out prior))
                    {
                        // Visual top in document space minus VerticalOffset gives the margin's y,
                        // e.g. a line at 340 with offset 300 draws at 40.
                        lineTop = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
                        lineTop -= textView.VerticalOffset;
                        //垂直偏移量
                        markRect = new Rect(0 - Image.Width, lineTop, Image.Width, Image.Height);
                        drawingContext.DrawImage(Image, markRect);
                    }
                }
            }
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);

            //将鼠标的位置切换到最近的一行
            var lineNumber = this.GetLineFromMousePosition(e);

            //点击范围过大
            if (e.Handled || lineNumber == 0)
            {
                return;
            }

            //获取点击行的书签
            var mark = GetBookmarkFromLine(lineNumber);
            if (mark != null)
            {
                // The bookmark may set Handled itself to end further processing.
                mark.MouseUp(e);

                if (e.Handled)
                {
                    return;
                }
            }
        }

        #region 点击

        /// <summary>
        /// Uses the same highest-ZOrder rule as OnRender, so a click reaches the bookmark whose
        /// icon is drawn.
        /// </summary>
        private IBookmark GetBookmarkFromLine(int line)
        {
            IBookmark result = null;
            foreach (IBookmark current in manager.Bookmarks)
            {
                if (current.LineNumber == line && (result == null || current.ZOrder > result.ZOrder))
                {
                    result = current;
                }
            }
            return result;
        }

        private int GetLineFromMousePosition(MouseEventArgs e)
        {
            TextView textView = this.TextView;
            if (textView == null)
            {
                return 0;
            }
            // The pointer's y is relative to the view, so the scroll offset is added to get the
            // visual top in document space.
            VisualLine visualLine = textView.GetVisualLineFromVisualTop(e.GetPosition(textView).Y + textView.ScrollOffset.Y);
            if (visualLine == null)
            {
                return 0;
            }
            else
            {
                return visualLine.FirstDocumentLine.LineNumber;
            }
        }
        #endregion
    }
}
