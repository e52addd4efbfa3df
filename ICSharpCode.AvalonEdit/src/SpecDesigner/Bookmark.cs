using System;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace SpecDesignerCommon.Bookmark
{
    /// <summary>
    /// A mark shown on one line of a bookmark bar; the highest ZOrder wins on a shared line.
    /// </summary>
    public interface IBookmark
    {
        int LineNumber { get; }
        int ZOrder { get; }
        void MouseUp(MouseButtonEventArgs e);
    }

    /// <summary>
    /// The list of marks a bookmark bar draws, with its selection.
    /// </summary>
    public interface IBookmarkMargin
    {
        event EventHandler RedrawRequested;
        event EventHandler SelectedBookmarkChanged;
        ObservableCollection<IBookmark> Bookmarks { get; }
        IBookmark SelectedBookmark { get; set; }
    }
}
