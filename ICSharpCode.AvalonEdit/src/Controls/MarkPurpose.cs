namespace ICSharpCode.AvalonEdit.Controls
{
    /// <summary>
    /// 記號類型
    /// </summary>
    public enum MarkPurpose
    {
        /// <summary>
        /// Distinguishes why a line is marked.
        /// </summary>
        General,    //常用記號
        Search,     //搜尋記號
        Modified    //修改記號
    }
}
