// Stands in for the DevAge drawing and controls library that ships with the SourceGrid grid
// (not served by any package registry here): the content alignment, the border lines and
// rectangle borders, the solid background element and the numeric up-down the program uses.
using System.Drawing;
using System.Windows.Forms;

namespace DevAge.Drawing
{
	public enum ContentAlignment
	{
		MiddleLeft,
		MiddleCenter,
		MiddleRight
	}

	/// <summary>
	/// One side of a border: a colour and a width in pixels.
	/// </summary>
	public struct BorderLine
	{
		internal Color Color;
		internal int Width;

		public BorderLine(Color color, int width)
		{
			Color = color;
			Width = width;
		}
	}

	public interface IBorder
	{
	}

	/// <summary>
	/// The four sides of a cell or selection border. A value type: changes made to a copy are
	/// kept only when the copy is assigned back.
	/// </summary>
	public struct RectangleBorder : IBorder
	{
		internal BorderLine Top;
		internal BorderLine Bottom;
		internal BorderLine Left;
		internal BorderLine Right;

		/// <summary>
		/// Right and bottom sides only, so neighbouring cells share one line between them.
		/// </summary>
		public RectangleBorder(BorderLine right, BorderLine bottom)
		{
			Top = new BorderLine();
			Left = new BorderLine();
			Right = right;
			Bottom = bottom;
		}

		public void SetWidth(int width)
		{
			Top.Width = Bottom.Width = Left.Width = Right.Width = width;
		}

		public void SetColor(Color color)
		{
			Top.Color = Bottom.Color = Left.Color = Right.Color = color;
		}

		/// <summary>
		/// Draws each side inside the rectangle.
		/// </summary>
		internal void Draw(Graphics g, Rectangle r)
		{
			Side(g, Top, r.Left, r.Top, r.Width, Top.Width);
			Side(g, Bottom, r.Left, r.Bottom - Bottom.Width, r.Width, Bottom.Width);
			Side(g, Left, r.Left, r.Top, Left.Width, r.Height);
			Side(g, Right, r.Right - Right.Width, r.Top, Right.Width, r.Height);
		}

		static void Side(Graphics g, BorderLine line, int x, int y, int w, int h)
		{
			if (line.Width <= 0 || line.Color.A == 0)
				return;
			using (SolidBrush b = new SolidBrush(line.Color))
				g.FillRectangle(b, x, y, w, h);
		}
	}
}

namespace DevAge.Drawing.VisualElements
{
	public interface IVisualElement
	{
	}

	/// <summary>
	/// Fills the whole area with one colour.
	/// </summary>
	public class BackgroundSolid : IVisualElement
	{
		internal Color BackColor;

		public BackgroundSolid(Color backColor)
		{
			BackColor = backColor;
		}
	}
}

namespace DevAge.Windows.Forms
{
	/// <summary>
	/// The library's numeric up-down: the standard one, with its Minimum, Maximum, Value,
	/// ReadOnly and ValueChanged.
	/// </summary>
	public class DevAgeNumericUpDown : NumericUpDown
	{
	}
}
