using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;


namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class UserCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowUser();
        }
        public static void ShowUser()
        {
            // Only one UserView is kept open. An existing one is brought to the front instead of
            // opening a second.
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.UserView jrn = content as Gui.Ralvedex.UserView;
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
                Gui.Ralvedex.UserView jrv = new Gui.Ralvedex.UserView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
