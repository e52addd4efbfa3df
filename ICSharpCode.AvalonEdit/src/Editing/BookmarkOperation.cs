namespace ICSharpCode.AvalonEdit.Editing
{
    /// <summary>
    /// Names the two bookmark changes: adding one or removing one.
    /// </summary>
    public enum BookmarkOperation
    {
        Add,
        Remove
    }
}
