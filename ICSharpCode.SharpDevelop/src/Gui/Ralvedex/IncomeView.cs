using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using TabStripControlLibrary;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class IncomeView: AbstractViewContentWithoutFile
	{
		public override System.Windows.Forms.Control Control {
			get {
				return income ;
			}
		}
		/// <summary>
		/// Created with the view, so Control always returns this same instance.
		/// </summary>
		Income income=new Income();
		public IncomeView()
		{
			TitleName="收入统计";
			income.Location=new Point(0,0);
		}
		public override bool IsReadOnly {
			get {
				return false;
			}
		}
		/// <summary>
		/// No file backs this view, so there is nothing to load.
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
		/// Releases the hosted control, which this view creates and owns.
		/// </summary>
		public override void Dispose()
		{
			income.Dispose();
		}
	}
}
