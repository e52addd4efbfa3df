using System.Windows.Forms;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
﻿using ICSharpCode.SharpDevelop.Project.Commands.BrowseForFolder;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class RecordCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowRecord();
        }
        public static void ShowRecord()
        {
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                Gui.Ralvedex.RecordView jrn = content as Gui.Ralvedex.RecordView;
                if (jrn != null)
                {
                    jrn.WorkbenchWindow.SelectWindow();
                    return;
                }
            }
            try
            {
                Gui.Ralvedex.RecordView jrv = new Gui.Ralvedex.RecordView();

                WorkbenchSingleton.Workbench.ShowView(jrv);
            }
            catch (TreePathNotFoundException)
            {
                MessageService.ShowError("${res:Dialog.ProjectOptions.NoPanelsInstalledForProject}!!!");
            }
        }
       
    }
}
