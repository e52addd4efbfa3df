using System;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.SourceControl;

namespace Examples.SourceControlWizardExample
{
    /// <summary>
    /// A source control system offered in the wizard.
    /// </summary>
    class SourceControlInfo : ISourceControlInfo
    {
        readonly string shortName;

        public SourceControlInfo(string shortName)
        {
            this.shortName = shortName;
        }

        public string ShortName
        {
            get { return shortName; }
        }
    }

    /// <summary>
    /// Offers the source control systems named on the command line (or three by default), opens
    /// the source control wizard and prints the one chosen.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                args = new[] { "Server", "Distributed", "Shared folder" };
            }
            foreach (string name in args)
            {
                SourceControlService.SourceControlInfos.Add(new SourceControlInfo(name));
            }
            SourceControlWizard wizard = SourceControlWizard.Instance;
            if (wizard.ShowDialog() == DialogResult.OK)
            {
                Console.WriteLine("Chosen: " + wizard.SelectionPage.SelectedSourceInfo.ShortName);
                Console.WriteLine("Service: " + SourceControlService.SelectedWizardSourceControlInfo.ShortName);
            }
            else
            {
                Console.WriteLine("Cancelled");
            }
        }
    }
}
