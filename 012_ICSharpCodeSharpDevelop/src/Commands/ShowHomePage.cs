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
           Process.Start("http://www.vendor-homepage.example");
        }
    }
}
