using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using TabStripControlLibrary;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class RecordView: AbstractViewContentWithoutFile
	{
		public override System.Windows.Forms.Control Control {
			get {
				return menuRecord ;
			}
		}
		/// <summary>
		/// Created with the view, so Control always returns this same instance.
		/// </summary>
		MenuRecord menuRecord=new MenuRecord();
		public RecordView()
		{
			TitleName="点单记录";
			menuRecord.Location=new Point(0,0);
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
			menuRecord.Dispose();
		}
	}
}
