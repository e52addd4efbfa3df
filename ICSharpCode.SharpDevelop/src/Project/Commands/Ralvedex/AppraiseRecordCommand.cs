/*
 * Menu command that opens the Appraise folder beside the entry assembly in Explorer; Run only
 * forwards to the public static ShowRecord.
 */
using System.Reflection;
using System.IO;
using System.Diagnostics;

using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
    public class AppraiseRecordCommand : AbstractMenuCommand
    {
        public override void Run()
        {
            ShowRecord();
        }
        public static void ShowRecord()
        {
            // Opens the Appraise folder beside the entry assembly in the file explorer.
            string startPath = new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName+"\\Appraise\\";
            // The folder is neither checked nor created first, so a missing Appraise folder is
            // handed to explorer unchanged.
            Process.Start("explorer", new DirectoryInfo(startPath).FullName);
        }
       
    }
}
