using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.Core.WinForms;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Project.Commands;

namespace ICSharpCode.SharpDevelop.Commands
{
	public class BToolsPad : AbstractMenuCommand
	{
		public override void Run()
		{
			foreach (PadDescriptor pad in WorkbenchSingleton.Workbench.PadContentCollection) {
				// Matches by full class name; stops at the first match and does nothing if none
				// matches.
				if (pad.Class == "ICSharpCode.SharpDevelop.Gui.ToolsPad") {
					pad.BringPadToFront();
					break;
				}
			}
		}
	}
}
