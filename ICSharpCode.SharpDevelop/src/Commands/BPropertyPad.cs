using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.Core.WinForms;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Commands
{
	public class BPropertyPad : AbstractMenuCommand
	{
		public override void Run()
		{
			foreach (PadDescriptor pad in WorkbenchSingleton.Workbench.PadContentCollection) {
				// Same lookup as the tools pad; no match means nothing is brought forward.
				if (pad.Class == "ICSharpCode.SharpDevelop.Gui.PropertyPad") {
					pad.BringPadToFront();
					break;
				}
			}
		}
	}
}
