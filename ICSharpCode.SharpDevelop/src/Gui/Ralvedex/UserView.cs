using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// Workbench view with no file that hosts a single UserSetting control for its whole life.
    /// </summary>
    public class UserView : AbstractViewContentWithoutFile
    {
        public override Control Control
        {
            get { return userSetting; }
        }

        private UserSetting userSetting = new UserSetting();

        public UserView()
        {
            TitleName = "用户设置";
            userSetting.Location = new Point(0,0);
        }
        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Nothing backs this view, so Load and Save do nothing.
        /// </summary>
        public override void Load()
        {
        }
        public override void Save()
        {
        }
        public override void RedrawContent()
        {

        }
        /// <summary>
        /// Disposes the hosted settings control together with the view.
        /// </summary>
        public override void Dispose()
        {
            userSetting.Dispose();
        }
    }
}
