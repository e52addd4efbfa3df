using System.Windows.Threading;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// Return true to let the workbench close; sender is the workbench.
    /// </summary>
    public delegate bool WorkBenchIsClose(object sender);
}
