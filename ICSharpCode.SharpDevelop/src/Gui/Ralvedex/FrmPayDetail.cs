using System;
using System.Drawing;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using LibDal;
using ECommon;
using System.Management;
using System.Text.RegularExpressions;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Controllers;
using SourceGrid.Selection;
using System.Net.Mail;
using Cell = SourceGrid.Cells.Views.Cell;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;
namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    public partial class FrmPayDetail : Form
    {
        #region 属性变量

        /// <summary>
        /// 账单号
        /// </summary>
        private string payId;

        /// <summary>
        /// Setting PayId does not refresh the grid. Rows are loaded only once, from the
        /// constructor.
        /// </summary>
        public string PayId
        {
            get { return payId; }
            set { payId = value; }
        }
        /// <summary>
        /// 第一次加载
        /// </summary>
        bool isFirst = true;

        #endregion
        public FrmPayDetail(string payId)
        {
            this.payId = payId;
            InitializeComponent();

            grid.BackColor = Color.FromArgb(255, 147, 139, 134);
            Cell gridHSRs = new Cell();
            gridHSRs.BackColor = Color.SteelBlue;
            gridHSRs.ForeColor = Color.White;
            gridHSRs.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            grid.SelectionMode = GridSelectionMode.Row;
            // The selection border is read, changed and written back so that the new width reaches
            // the selection.
            SelectionBase selection = grid.Selection as SelectionBase;
            DevAge.Drawing.RectangleBorder border = selection.Border;
            border.SetWidth(1);
            selection.Border = border;
            ((SelectionBase)grid.Selection).Border.SetWidth(1);
            ((SelectionBase)grid.Selection).BackColor = Color.FromArgb(0, 0, 0, 0);
            // Keeps the header row in place while the data rows scroll.
            grid.FixedRows = 1;
            grid.Selection.EnableMultiSelection = false;

            #region 设置表头
            grid.Redim(1, 10);
            grid.Rows[0].Height = 40;
            // Header sorting stays off for every column, because the grouping and merged order
            // cells depend on rows keeping their query order.
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("结帐");
            (grid[0, 0] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("时间");
            (grid[0, 1] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 2] = new SourceGrid.Cells.ColumnHeader("序号");
            (grid[0, 2] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 3] = new SourceGrid.Cells.ColumnHeader("名称");
            (grid[0, 3] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 4] = new SourceGrid.Cells.ColumnHeader("单价");
            (grid[0, 4] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 5] = new SourceGrid.Cells.ColumnHeader("数量");
            (grid[0, 5] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 6] = new SourceGrid.Cells.ColumnHeader("单位");
            (grid[0, 6] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 7] = new SourceGrid.Cells.ColumnHeader("金额");
            (grid[0, 7] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 8] = new SourceGrid.Cells.ColumnHeader("服务员");
            (grid[0, 8] as ColumnHeader).AutomaticSortEnabled = false;
            grid[0, 9] = new SourceGrid.Cells.ColumnHeader("设备");
            (grid[0, 9] as ColumnHeader).AutomaticSortEnabled = false;

            grid.Columns[0].Width = 60;
            grid.Columns[1].Width = 160;
            grid.Columns[2].Width = 60;
            grid.Columns[3].Width = 180;
            grid.Columns[4].Width = 60;
            grid.Columns[5].Width = 50;
            grid.Columns[6].Width = 60;
            grid.Columns[7].Width = 60;
            grid.Columns[8].Width = 100;
            grid.Columns[9].Width = 120;

            ((ColumnHeader)grid[0, 0]).View.BackColor = Color.SteelBlue;
            ((ColumnHeader)grid[0, 0]).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            // The checkbox column is hidden. Each checkbox is still created ticked.
            grid.Columns[0].Visible = false;



            #endregion

            LoadData();

        }
        /// <summary>
        /// Rebuilds all data rows of the bill. One order's lines (column 8) must be contiguous,
        /// since a new group starts whenever that value changes. A group's first row carries the
        /// checkbox, time, waiter and device, and those cells span down over the group.
        /// </summary>
        private void LoadData()
        {
            DataSet ds = LibDal.Menu.GetRecordByPayid(payId);
            // Drops old data rows but keeps header row 0, so the grid can be refilled.
            if (grid.Rows.Count > 1)
            {
                grid.Rows.RemoveRange(1, grid.Rows.Count - 1);
            }
            // With no data set or no rows, only the header remains and the total shows 0.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                grid.Rows.InsertRange(1, ds.Tables[0].Rows.Count);
                int i = 1;
                // One view instance is shared by many cells, so changing its properties restyles
                // all of them.
                var cell1 = new Cell();
                cell1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                var cell2 = new Cell();
                cell2.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                var cell3 = new Cell();
                cell3.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;

                SourceGrid.Cells.Cell tabletypeCell = null;
                SourceGrid.Cells.Cell tableCell = null;
                SourceGrid.Cells.Cell tableCell1 = null;
                SourceGrid.Cells.Cell tableCell2 = null;

                DevAge.Drawing.BorderLine blTop = new DevAge.Drawing.BorderLine(Color.DarkKhaki, 1);

                DevAge.Drawing.RectangleBorder borderTop = new DevAge.Drawing.RectangleBorder(blTop, blTop);

                // Both colours are white, so even and odd rows look alike.
                CheckBoxBackColorAlternate backCol = new CheckBoxBackColorAlternate(Color.White, Color.White);
                backCol.Border = borderTop;
                string lastTableType = "";
                int rownum = 1;
                int jrownum1 = 0;
                int xh = 1;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    // The row Tag holds the order key, which RefreshTotal matches against the
                    // checkbox Tag.
                    grid.Rows[i].Tag = row[8].ToString();
                    grid.Rows[i].Height = 30;
                    // Item name, plus column 6 in parentheses when it isn't empty, with regex
                    // matches and "C:" removed. Example: "A0001:x" gives "name(x)".
                    grid[i, 3] = new SourceGrid.Cells.Cell(row[5].ToString() + (row[6].ToString() == "" ? "" : ("(" + new Regex("[AB][0-9]{4}\\:").Replace(row[6].ToString(), "").Replace("C:", "") + ")")));
                    // decimal.Parse uses the current culture and throws on an empty or non-numeric
                    // price or quantity.
                    decimal dj = decimal.Parse(row[9].ToString());
                    // "0.#" keeps at most one decimal and rounds: 12.50 gives "12.5", 3.46 gives
                    // "3.5", 8.00 gives "8".
                    grid[i, 4] = new SourceGrid.Cells.Cell(dj.ToString("0.#"));
                    grid[i, 5] = new SourceGrid.Cells.Cell(row[7].ToString());
                    grid[i, 6] = new SourceGrid.Cells.Cell(row[10].ToString());
                    // Amount is price times quantity, e.g. 12.5 × 2 = 25, shown as "25".
                    grid[i, 7] = new SourceGrid.Cells.Cell((dj * decimal.Parse(row[7].ToString())).ToString("0.#"));
                    // Counts rows since the current group started, including this one.
                    jrownum1++;
                    // A group ends when the order key changes or at the last row.
                    if (lastTableType != row[8].ToString() || i == ds.Tables[0].Rows.Count)
                    {
                        // On a key change this row belongs to the next group, so it leaves the
                        // previous span. On a last row with the same key it stays. Keys A, A, B:
                        // at row 3 the count is 3, minus 1 gives A a span of 2.
                        jrownum1 = jrownum1 - (i == ds.Tables[0].Rows.Count ? 0 : 1);
                        // A last row that starts its own group is also left out of the previous
                        // span.
                        if (i == ds.Tables[0].Rows.Count && lastTableType != row[8].ToString())
                        {
                            jrownum1 = jrownum1 - 1;
                        }
                        // Closes the previous group by spanning its merged cells over its rows.
                        // These are null before the first group.
                        if (tabletypeCell != null)
                        {
                            tabletypeCell.RowSpan = jrownum1;
                        }
                        if (tableCell != null)
                        {
                            tableCell.RowSpan = jrownum1;
                        }
                        if (tableCell1 != null)
                        {
                            tableCell1.RowSpan = jrownum1;
                        }
                        if (tableCell2 != null)
                        {
                            tableCell2.RowSpan = jrownum1;
                        }
                        // Starts a new group unless this is the last row continuing the current
                        // order.
                        if (i != ds.Tables[0].Rows.Count || (i == ds.Tables[0].Rows.Count && lastTableType != row[8].ToString()))
                        {
                            // The checkbox starts ticked, its Tag carries the order key, and
                            // toggling it recomputes the title total.
                            SourceGrid.Cells.CheckBox cb = new SourceGrid.Cells.CheckBox("", true);
                            cb.Tag = row[8].ToString();
                            grid[i, 0] = cb;
                            (grid[i, 0] as ICellVirtual).FindController<SourceGrid.Cells.Controllers.CheckBox>().CheckedChanged
                            += RefreshTotalOnCheck(i);
                            grid[i, 1] = new SourceGrid.Cells.Cell(row[4].ToString());
                            grid[i, 8] = new SourceGrid.Cells.Cell(row[2].ToString());
                            grid[i, 9] = new SourceGrid.Cells.Cell(row[0].ToString());
                            // In a new group, the span count and the per-order sequence restart at
                            // 1.
                            jrownum1 = 1;
                            xh = 1;
                        }
                        // Remembers this group's merged cells so the next group start can set
                        // their span.
                        tabletypeCell = (grid[i, 0] as SourceGrid.Cells.Cell);
                        tableCell = (grid[i, 1] as SourceGrid.Cells.Cell);
                        tableCell1 = (grid[i, 8] as SourceGrid.Cells.Cell);
                        tableCell2 = (grid[i, 9] as SourceGrid.Cells.Cell);
                        rownum++;
                        lastTableType = row[8].ToString();
                    }
                    // Sequence number within the order, starting at 1.
                    grid[i, 2] = new SourceGrid.Cells.Cell(xh.ToString());
                    //Add the Element to the Cell's View
                    if (grid[i, 0] != null)
                        (grid[i, 0] as ICellVirtual).View = backCol;
                    // Columns 0, 1, 8 and 9 are filled only on a group's first row. On other rows
                    // they stay null and get no view.
                    if (grid[i, 1] != null)
                        (grid[i, 1] as ICellVirtual).View = cell2;
                    if (grid[i, 2] != null)
                        (grid[i, 2] as ICellVirtual).View = cell1;
                    if (grid[i, 3] != null)
                        (grid[i, 3] as ICellVirtual).View = cell1;
                    if (grid[i, 4] != null)
                        (grid[i, 4] as ICellVirtual).View = cell1;
                    if (grid[i, 5] != null)
                        (grid[i, 5] as ICellVirtual).View = cell1;
                    if (grid[i, 6] != null)
                        (grid[i, 6] as ICellVirtual).View = cell1;
                    if (grid[i, 7] != null)
                        (grid[i, 7] as ICellVirtual).View = cell1;
                    if (grid[i, 8] != null)
                        (grid[i, 8] as ICellVirtual).View = cell1;
                    if (grid[i, 9] != null)
                        (grid[i, 9] as ICellVirtual).View = cell1;
                    i++;
                    xh++;
                }
            }
            // Runs even when no rows were loaded, so the title always shows a total.
            RefreshTotal();
        }
        /// <summary>
        /// 复选框改变时刷新合计(checkbox事件)
        /// </summary>
        EventHandler RefreshTotalOnCheck(int row)
        {
            // The handler ignores its row argument and only recalculates the total.
            return delegate
            {
                RefreshTotal();
            };
        }

        /// <summary>
        /// Sums the displayed, already rounded column 7 of rows whose ticked checkbox Tag matches
        /// the row Tag. Two amounts of 1.26 show as 1.3 each, giving 2.6 rather than 2.52.
        /// </summary>
        void RefreshTotal()
        {
            decimal dj = 0;
            SourceGrid.Cells.CheckBox cb = null;
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                if (grid[i, 0] != null && grid[i, 0] is SourceGrid.Cells.CheckBox)
                    cb = (SourceGrid.Cells.CheckBox)grid[i, 0];
                if (cb != null && cb.Checked.Value)
                {
                    string ss = cb.Tag.ToString();
                    if (grid.Rows[i].Tag != null && ss == grid.Rows[i].Tag.ToString())
                        dj = dj + decimal.Parse(grid[i, 7].DisplayText);
                }
            }
            // A sum of 37.5 gives "详情（合计：￥37.5元）". No ticked rows gives 0.
            this.Text = "详情（合计：￥" + dj.ToString("0.#") + "元）";
        }
        private void FrmPayDetail_KeyDown(object sender, KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    // Setting DialogResult closes a modally shown form. KeyPreview lets Escape
                    // reach the form while the grid has focus.
                    this.DialogResult = DialogResult.Cancel;
                    break;
            }
        }
        private void tSF_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Lets only digits '0' to '9' (48 to 57) and Backspace (8) through and swallows every
            // other typed key.
            if ((e.KeyChar >= 48 && e.KeyChar <= 57) || e.KeyChar == 8)
                e.Handled = false;
            else
                e.Handled = true;
        }
        private void label5_Click(object sender, EventArgs e)
        {

        }

        private void tSF_TextChanged(object sender, EventArgs e)
        {

        }

        private void tSF_Enter(object sender, EventArgs e)
        {

        }

        private void tSF_KeyDown(object sender, KeyEventArgs e)
        {

            switch (e.KeyCode)
            {
            }
        }
        private void FrmPayDetail_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Checkbox view that uses FirstBackground on even grid rows and SecondBackground on odd
        /// ones.
        /// </summary>
        private class CheckBoxBackColorAlternate : SourceGrid.Cells.Views.CheckBox
        {
            public CheckBoxBackColorAlternate(Color firstColor, Color secondColor)
            {
                FirstBackground = new DevAge.Drawing.VisualElements.BackgroundSolid(firstColor);
                SecondBackground = new DevAge.Drawing.VisualElements.BackgroundSolid(secondColor);
            }

            private DevAge.Drawing.VisualElements.IVisualElement mFirstBackground;
            public DevAge.Drawing.VisualElements.IVisualElement FirstBackground
            {
                get { return mFirstBackground; }
                set { mFirstBackground = value; }
            }

            private DevAge.Drawing.VisualElements.IVisualElement mSecondBackground;
            public DevAge.Drawing.VisualElements.IVisualElement SecondBackground
            {
                get { return mSecondBackground; }
                set { mSecondBackground = value; }
            }

            protected override void PrepareView(SourceGrid.CellContext context)
            {
                base.PrepareView(context);

                // IEEERemainder(n, 2) is 0 for even n and ±1 for odd n.
                if (Math.IEEERemainder(context.Position.Row, 2) == 0)
                    Background = FirstBackground;
                else
                    Background = SecondBackground;
            }
        }
    }
}
