// Stands in for the selection part of the SourceGrid WinForms grid library (not served by any
// package registry here): which cells are selected after a click in cell, row or column mode,
// the selected region read back as row and column indexes, and the tint and border painted over
// the selection.
using System;
using System.Collections.Generic;
using System.Drawing;
using DevAge.Drawing;
using SourceGrid.Cells;

namespace SourceGrid.Selection
{
	/// <summary>
	/// The selected cells of a grid. A click selects the clicked cell (with the rows it spans),
	/// its whole row, or its whole column from row 0, after the grid's SelectionMode. Cells are
	/// held by row and column, so the selection follows rows that move and drops rows that go.
	/// </summary>
	public class SelectionBase
	{
		readonly GridVirtual mGrid;
		readonly List<KeyValuePair<RowInfo, ColumnInfo>> mCells = new List<KeyValuePair<RowInfo, ColumnInfo>>();

		internal SelectionBase(GridVirtual grid)
		{
			mGrid = grid;
			BorderLine line = new BorderLine(SystemColors.Highlight, 2);
			RectangleBorder border = new RectangleBorder(line, line);
			border.Top = border.Left = line;
			Border = border;
			BackColor = Color.FromArgb(60, SystemColors.Highlight);
		}

		public RectangleBorder Border { get; set; }

		public Color BackColor { get; set; }

		public bool EnableMultiSelection { get; set; }

		public RangeRegion GetSelectionRegion()
		{
			List<int> rows = new List<int>(), cols = new List<int>();
			int count = 0;
			foreach (KeyValuePair<RowInfo, ColumnInfo> p in mCells) {
				if (p.Key.Index < 0 || p.Value.Index < 0)
					continue;
				count++;
				if (!rows.Contains(p.Key.Index))
					rows.Add(p.Key.Index);
				if (!cols.Contains(p.Value.Index))
					cols.Add(p.Value.Index);
			}
			rows.Sort();
			cols.Sort();
			return new RangeRegion(rows.ToArray(), cols.ToArray(), count);
		}

		/// <summary>
		/// Selects or unselects every column of a row; selecting replaces the selection unless
		/// multi-selection is on.
		/// </summary>
		public void SelectRow(int row, bool select)
		{
			RowInfo r = mGrid.Rows[row];
			if (select) {
				if (!EnableMultiSelection)
					mCells.Clear();
				foreach (ColumnInfo c in mGrid.Columns.List)
					Add(r, c);
			} else {
				mCells.RemoveAll(p => p.Key == r);
			}
			Invalidate();
		}

		public void Invalidate()
		{
			mGrid.Invalidate();
		}

		void Add(RowInfo r, ColumnInfo c)
		{
			KeyValuePair<RowInfo, ColumnInfo> p = new KeyValuePair<RowInfo, ColumnInfo>(r, c);
			if (!mCells.Contains(p))
				mCells.Add(p);
		}

		internal void SelectClicked(Position p, Cell cell)
		{
			if (!EnableMultiSelection || (System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control) == 0)
				mCells.Clear();
			int first = cell != null ? cell.OriginRow.Index : p.Row;
			int last = cell != null ? Math.Min(mGrid.Rows.Count - 1, first + cell.RowSpan - 1) : p.Row;
			if (mGrid.SelectionMode == GridSelectionMode.Column) {
				first = 0;
				last = mGrid.Rows.Count - 1;
			}
			for (int r = first; r <= last; r++) {
				if (mGrid.SelectionMode == GridSelectionMode.Row) {
					foreach (ColumnInfo c in mGrid.Columns.List)
						Add(mGrid.Rows[r], c);
				} else {
					Add(mGrid.Rows[r], mGrid.Columns[p.Column]);
				}
			}
			Invalidate();
		}

		/// <summary>
		/// Tints every selected cell with BackColor and draws Border around the selection.
		/// </summary>
		internal void Paint(Graphics g)
		{
			Rectangle bounds = Rectangle.Empty;
			using (SolidBrush b = new SolidBrush(BackColor)) {
				foreach (KeyValuePair<RowInfo, ColumnInfo> p in mCells) {
					if (p.Key.Index < 0 || p.Value.Index < 0 || !p.Value.Visible)
						continue;
					Rectangle r = mGrid.CellRectangle(p.Key.Index, p.Value.Index, 1);
					if (BackColor.A > 0)
						g.FillRectangle(b, r);
					bounds = bounds.IsEmpty ? r : Rectangle.Union(bounds, r);
				}
			}
			if (!bounds.IsEmpty)
				Border.Draw(g, bounds);
		}
	}

	/// <summary>
	/// A snapshot of the selected area: its rows and columns in ascending order, and the number of
	/// cells.
	/// </summary>
	public class RangeRegion
	{
		readonly int[] mRows;
		readonly int[] mColumns;
		readonly int mCount;

		internal RangeRegion(int[] rows, int[] columns, int count)
		{
			mRows = rows;
			mColumns = columns;
			mCount = count;
		}

		public int Count
		{
			get { return mCount; }
		}

		public int[] GetRowsIndex()
		{
			return mRows;
		}

		public int[] GetColumnsIndex()
		{
			return mColumns;
		}
	}
}
