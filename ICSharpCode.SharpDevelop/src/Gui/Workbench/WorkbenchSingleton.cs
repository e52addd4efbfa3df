using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// The one workbench of the program, set by the start once the user has logged in.
    /// </summary>
    public static class WorkbenchSingleton
    {
        public static IWorkbench Workbench { get; set; }

        /// <summary>
        /// The workbench's window, the owner of the program's dialogs.
        /// </summary>
        public static Form MainForm
        {
            get { return Workbench as Form; }
        }
    }
}
