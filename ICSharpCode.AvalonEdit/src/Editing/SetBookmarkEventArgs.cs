using System;

namespace ICSharpCode.AvalonEdit.Editing
{

    /// <summary>
    /// 用于提供书签操作更新相应事件
    /// </summary>
    public class SetBookmarkEventArgs : EventArgs
    {
        /// <summary>
        /// LineNumber stays null when the operation is created without a line.
        /// </summary>
        public SetBookmarkEventArgs(BookmarkOperation operation, int? lineNumber = null)
        {
            Operation = operation;
            LineNumber = lineNumber;
        }

        /// <summary>
        /// 获取或设置书签操作
        /// </summary>
        public BookmarkOperation Operation { get; set; }

        /// <summary>
        /// 获取或设置书签所在的行号
        /// </summary>
        public int? LineNumber { get; set; }
    }
}
