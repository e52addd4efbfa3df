using System.Windows.Forms;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
﻿using ICSharpCode.SharpDevelop.Project.Commands.BrowseForFolder;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class MenuCommand:AbstractMenuCommand
    {
        public override void Run()
        {
            ShowMenu();
        }

        public static void ShowMenu()
        {
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.MenuView jrn = content as Gui.Ralvedex.MenuView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            try
            {
                Gui.Ralvedex.MenuView jrv = new Gui.Ralvedex.MenuView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!");
            }
        }
       
    }
}
