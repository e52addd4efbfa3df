/*
 * Sets the template name and target folder name and then runs the base add-new-items command. The
 * command is enabled only while the project browser has a root node.
 */
using ICSharpCode.Core;
namespace ICSharpCode.SharpDevelop.Project.Commands
{
    public class AddNewItemsAdvertToProject : AddNewItemsToProject
    {

        public override void Run()
        {
            fileTempName = "FormAdvert";
            foldName = "屏保";
            base.Run();
        }


        public override bool IsEnabled
        {
            get
            {
                return (ProjectBrowserPad.Instance.ProjectBrowserControl.RootNode != null);
            }
            // The assigned value is ignored; the root-node check decides the state.
            set
            {
                base.IsEnabled = (ProjectBrowserPad.Instance.ProjectBrowserControl.RootNode != null);
            }
        }
    }
}
