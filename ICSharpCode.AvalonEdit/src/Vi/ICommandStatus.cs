namespace ICSharpCode.AvalonEdit.Vi
{
    /// <summary>
    /// Tests whether a key can continue a command.
    /// </summary>
    internal interface ICommandStatus
    {
        bool IsAcceptable(char key);
    }
}
