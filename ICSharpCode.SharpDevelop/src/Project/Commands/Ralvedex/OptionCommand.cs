using System.Windows.Forms;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
﻿using ICSharpCode.SharpDevelop.Project.Commands.BrowseForFolder;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class OptionCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowOption();
        }
        public static void ShowOption()
        {
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.OptionView jrn = content as Gui.Ralvedex.OptionView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            try
            {
                Gui.Ralvedex.OptionView jrv = new Gui.Ralvedex.OptionView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
