using System;
using System.Windows.Threading;

namespace ICSharpCode.SharpDevelop
{
    public class WorkBenchService
    {
        /// <summary>
        /// An optional single handler; when it is null, closing is always allowed.
        /// </summary>
        public static WorkBenchIsClose IsWorkBeanchClose = null;

        public static void CloseWindow()
        {
            // Only a WpfWorkbench can be closed here; any other workbench is left open.
            if (ICSharpCode.SharpDevelop.Gui.WorkbenchSingleton.Workbench is ICSharpCode.SharpDevelop.Gui.WpfWorkbench)
            {
                (ICSharpCode.SharpDevelop.Gui.WorkbenchSingleton.Workbench as ICSharpCode.SharpDevelop.Gui.WpfWorkbench).CloseShareDevelop();
            }
        }

        public static event EventHandler WorkBenchClosing;

        /// <summary>
        /// The workbench singleton is passed as sender to every listener.
        /// </summary>
        internal static void CloseWindowEvent()
        {
            if (WorkBenchService.WorkBenchClosing != null)
            {
                WorkBenchService.WorkBenchClosing(ICSharpCode.SharpDevelop.Gui.WorkbenchSingleton.Workbench, System.EventArgs.Empty);
            }
        }

        internal static bool IsCloseWindow()
        {
            bool retValue = true;
            // Whatever the handler returns is the answer; true means closing may go ahead.
            if (IsWorkBeanchClose != null)
            {
                retValue = IsWorkBeanchClose(ICSharpCode.SharpDevelop.Gui.WorkbenchSingleton.Workbench);
            }
            return retValue;
        }
    }
}
