using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;


namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class DeskCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowDesk();
        }

        public static void ShowDesk()
        {
            // Only one DeskView is kept open. An existing one is brought to the front instead of
            // opening a second.
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.DeskView jrn = content as Gui.Ralvedex.DeskView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            // If construction or display throws TreePathNotFoundException, an error is shown and
            // no view is added.
            try
            {
                Gui.Ralvedex.DeskView jrv = new Gui.Ralvedex.DeskView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
