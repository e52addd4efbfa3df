using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;


namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class IncomeCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowIncome();
        }
        public static void ShowIncome()
        {
            // Only one IncomeView is kept open. An existing one is focused instead of creating
            // another.
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.IncomeView jrn = content as Gui.Ralvedex.IncomeView;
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
                Gui.Ralvedex.IncomeView jrv = new Gui.Ralvedex.IncomeView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
