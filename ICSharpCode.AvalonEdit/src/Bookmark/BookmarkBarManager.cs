using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

using SpecDesignerCommon.Bookmark;

namespace ICSharpCode.AvalonEdit.Bookmark
{
    public class BookmarkBarManager : IBookmarkMargin, INotifyPropertyChanged
    {
        #region Events

        public event EventHandler RedrawRequested;

        public event EventHandler SelectedBookmarkChanged;

        #endregion

        #region Fields

        private ObservableCollection<IBookmark> bookmarks = new ObservableCollection<IBookmark>();
        private int _nextIndex = 1;
        private IBookmark _selectedBookmark = null;

        #endregion

        #region Constructors

        public BookmarkBarManager()
        {
            bookmarks.CollectionChanged += new NotifyCollectionChangedEventHandler(bookmarks_CollectionChanged);
        }

        #endregion

        #region Methods

        private void bookmarks_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            this.Redraw();
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                // Advances once per Add event, however many items it carries, and wraps to 0 after
                // int.MaxValue instead of overflowing.
                _nextIndex = int.MaxValue == _nextIndex ? 0 : _nextIndex + 1;
            }
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    // With several items added at once, the last one becomes selected.
                    SelectedBookmark = e.NewItems[e.NewItems.Count - 1] as IBookmark;
                    break;
                case NotifyCollectionChangedAction.Remove:
                    // Selects the bookmark that moved into the removed slot. If the removal was at
                    // the end, the new last one is selected; an empty list gives null. Replace,
                    // Move and Reset leave the selection as it was.
                    int index = e.OldStartingIndex;
                    if (index >= this.Bookmarks.Count)
                    {
                        index = Math.Max(0, this.Bookmarks.Count - 1);
                    }
                    SelectedBookmark = this.Bookmarks.Count > 0 ? this.Bookmarks[index] : null;
                    break;
            }
        }

        public ObservableCollection<IBookmark> Bookmarks
        {
            get
            {
                return bookmarks;
            }
        }

        /// <summary>
        /// 请求重绘
        /// </summary>
        public void Redraw()
        {
            if (RedrawRequested != null)
            {
                RedrawRequested(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// 获得下一个序号
        /// </summary>
        public int GetNextIndex()
        {
            // Only reads the counter; adding a bookmark is what advances it.
            return _nextIndex;
        }

        /// <summary>
        /// 选中的书签
        /// </summary>
        public IBookmark SelectedBookmark
        {
            get
            {
                return _selectedBookmark;
            }
            set
            {
                // Both notifications fire even when the same bookmark is assigned again.
                _selectedBookmark = value;
                OnPropertyChanged("SelectedBookmark");
                if (SelectedBookmarkChanged != null)
                {
                    SelectedBookmarkChanged(this, EventArgs.Empty);
                }
            }
        }
        
        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged.Invoke(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion
    }
}
