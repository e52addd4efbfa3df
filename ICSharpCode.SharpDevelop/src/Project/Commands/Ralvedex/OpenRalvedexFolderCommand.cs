using System.IO;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Project;
﻿using System.Diagnostics;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
	public class OpenRalvedexFolderCommand : AbstractMenuCommand
	{
		 public override void Run()
		{
             if (ProjectService.OpenSolution == null)
             {
                 MessageService.ShowError("对不起，没有打开电子菜谱项目文件！");
                 return;
             }
             IProject project = null;
             foreach (IProject pp in ProjectService.OpenSolution.Projects)
             {
                 project = pp;
                 break;
             }
             if (project == null)
             {
                 MessageService.ShowError("对不起，没有打开电子菜谱项目文件！");
                 return;
             }
             string packageDir = Path.Combine(project.Directory, "Package");
             DirectoryInfo di = new DirectoryInfo(packageDir);
             Process explorer = new Process();
             explorer.StartInfo.FileName = "explorer";
             explorer.StartInfo.Arguments = " " + di.FullName+ "\\.";
             explorer.Start();
		}
	}
}
