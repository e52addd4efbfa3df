using System.Diagnostics;
using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Commands
{
    public class ShowHomePage : AbstractMenuCommand
    {
        public override void Run()
        {
           // The box is modal, so the page opens only after it closes.
           MessageBox.Show("OK");
           Process.Start("http://www.vendor-homepage.example");
        }
    }
}
