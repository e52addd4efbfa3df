/*
 * Rebuilds the project, hands its output to ECommon.Package and then leaves the produced .ralvedex
 * file in the output folder. BeforeBuild empties the folder of the output assembly and raises the
 * start-build event. StartBuild runs a full Rebuild in the GUI with CallbackMethod. AfterBuild
 * raises the end-build event and runs the package step only after a successful build. It then
 * tries to delete the folder's other files and subfolders and opens Explorer on the package.
 * Messages for each stage go to the build message view.
 */
using System;

using System.IO;
using System.Diagnostics;
using System.Reflection;
using ICSharpCode.Core;

using System.Management;
namespace ICSharpCode.SharpDevelop.Project.Commands
{
    public class PackageProject : AbstractProjectBuildMenuCommand
    {
        public PackageProject()
        {
        }

        public PackageProject(IProject targetProject)
        {
            this.targetProject = targetProject;
        }

        public override void BeforeBuild()
        {
            // The parent of the output assembly path is the output folder. Create makes it when it
            // is absent, so the loops below always have a directory to list. Every subfolder and
            // file in it is then deleted, so the rebuild starts from an empty folder.
            DirectoryInfo dir = new DirectoryInfo(ProjectToBuild.OutputAssemblyFullPath).Parent;
            dir.Create();
            foreach (DirectoryInfo sdr in dir.GetDirectories())
            {
                sdr.Delete(true);
            }

            foreach (FileInfo fi in dir.GetFiles())
            {
                fi.Delete();
            }

            base.BeforeBuild();
            ProjectService.RaiseEventStartBuild();
        }

        public override void StartBuild()
        {
            BuildEngine.BuildInGui(ProjectToBuild, new BuildOptions(BuildTarget.Rebuild, CallbackMethod));
        }

        /// <summary>
        /// Enabled whenever a solution is open, whatever the build state.
        /// </summary>
        public override bool IsEnabled
        {
            get
            {
                return (ProjectService.OpenSolution != null);
            }
        }
        public override void AfterBuild()
        {
            ProjectService.RaiseEventEndBuild(new BuildEventArgs(LastBuildResults));
            base.AfterBuild();


            // codes is filled by package.Run. If codes is still empty after a failure, or after a
            // failed build where Run is never called, the Error1 resource text is shown instead.
            bool bSucc = false;
            string codes = "";
            if (LastBuildResults.Result == BuildResultCode.Success)
            {
                ECommon.Package package = new ECommon.Package(this.ProjectToBuild.OutputAssemblyFullPath);

                bSucc = package.Run(out codes);
            }          
            if (!bSucc)
            {
                TaskService.BuildMessageViewCategory.AppendLine(codes== "" ? ResourceService.GetString("Z.ElbeVio.Package.Error1"):codes);
                return;
            }
            TaskService.BuildMessageViewCategory.AppendLine(ResourceService.GetString("Z.ElbeVio.Package.Beprocess"));
            DirectoryInfo dir = new DirectoryInfo(ProjectToBuild.OutputAssemblyFullPath).Parent;
            // Delete errors are swallowed, so a locked file or folder does not stop the remaining
            // steps.
            foreach (DirectoryInfo sdr in dir.GetDirectories())
            {
                try
                {
                    sdr.Delete(true);
                }
                catch
                {        
                }
            }
            foreach (FileInfo fi in dir.GetFiles())
            {
                if (fi.Extension.ToUpper() != ".RALVEDEX")
                {
                    try
                    {
                        fi.Delete();
                    }
                    catch
                    {
                    }
                }
                else
                {
                    // dir is pointed at the .ralvedex file's full path so the check below tests
                    // that file. With several such files the last one enumerated wins. With none,
                    // dir stays the folder, File.Exists returns false and Error2 is reported.
                    dir = new DirectoryInfo(fi.FullName);
                }
            }
            if (!File.Exists(dir.FullName) || (new FileInfo(dir.FullName)).Length == 0)
            {
                TaskService.BuildMessageViewCategory.AppendLine(ResourceService.GetString("Z.ElbeVio.Package.Error2"));
                return;
            }
            // At this point dir names an existing, non-empty file whose extension matched
            // .RALVEDEX in any case, so fileName is that file's path. The check below is
            // case-sensitive, so the location messages appear only for a lower-case "ralvedex"
            // ending.
            string fileName = dir.FullName.EndsWith("ralvedex", StringComparison.OrdinalIgnoreCase) ? dir.FullName : dir.FullName + "\\";
            if (dir.FullName.EndsWith("ralvedex"))
            {
                TaskService.BuildMessageViewCategory.AppendLine(ResourceService.GetString("Z.ElbeVio.Package.GenPostion") + dir.FullName);
                TaskService.BuildMessageViewCategory.AppendLine(ResourceService.GetString("Z.ElbeVio.Package.GenOk1") + dir.FullName + ResourceService.GetString("Z.ElbeVio.Package.GenOk2"));
            }

            // Explorer's /select argument opens the containing folder with the package file
            // highlighted.
            Process p = new Process();
            p.StartInfo.FileName = "explorer";
            p.StartInfo.Arguments = "/select," + fileName;
            p.Start();
            TaskService.BuildMessageViewCategory.AppendLine(ResourceService.GetString("Z.ElbeVio.Package.Finish"));
            

        }

        private static string GetCurrentDir()
        {
            return new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName;

        }
    }
}
