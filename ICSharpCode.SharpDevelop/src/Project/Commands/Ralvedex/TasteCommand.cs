using System.Windows.Forms;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
﻿using ICSharpCode.SharpDevelop.Project.Commands.BrowseForFolder;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class TasteCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowTaste();
        }
        public static void ShowTaste()
        {
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.TasteView jrn = content as Gui.Ralvedex.TasteView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            try
            {
                Gui.Ralvedex.TasteView jrv = new Gui.Ralvedex.TasteView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
    }
}
