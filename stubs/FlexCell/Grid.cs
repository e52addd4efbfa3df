// Stands in for the grid control of the FlexCell WinForms grid library (not served by any
// package registry here). The program only sets its default font, which the grid then uses for
// the text it paints.
using System.Drawing;
using System.Windows.Forms;

namespace FlexCell
{
	public class Grid : UserControl
	{
		/// <summary>
		/// Font of the grid's cell text; setting it repaints the grid in the new font.
		/// </summary>
		public new Font DefaultFont
		{
			get { return Font; }
			set
			{
				Font = value;
				Invalidate();
			}
		}
	}
}
