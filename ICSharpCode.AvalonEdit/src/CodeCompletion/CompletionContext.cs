namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// 一次补全操作中的上下文对象
    /// </summary>
    public class CompletionContext
    {
        /// <summary>
        /// 编辑器
        /// </summary>
        public TextEditor Editor
        {
            get;
            set;
        }

        /// <summary>
        /// 匹配的开始位置
        /// </summary>
        public int StartOffset
        {
            get;
            set;
        }

        /// <summary>
        /// 匹配的结束位置
        /// </summary>
        public int EndOffset
        {
            get;
            set;
        }

        /// <summary>
        /// 匹配文本的长度
        /// </summary>
        public int Length
        {
            // Derived, not stored: StartOffset 10 and EndOffset 14 give 4. Nothing enforces
            // EndOffset ≥ StartOffset, so the result can be negative.
            get { return this.EndOffset - this.StartOffset; }
        }

        /// <summary>
        /// 完成补全操作的符号
        /// </summary>
        public char CompletionChar
        {
            get;
            set;
        }

        /// <summary>
        /// 补全符号已经完成操作
        /// </summary>
        public bool CompletionCharHandled
        {
            get;
            set;
        }
    }
}
