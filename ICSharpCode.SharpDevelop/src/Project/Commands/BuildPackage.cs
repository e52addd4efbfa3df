/*
 * A menu command that visits every view content in the active workbench window. For each modified
 * one, it first offers the save to a content that implements ICustomizedCommands through
 * SaveCommand. That content's work ends there if SaveCommand returns true, or if the content is
 * view-only.
 */
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project.Commands
{
    public class BuildPackage : AbstractMenuCommand
    {
        public override void Run()
        {
            BuildPage(WorkbenchSingleton.Workbench.ActiveWorkbenchWindow);
        }

        internal static void BuildPage(IWorkbenchWindow window)
        {
            // The method group binds to the IViewContent overload, so each content is handled on
            // its own.
            window.ViewContents.ForEach(BuildPage);
        }

        internal static void BuildPage(IViewContent content)
        {
            // Null or unmodified contents are skipped, so a window with no changes does nothing.
            if (content == null || !content.IsDirty)
            {
                return;
            }
            var cmd = content as ICustomizedCommands;
            if (cmd != null && cmd.SaveCommand())
            {
                return;
            }
            if (content.IsViewOnly)
            {
                return;
            }

            foreach (var file in content.Files.ToArray())
            {
                
            }

        }

        public override bool IsEnabled
        {
            get
            {
                return base.IsEnabled;
            }
        }
    }
}
