using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;


namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class DeskStateCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowDeskState();
        }
        public static void ShowDeskState()
        {
            // Only one DeskstateView is kept open. An existing one is focused instead of creating
            // another.
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.DeskstateView jrn = content as Gui.Ralvedex.DeskstateView;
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
                Gui.Ralvedex.DeskstateView jrv = new Gui.Ralvedex.DeskstateView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
