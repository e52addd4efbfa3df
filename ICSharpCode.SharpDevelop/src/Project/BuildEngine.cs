/*
 * Runs an external build tool for a project on a background thread and streams its output into the
 * build message category. BuildInGui captures the caller's synchronization context and builds the
 * command line from the configured tool, the project file and the target. It then hands the
 * process to a worker thread. Each output line, any start failure, the final banner and the
 * caller's callback are posted back through that context, in that order. BuildOptions carries the
 * target and callback in, and BuildResults carries the outcome out.
 */
using System;
using System.Configuration;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project
{
    public enum BuildTarget
    {
        Build,
        Rebuild
    }

    public enum BuildResultCode
    {
        Success,
        Error
    }

    /// <summary>
    /// Result starts as Success, the enum's zero value, until the worker thread sets it.
    /// </summary>
    public class BuildResults
    {
        public BuildResultCode Result { get; set; }
    }

    public delegate void BuildCallback(BuildResults results);

    public class BuildOptions
    {
        public BuildOptions(BuildTarget target, BuildCallback callback)
        {
            Target = target;
            Callback = callback;
        }

        public BuildTarget Target { get; private set; }

        /// <summary>
        /// Called with the results when the build has ended.
        /// </summary>
        public BuildCallback Callback { get; private set; }
    }

    public class BuildEventArgs : EventArgs
    {
        public BuildEventArgs(BuildResults results)
        {
            Results = results;
        }

        public BuildResults Results { get; private set; }
    }

    /// <summary>
    /// Builds a project with the build tool of the setting "BuildTool" (the program and its first
    /// arguments, e.g. "dotnet build"), given the project file and -t:Build or -t:Rebuild.
    /// </summary>
    public static class BuildEngine
    {
        /// <summary>
        /// Starts the build in the background and shows its output in the build message pad; the
        /// callback is called on the thread that started the build (the window's, in the program)
        /// once the build tool has exited.
        /// </summary>
        public static void BuildInGui(IProject project, BuildOptions options)
        {
            // The context of the starting thread is captured here, because the worker thread has
            // none; when the caller has no context either, post runs each action directly on the
            // build thread.
            SynchronizationContext context = SynchronizationContext.Current;
            Action<Action> post = action =>
            {
                if (context != null)
                {
                    context.Post(delegate { action(); }, null);
                }
                else
                {
                    action();
                }
            };
            MessageViewCategory category = TaskService.BuildMessageViewCategory;
            BringMessagePadToFront();
            // The setting is split at its first space, e.g. "dotnet build" gives FileName "dotnet"
            // and Arguments "build \"<project file>\" -t:Rebuild"; a setting with no space becomes
            // the program alone. The target is written by its enum name, Build or Rebuild.
            string tool = ConfigurationManager.AppSettings["BuildTool"] ?? "dotnet build";
            int space = tool.IndexOf(' ');
            ProcessStartInfo info = new ProcessStartInfo(space < 0 ? tool : tool.Substring(0, space));
            info.Arguments = (space < 0 ? "" : tool.Substring(space + 1) + " ") + "\"" + project.FileName + "\" -t:" + options.Target;
            // Redirecting the output streams requires UseShellExecute to be false.
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;
            info.CreateNoWindow = true;
            info.WorkingDirectory = project.Directory;
            category.AppendLine(info.FileName + " " + info.Arguments);
            Thread thread = new Thread(delegate ()
            {
                BuildResults results = new BuildResults();
                try
                {
                    using (Process process = new Process())
                    {
                        process.StartInfo = info;
                        // A null Data marks the end of a stream, so it is skipped rather than
                        // written as a blank line.
                        process.OutputDataReceived += (sender, e) => { if (e.Data != null) post(() => category.AppendLine(e.Data)); };
                        process.ErrorDataReceived += (sender, e) => { if (e.Data != null) post(() => category.AppendLine(e.Data)); };
                        process.Start();
                        // The asynchronous reads must start after Start and keep both pipes
                        // drained, so the tool cannot stall on a full output buffer.
                        process.BeginOutputReadLine();
                        process.BeginErrorReadLine();
                        // The parameterless WaitForExit also waits for the redirected streams to
                        // finish, so every output line is posted before the banner below.
                        process.WaitForExit();
                        // Only exit code 0 counts as success; any other code is an error.
                        results.Result = process.ExitCode == 0 ? BuildResultCode.Success : BuildResultCode.Error;
                    }
                }
                catch (Exception e)
                {
                    // Failures to start the tool, such as a missing program, land here and are
                    // reported as an ordinary error.
                    post(() => category.AppendLine(e.Message));
                    results.Result = BuildResultCode.Error;
                }
                // The banner and the callback are posted together, after everything else, so the
                // callback sees a complete message pad.
                post(delegate
                {
                    category.AppendLine(results.Result == BuildResultCode.Success ? "========== 生成成功 ==========" : "========== 生成失败 ==========");
                    options.Callback(results);
                });
            });
            // A background thread does not keep the program alive if it closes during a build.
            thread.IsBackground = true;
            thread.Start();
        }

        static void BringMessagePadToFront()
        {
            if (WorkbenchSingleton.Workbench != null)
            {
                // The message pad is found by its class name; nothing happens when there is no
                // workbench or no such pad.
                PadDescriptor pad = WorkbenchSingleton.Workbench.PadContentCollection.FirstOrDefault(p => p.Class == typeof(CompilerMessageView).FullName);
                if (pad != null)
                {
                    pad.BringPadToFront();
                }
            }
        }
    }
}
