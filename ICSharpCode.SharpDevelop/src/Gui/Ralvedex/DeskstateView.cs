namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// Description of DeskstateView.
    /// </summary>
	public class DeskstateView : AbstractViewContentWithoutFile
    {
        /// <summary>
        /// The same control instance is returned by Control for the whole life of the view, so its
        /// state persists while the view is open.
        /// </summary>
        private DeskState deskState = new DeskState();

        public override System.Windows.Forms.Control Control
        {
            get
            {
                return deskState;
            }
        }

        public DeskstateView()
        {
            // The title is a fixed literal here, not a resource lookup.
            this.TitleName = "餐台管理";
            deskState.Location = new System.Drawing.Point(0, 0);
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
            deskState.Dispose();
        }
    }
}
