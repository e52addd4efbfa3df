namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Kinds passed to CompletionIcon.GetImage. None is the only one given no icon.
    /// </summary>
    public enum CompletionDataType
    {
        None,
        Keyword,
        DataType,
        GlobalVar,
        LocalVar,
        API,
        Function,
        DUT,
        ARRAY,
        LD,
        ST,
        SFC,
        FB,
        Method,
        Namespace,
        CFC,
    }
}
