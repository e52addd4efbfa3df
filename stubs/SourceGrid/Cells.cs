// Stands in for the cells, cell views and cell controllers of the SourceGrid WinForms grid
// library (not served by any package registry here): text cells that can span rows, column
// headers that sort their column, check boxes, and the views that paint them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using DevAge.Drawing.VisualElements;

namespace SourceGrid.Cells
{
	public interface ICellVirtual
	{
		Views.Cell View { get; set; }

		T FindController<T>() where T : class;
	}

	public interface ICell : ICellVirtual
	{
		string DisplayText { get; }
	}

	/// <summary>
	/// A text cell. It sits at one position of a grid and can span the rows below it.
	/// </summary>
	public class Cell : Virtual.CellVirtual, ICell
	{
		object mValue;
		int mRowSpan = 1;
		internal GridVirtual Grid;
		internal RowInfo OriginRow;
		internal ColumnInfo OriginColumn;

		public Cell(object value)
		{
			mValue = value;
		}

		public object Tag { get; set; }

		internal object Value
		{
			get { return mValue; }
		}

		public virtual string DisplayText
		{
			get { return mValue == null ? "" : mValue.ToString(); }
		}

		/// <summary>
		/// Number of rows the cell covers, itself included. Covering a position that holds another
		/// cell throws <see cref="OverlappingCellException"/>.
		/// </summary>
		public int RowSpan
		{
			get { return mRowSpan; }
			set
			{
				if (value < 1)
					throw new ArgumentOutOfRangeException("value");
				if (Grid != null)
					Grid.SetSpan(this, value);
				mRowSpan = value;
			}
		}

		public override string ToString()
		{
			return DisplayText;
		}
	}

	/// <summary>
	/// A header cell. Clicking it sorts the grid's data rows by its column, ascending first,
	/// then descending, when the grid allows sorting and <see cref="AutomaticSortEnabled"/> is set.
	/// </summary>
	public class ColumnHeader : Cell
	{
		internal bool? SortAscending;

		public ColumnHeader(string caption) : base(caption)
		{
			View = Views.ColumnHeader.Default;
			AutomaticSortEnabled = true;
		}

		public bool AutomaticSortEnabled { get; set; }

		/// <summary>
		/// Compares the values of two cells of the column; when null the values are compared as
		/// they are, or as text.
		/// </summary>
		public IComparer SortComparer { get; set; }
	}

	/// <summary>
	/// A check box with a caption. A click in the cell flips it and raises the
	/// <see cref="Controllers.CheckBox.CheckedChanged"/> event of its controller.
	/// </summary>
	public class CheckBox : Cell
	{
		public CheckBox(string caption, bool checkValue) : base(caption)
		{
			Checked = checkValue;
			View = Views.CheckBox.Default;
			AddController(new Controllers.CheckBox());
		}

		public bool? Checked { get; set; }

		internal void Toggle()
		{
			Checked = !(Checked ?? false);
			FindController<Controllers.CheckBox>().OnCheckedChanged(this);
		}
	}
}

namespace SourceGrid.Cells.Virtual
{
	/// <summary>
	/// What every cell has: the view that paints it and the controllers that handle its events.
	/// </summary>
	public class CellVirtual : ICellVirtual
	{
		readonly List<object> mControllers = new List<object>();

		protected CellVirtual()
		{
			View = Views.Cell.Default;
		}

		public Views.Cell View { get; set; }

		internal void AddController(object controller)
		{
			mControllers.Add(controller);
		}

		public T FindController<T>() where T : class
		{
			foreach (object c in mControllers)
				if (c is T)
					return (T)c;
			return null;
		}
	}
}

namespace SourceGrid.Cells.Controllers
{
	/// <summary>
	/// Handles a check box cell; raises CheckedChanged after the user flips it.
	/// </summary>
	public class CheckBox
	{
		public event EventHandler CheckedChanged;

		internal void OnCheckedChanged(object sender)
		{
			if (CheckedChanged != null)
				CheckedChanged(sender, EventArgs.Empty);
		}
	}
}

namespace SourceGrid.Cells.Views
{
	/// <summary>
	/// Paints a cell: background, text placed by <see cref="TextAlignment"/>, and border. One view
	/// can serve many cells; <see cref="PrepareView"/> runs before each cell is painted.
	/// </summary>
	public class Cell
	{
		internal static readonly Cell Default = new Cell();

		public Cell()
		{
			BackColor = Color.White;
			ForeColor = Color.Black;
			TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			BorderLine line = new BorderLine(Color.LightGray, 1);
			Border = new RectangleBorder(line, line);
		}

		public Color BackColor { get; set; }
		public Color ForeColor { get; set; }
		public Font Font { get; set; }
		public DevAge.Drawing.ContentAlignment TextAlignment { get; set; }
		public IBorder Border { get; set; }
		public IVisualElement Background { get; set; }

		/// <summary>
		/// Sets the background from <see cref="BackColor"/>; views override it to vary the look per
		/// cell.
		/// </summary>
		protected virtual void PrepareView(CellContext context)
		{
			BackgroundSolid solid = Background as BackgroundSolid;
			if (solid == null || solid.BackColor != BackColor)
				Background = new BackgroundSolid(BackColor);
		}

		internal void Draw(CellContext context, Graphics g, Rectangle r)
		{
			PrepareView(context);
			BackgroundSolid solid = Background as BackgroundSolid;
			using (SolidBrush b = new SolidBrush(solid != null ? solid.BackColor : BackColor))
				g.FillRectangle(b, r);
			Font font = Font ?? context.Grid.Font;
			DrawContent(context, g, Rectangle.Inflate(r, -2, -1), font);
			if (Border is RectangleBorder)
				((RectangleBorder)Border).Draw(g, r);
		}

		internal virtual void DrawContent(CellContext context, Graphics g, Rectangle r, Font font)
		{
			DrawText(g, ((Cells.ICell)context.Cell).DisplayText, r, font);
		}

		internal void DrawText(Graphics g, string text, Rectangle r, Font font)
		{
			using (StringFormat f = new StringFormat())
			using (SolidBrush b = new SolidBrush(ForeColor))
			{
				f.LineAlignment = StringAlignment.Center;
				f.Alignment = TextAlignment == DevAge.Drawing.ContentAlignment.MiddleLeft ? StringAlignment.Near
					: TextAlignment == DevAge.Drawing.ContentAlignment.MiddleRight ? StringAlignment.Far : StringAlignment.Center;
				f.Trimming = StringTrimming.EllipsisCharacter;
				g.DrawString(text, font, b, r, f);
			}
		}
	}

	/// <summary>
	/// Paints a column header in the control colour, with a triangle when its column is sorted.
	/// All headers share <see cref="Default"/>.
	/// </summary>
	internal class ColumnHeader : Cell
	{
		internal static new readonly ColumnHeader Default = new ColumnHeader();

		public ColumnHeader()
		{
			BackColor = SystemColors.Control;
			TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			BorderLine line = new BorderLine(Color.Gray, 1);
			Border = new RectangleBorder(line, line);
		}

		internal override void DrawContent(CellContext context, Graphics g, Rectangle r, Font font)
		{
			Cells.ColumnHeader header = context.Cell as Cells.ColumnHeader;
			if (header != null && header.SortAscending.HasValue)
			{
				int x = r.Right - 10, y = r.Top + r.Height / 2;
				Point[] p = header.SortAscending.Value
					? new[] { new Point(x - 4, y + 2), new Point(x + 4, y + 2), new Point(x, y - 3) }
					: new[] { new Point(x - 4, y - 2), new Point(x + 4, y - 2), new Point(x, y + 3) };
				using (SolidBrush b = new SolidBrush(ForeColor))
					g.FillPolygon(b, p);
				r.Width -= 16;
			}
			base.DrawContent(context, g, r, font);
		}
	}

	/// <summary>
	/// Paints a check box cell: the box, ticked or not, then its caption.
	/// </summary>
	public class CheckBox : Cell
	{
		internal static new readonly CheckBox Default = new CheckBox();

		public CheckBox()
		{
			TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
		}

		internal override void DrawContent(CellContext context, Graphics g, Rectangle r, Font font)
		{
			Cells.CheckBox check = context.Cell as Cells.CheckBox;
			if (check == null)
			{
				base.DrawContent(context, g, r, font);
				return;
			}
			string caption = check.DisplayText;
			int x = caption.Length == 0 ? r.Left + (r.Width - 13) / 2 : r.Left + 2;
			ControlPaint.DrawCheckBox(g, x, r.Top + (r.Height - 13) / 2, 13, 13,
				(check.Checked ?? false) ? ButtonState.Checked | ButtonState.Flat : ButtonState.Flat);
			if (caption.Length > 0)
				DrawText(g, caption, Rectangle.FromLTRB(x + 17, r.Top, r.Right, r.Bottom), font);
		}
	}
}
