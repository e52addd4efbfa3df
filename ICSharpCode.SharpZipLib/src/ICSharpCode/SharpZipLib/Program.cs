using System;
using System.Windows.Forms;
using ICSharpCode.SharpZipLib.Zip;

namespace ICSharpCode.SharpZipLib
{
    public class Program
    {
        static void Main(string[] args)
        {
            try
            {
                //Check provided arguments
                string zipFileName = null;
                string targetDirectory = null;

                // Exactly two arguments are required: archive path first, target folder second.
                if (args.Length != 2)
                {
                    throw new Exception("Invalid number of arguments.");
                }
                else
                {
                    zipFileName = args[0];
                    targetDirectory = args[1];
                }

                FastZip fastZip = new FastZip();
                // Empty file filter means no entries are excluded, so the whole archive is
                // extracted into targetDirectory.
                fastZip.ExtractZip(zipFileName, targetDirectory, "");
            }
            catch (Exception ex)
            {
                // Every failure, including wrong argument count, ends here; the process exits
                // normally after the dialog is closed.
                MessageBox.Show(string.Format("An error occured when running ICSharpCode.SharpZipLib - {0}", ex.Message), "ICSharpCode.SharpZipLib Error", System.Windows.Forms.MessageBoxButtons.OK);
            }
        }
    }
}
