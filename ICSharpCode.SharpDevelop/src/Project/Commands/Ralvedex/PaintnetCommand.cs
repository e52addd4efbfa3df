using System;
using System.IO;
using System.Reflection;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Project;
using Microsoft.Win32;
using System.Diagnostics;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
	public class PaintnetCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            // Every uninstall entry under HKLM is scanned. Entries whose name starts with
            // "paint.net", in any case, count as installed, and the last match wins.
            string keyName = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall";
            bool hasSetup = false;
            string setupPath = "";
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
            {
                foreach (string subKeyName in key == null ? new string[0] : key.GetSubKeyNames())
                {
                    using (RegistryKey subKey = key.OpenSubKey(subKeyName))
                    {
                        try
                        {
                            // An entry without DisplayName throws here. The empty catch below
                            // skips that entry.
                            string displayName = subKey.GetValue("DisplayName").ToString();
                            if (displayName.ToLower().IndexOf("paint.net") == 0)
                            {
                                string path = subKey.GetValue("InstallLocation").ToString();
                                // Falls back to InstallSource when InstallLocation is blank.
                                if (path.Trim() == "")
                                {
                                    path = subKey.GetValue("InstallSource").ToString();
                                }
                                setupPath = path;
                                hasSetup = true;
                            }

                        }
                        catch (Exception)
                        {
                        }

                    }
                }
            }

            if (hasSetup)
            {
                DirectoryInfo installDir = new DirectoryInfo(setupPath);
                // The program is looked for in the parent of the recorded folder.
                string exeName = Path.Combine( installDir.Parent.FullName, "PaintDotNet.exe");
                Process pp = new Process();
                pp.StartInfo.FileName = exeName;
                pp.StartInfo.UseShellExecute = false;
                pp.Start();

            }
            else
            {
                // The installer is expected in the tools folder one level above the application
                // folder.
                string fileName = Path.Combine(new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName, @"..\tools\Paint.NET.Install.exe");
                FileInfo installer = new FileInfo(fileName);
                if (!installer.Exists)
                {
                    MessageService.ShowMessage("安装文件被破坏！");
                    return;
                }
                  
                int choice = MessageService.ShowCustomDialog("提示", "您确定安装Paint.NET图形处理软件吗？", 0, 1, new string[] { "确定", "取消" });

                
                // The button index is returned, and 0 is the confirm button.
                if (choice == 0)
                {
                    Process pp = new Process();
                    pp.StartInfo.FileName = fileName;
                    pp.StartInfo.UseShellExecute = false;
                    pp.Start();
                }
               
            }

        }
    }
}
