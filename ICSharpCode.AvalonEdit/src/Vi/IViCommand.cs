namespace ICSharpCode.AvalonEdit.Vi
{
    /// <summary>
    /// Keys accumulate until a full command can execute.
    /// </summary>
    internal interface IViCommand
    {
        void AddKey(char key);
        CmdStatus IsAcceptable(char key);
        void Reset();
        void Execute();
    }
}
