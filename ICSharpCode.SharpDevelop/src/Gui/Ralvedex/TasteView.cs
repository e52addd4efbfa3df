using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// Description of TasteView.
    /// </summary>
	public class TasteView : AbstractViewContentWithoutFile
    {
        /// <summary>
        /// One MenuTaste instance serves as the view's control until the view is disposed.
        /// </summary>
        private MenuTaste menuTaste = new MenuTaste();

        public override System.Windows.Forms.Control Control
        {
            get
            {
                return menuTaste;
            }
        }

        public TasteView()
        {
            // The title is loaded through ResourceService, so it follows the current resource
            // language.
            this.TitleName = ResourceService.GetString("Z.ElbeVio.Window.TitleTasteOption");
            menuTaste.Location = new System.Drawing.Point(0, 0);
        }

        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }

        public override void RedrawContent()
        {
        }

        public override void Dispose()
        {
            // The hosted control is disposed together with the view.
            menuTaste.Dispose();
        }
    }
}
