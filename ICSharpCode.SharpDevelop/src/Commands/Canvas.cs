using System.IO;
using System.Windows.Forms;

using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Commands
{
	public class ShowApiDoc : AbstractMenuCommand
	{
		public override void Run()
		{
			string app = Path.GetDirectoryName(Application.ExecutablePath);
			// The help file sits two directory levels above the executable's folder, so moving the
			// executable changes which file opens.
			string path = app + @"\..\..\Doc\RanorexNet.chm";
			Help.ShowHelp(WorkbenchSingleton.MainForm, path, HelpNavigator.Topic);
		}
	}
	public class ShowUserGuide : AbstractMenuCommand
	{
		public override void Run()
		{
			string app = Path.GetDirectoryName(Application.ExecutablePath);
			string path = app + @"\..\..\Doc\RanorexUserGuide.chm";
			// The last argument names the page inside the help file to open; it must match a topic
			// path within it.
			Help.ShowHelp(WorkbenchSingleton.MainForm, path, HelpNavigator.Topic, "/gui-testing-guide/ranorex-studio/ranorex-studio.html");
		}
	}
}
