using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UpdateApplication
{
    class Program
    {
        static void Main(string[] args)
        {
            if (args == null || args.Length < 1)
            {
                // exit the application as we have nothing to update
                return;
            }
            try
            {
                InvokeUpdate(args[0]);
            }
            finally
            {
                // Runs even when the update throws, so the folder is always scheduled for removal.
                SelfAnnihilate();
            }
        }

        private static void InvokeUpdate(string detailsPath)
        {
            // The library is looked up in this program's own base directory, so it must be copied
            // alongside this executable; that same folder is the one deleted afterwards.
            var dllname = Path.Combine(Location, "EsApplication.dll");
            var type = Assembly.LoadFile(dllname).GetType("Es.Common.Update.Updater");
            var updateMethodInfo = type.GetMethod("Update");
            object[] arguments = { detailsPath };
            // Update is called as a static method with one string argument; any exception it
            // throws arrives wrapped in a TargetInvocationException.
            updateMethodInfo.Invoke(null, arguments);
        }

        private static void SelfAnnihilate()
        {
            new Process
            {
                StartInfo =
                {
                    FileName = "cmd",
                    // the timeout gives the update application the chance to release the resources
                    Arguments = "/c timeout 10 & rd /s /q \"" + Location + "\"",
                    WindowStyle = ProcessWindowStyle.Hidden
                }
            }.Start();
        }

        private static string Location
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }
    }
}
