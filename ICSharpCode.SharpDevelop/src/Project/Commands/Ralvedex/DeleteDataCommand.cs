using ICSharpCode.SharpDevelop;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Project;
using ICSharpCode.SharpDevelop.Project.Dialogs;

namespace ICSharpCode.SharpDevelop.Project.Commands.Ralvedex
{
	public class DeleteDataCommand : AbstractMenuCommand
	{
		public override void Run()
		{
			FrmClearData frm = new FrmClearData();
			// The dialog is modal and blocks until closed; its result is ignored.
			frm.ShowDialog();
		}
	}
}
