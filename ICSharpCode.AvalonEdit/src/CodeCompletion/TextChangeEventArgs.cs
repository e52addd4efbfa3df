using System;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// 文本更改事件参数
    /// Event arguments used in the TextChanging and TextChanged events.
    /// </summary>
    public class TextChangeEventArgs : EventArgs
    {
        /// <summary>
        /// 生成事件的偏移位置
        /// Get the offset where the change happened.
        /// </summary>
        public int Offset { get; private set; }

        /// <summary>
        ///  删除的文本
        /// Get the text that was removed replaced by new text.
        /// </summary>
        public string RemovedText { get; private set; }

        /// <summary>
        /// 删除文本的长度
        /// Get the length of the removed text.
        /// </summary>
        public int RemovalLength
        {
            get
            {
                // Never null: the constructor turns a null into empty, and the setter is private.
                return RemovedText.Length;
            }
        }

        /// <summary>
        ///  插入的文本
        /// Gets the text that was inserted.
        /// </summary>
        public string InsertedText { get; private set; }

        /// <summary>
        /// 插入文本的长度
        /// Get the length of the inserted text.
        /// </summary>
        public int InsertionLength
        {
            get
            {
                // An insertion of "ab" at offset 5 that removes nothing gives InsertionLength 2
                // and RemovalLength 0.
                return InsertedText.Length;
            }
        }

        /// <summary>
        /// Creates a new TextChangeEventArgs object.
        /// </summary>
        public TextChangeEventArgs(int offset, string removedText, string insertedText)
        {
            this.Offset = offset;
            // A null argument is stored as an empty string, so both lengths are 0 rather than a
            // null dereference. The values cannot change after construction.
            this.RemovedText = removedText ?? string.Empty;
            this.InsertedText = insertedText ?? string.Empty;
        }
    }
}
