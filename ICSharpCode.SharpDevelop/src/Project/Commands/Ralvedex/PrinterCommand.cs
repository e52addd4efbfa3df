using System.Windows.Forms;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
﻿using ICSharpCode.SharpDevelop.Project.Commands.BrowseForFolder;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class PrinterCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowPrinter();
        }

        public static void ShowPrinter()
        {
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.PrinterView jrn = content as Gui.Ralvedex.PrinterView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            try
            {
                Gui.Ralvedex.PrinterView jrv = new Gui.Ralvedex.PrinterView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!");
            }
        }
    }
}
