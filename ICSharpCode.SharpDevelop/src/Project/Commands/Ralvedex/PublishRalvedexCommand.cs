using System;
using System.IO;
using System.Text;
using System.Reflection;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Project;

using System.Net;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
	public class PublishRalvedexCommand : AbstractMenuCommand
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
             // Only the first project in the solution is published. The .ralvedex file is searched for
             // in the folder containing its build output.
             DirectoryInfo outputAssembly = new DirectoryInfo(project.OutputAssemblyFullPath);
             DirectoryInfo publishFile = outputAssembly.Parent;
             // The loop does not stop at a match, so the last .ralvedex file listed is the one copied.
             foreach (FileInfo file in publishFile.GetFiles())
             {
                 if (file.Extension.ToUpper() == ".RALVEDEX")
                 {
                     publishFile = new DirectoryInfo(file.FullName);
                 }
             }
             Directory.CreateDirectory(GetCurrentDir() + "\\update");
             if (!File.Exists(publishFile.FullName))
             {
                 MessageService.ShowError("对不起，没有找到.ralvedex发布文件，请先生成项目！");
                 return;
             }
             // An existing ElbeVio.ralvedex in the update folder is overwritten.
             File.Copy(publishFile.FullName, GetCurrentDir() + "\\update\\ElbeVio.ralvedex", true);

             TaskService.BuildMessageViewCategory.AppendLine("发布位置" + GetCurrentDir() + "\\update\\ElbeVio.ralvedex");
             string serverURL = "http://localhost:18098/Device?o=test";//注意同发布服务端程序端口
             WebClient webClient = new WebClient();
             webClient.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
             bool serviceRunning = false;
             try
             {

                 // The publishing service counts as running only if its reply starts with "1". Any
                 // exception, such as a refused connection, counts as not running.
                 byte[] pageData = webClient.DownloadData(new Uri(serverURL));
                 string reply = Encoding.Default.GetString(pageData);

                 serviceRunning = reply.IndexOf("1") == 0;


             }
             catch (Exception)
             {
                 serviceRunning = false;
             }
             if (serviceRunning)
             {
                 ICSharpCode.Core.MessageService.ShowMessage("正在发布，您可以重启电子菜谱终端进行自动更新．．．．．．");
             }
             else
             {
                 ICSharpCode.Core.MessageService.ShowMessage("电子菜谱服务程序未启动，通过程序菜单【启动电子菜谱服务程序】运行后将自动更新");
             }
         }
        /// <summary>
        /// 获取应用程序所在目录
        /// </summary>
        /// <returns></returns>
         private static string GetCurrentDir() {
             FileInfo fi = new FileInfo(Assembly.GetEntryAssembly().Location);
             return fi.DirectoryName;
         }
	}
}
