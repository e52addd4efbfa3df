namespace ICSharpCode.AvalonEdit.Vi
{
    public enum CmdStatus
    {
        /// <summary>
        /// Command is complete and has run.
        /// </summary>
        Executed,
        /// <summary>Still acceptable, but not execute yet.</summary>
        Acceptable,
        /// <summary>Unacceptable input, better reset.</summary>
        NotAcceptable,
    }
}
