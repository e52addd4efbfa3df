using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.Core.WinForms;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Project;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Commands
{
	public class BProjectBrowserPad : AbstractMenuCommand
	{
		public override void Run()
		{
			// Reaches the pad through its static Instance rather than searching the workbench's
			// pad list.
			ProjectBrowserPad.Instance.BringToFront();
		}
	}
}
