using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
	public class RalvedexTabControl : System.Windows.Forms.TabControl
	{
		#region 构造函数

		public RalvedexTabControl()
		{
		}
 
		/// <summary>
		/// Answering TCM_ADJUSTRECT with 1 outside the designer lets pages fill the whole control,
		/// hiding tab headers at run time but not at design time.
		/// </summary>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Hide tabs by trapping the TCM_ADJUSTRECT message  
			if (m.Msg == 0x1328 && !this.DesignMode)
				m.Result = (IntPtr) 1;
			else
				base.WndProc (ref m);

		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			base.OnSelectedIndexChanged(e);
		}

		protected override void OnTabIndexChanged(EventArgs e)
		{
			base.OnTabIndexChanged(e);
		}

		#endregion
	}
}
