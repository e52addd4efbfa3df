namespace ICSharpCode.SharpDevelop.SourceControl
{
    /// <summary>
    /// Describes one source control system the program can work with.
    /// </summary>
    public interface ISourceControlInfo
    {
        /// <summary>
        /// The name shown for the system, e.g. on the source control wizard's selection page.
        /// </summary>
        string ShortName { get; }
    }
}
