using System.Collections.Generic;
using System.Runtime.CompilerServices;

// The source control wizard and its page are internal; its caller outside the program (the
// example) and the tests open it.
[assembly: InternalsVisibleTo("SourceControlWizard")]
[assembly: InternalsVisibleTo("Tests")]

namespace ICSharpCode.SharpDevelop.SourceControl
{
    /// <summary>
    /// Holds the source control systems on offer and the one chosen in the source control wizard.
    /// </summary>
    public static class SourceControlService
    {
        /// <summary>
        /// The systems on offer; whoever opens the wizard fills this list first.
        /// </summary>
        public static readonly IList<ISourceControlInfo> SourceControlInfos = new List<ISourceControlInfo>();

        /// <summary>
        /// The system chosen on the wizard's selection page, or null before a choice.
        /// </summary>
        public static ISourceControlInfo SelectedWizardSourceControlInfo { get; set; }
    }
}
