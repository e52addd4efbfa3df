using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;


namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class DesktypeCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowDeskType();
        }
        public static void ShowDeskType()
        {
            // Only one DesktypeView is kept open. An existing one is focused instead of creating
            // another.
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.DesktypeView jrn = content as Gui.Ralvedex.DesktypeView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            // A TreePathNotFoundException while creating or showing the view is reported as an
            // error, and nothing is opened.
            try
            {
                Gui.Ralvedex.DesktypeView jrv = new Gui.Ralvedex.DesktypeView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
