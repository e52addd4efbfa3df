using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui;

namespace Tests
{
    /// <summary>
    /// Helpers the screen and program tests share.
    /// </summary>
    static class TestHelpers
    {
        /// <summary>
        /// Replaces the configured database with one created afresh from the program's schema and seed.
        /// </summary>
        public static void FreshDatabase()
        {
            File.Delete(DataBaseService.DatabaseFile);
            DataBaseService.CreateIfMissing();
        }

        /// <summary>
        /// The value of a non-public instance field of the owner.
        /// </summary>
        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        /// <summary>
        /// Shows the control in a form of its size.
        /// </summary>
        public static Form Host(Control control)
        {
            Form form = new Form();
            form.ClientSize = control.Size;
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>
        /// Lets the window messages through until done says so or the time has passed.
        /// </summary>
        public static void PumpUntil(Func<bool> done, TimeSpan limit)
        {
            DateTime end = DateTime.Now + limit;
            while (!done() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Shows a new workbench as the program's workbench and the owner of its messages.
        /// </summary>
        public static WpfWorkbench OpenWorkbench()
        {
            WpfWorkbench workbench = new WpfWorkbench();
            WorkbenchSingleton.Workbench = workbench;
            MessageService.Service.MainForm = workbench;
            workbench.Show();
            return workbench;
        }
    }
}
