#pragma warning disable 1591

using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using DevAge.Drawing;
using ICSharpCode.Core;
using LibDal;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Selection;
using Row = SourceGrid.RowInfo;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    public partial class Income : UserControl
    {
        /// <summary>
        /// Shows today's date for every cashier and builds a header-only grid with seven columns,
        /// filled in by the query button.
        /// </summary>
        public Income()
        {
            InitializeComponent();
            Dtime.Value = DateTime.Now;
            loadUser();
            SourceGrid.Cells.Views.Cell TitleModel = new SourceGrid.Cells.Views.Cell();
            TitleModel.BackColor = Color.SteelBlue;
            TitleModel.ForeColor = Color.White;
            TitleModel.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            grid.SelectionMode = GridSelectionMode.Row;
            SelectionBase m_Selection = grid.Selection as SelectionBase;
            RectangleBorder m_border = m_Selection.Border;
            m_border.SetWidth(1);
            m_Selection.Border = m_border;
            ((SelectionBase)grid.Selection).Border.SetWidth(1);
            grid.FixedRows = 1;
            grid.Selection.EnableMultiSelection = false;
            // Row 0 is the fixed header; data and totals rows are added after it on each query.
            grid.Redim(1, 7);
            grid.Rows[0].Height = 40;
            grid[0, 0] = new ColumnHeader("序号");
            ((ColumnHeader)grid[0, 0]).AutomaticSortEnabled = false;
            grid[0, 1] = new ColumnHeader("时间");
            ((ColumnHeader)grid[0, 1]).AutomaticSortEnabled = false;
            grid[0, 2] = new ColumnHeader("餐台");
            ((ColumnHeader)grid[0, 2]).AutomaticSortEnabled = false;
            grid[0, 3] = new ColumnHeader("用户");
            ((ColumnHeader)grid[0, 3]).AutomaticSortEnabled = false;
            grid[0, 4] = new ColumnHeader("实收金额");
            ((ColumnHeader)grid[0, 4]).AutomaticSortEnabled = false;
            grid[0, 5] = new ColumnHeader("应收金额");
            ((ColumnHeader)grid[0, 5]).AutomaticSortEnabled = false;
            grid[0, 6] = new ColumnHeader("优惠金额");
            ((ColumnHeader)grid[0, 6]).AutomaticSortEnabled = false;

            grid.Columns[0].Width = 60;
            grid.Columns[1].Width = 160;
            grid.Columns[2].Width = 140;
            grid.Columns[3].Width = 120;
            grid.Columns[4].Width = 120;
            grid.Columns[5].Width = 120;
            grid.Columns[6].Width = 120;

            ((ColumnHeader)grid[0, 0]).View.BackColor = Color.SteelBlue;
            ((ColumnHeader)grid[0, 0]).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
        }
        /// <summary>
        /// Clears the list first, so it can be called again to refresh the cashiers.
        /// </summary>
        public void loadUser()
        {
            Cdevice.Items.Clear();
            DataSet ds = LibDal.Menu.GetUser();
            // The first entry has an empty user id and stands for all cashiers. Selecting index 0
            // means SelectedItem is set whenever the list is loaded.
            Cdevice.Items.Add(new UserClass("", "全部"));
            foreach (DataRow row in ds.Tables[0].Rows)
            {
                Cdevice.Items.Add(new UserClass(row["userid"].ToString(), row["username"].ToString()));
            }
            Cdevice.SelectedIndex = 0;
        }
        private void But_Select_Click(object sender, EventArgs e)
        {
            DataSet ds = LibDal.Menu.GetPay(Dtime.Value, ((UserClass)Cdevice.SelectedItem).Userid);
            // Drops the data and totals rows from the previous query and keeps the header.
            if (grid.Rows.Count > 1)
            {
                grid.Rows.RemoveRange(1, grid.Rows.Count - 1);
            }
            // With no bills, only the header stays and no totals row is added.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                grid.Rows.InsertRange(1, ds.Tables[0].Rows.Count);
                int i = 1;
                // Only Left is applied below, and it centres the text.
                SourceGrid.Cells.Views.Cell Left = new SourceGrid.Cells.Views.Cell();
                Left.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                SourceGrid.Cells.Views.Cell Center = new SourceGrid.Cells.Views.Cell();
                Center.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
                SourceGrid.Cells.Views.Cell Right = new SourceGrid.Cells.Views.Cell();
                Right.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                decimal pay = 0;
                decimal yf = 0;
                decimal yh = 0;
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    grid[i, 0] = new SourceGrid.Cells.Cell(i.ToString());
                    grid[i, 1] = new SourceGrid.Cells.Cell(row["paytime"].ToString());
                    grid[i, 2] = new SourceGrid.Cells.Cell(row["deskname"].ToString());
                    grid[i, 3] = new SourceGrid.Cells.Cell(row["username"].ToString());
                    // A DBNull value turns into an empty string, which decimal.Parse rejects with
                    // an exception. "0.#" keeps at most one decimal, so 12.36 shows as "12.4" and
                    // 8.00 as "8".
                    grid[i, 4] = new SourceGrid.Cells.Cell(decimal.Parse(row["pay"].ToString()).ToString("0.#"));
                    grid[i, 5] = new SourceGrid.Cells.Cell(decimal.Parse(row["yf"].ToString()).ToString("0.#"));
                    // The discount is due minus paid, worked from the rounded text: 20 - 18.5
                    // gives 1.5.
                    grid[i, 6] = new SourceGrid.Cells.Cell((decimal.Parse(grid[i, 5].DisplayText) - decimal.Parse(grid[i, 4].DisplayText)).ToString("0.#"));
                    // The bill id lets a double-click open its details. The header and totals rows
                    // have no Tag.
                    grid.Rows[i].Tag = row["id"].ToString();
                    // Totals add up the rounded display values, so they match the column as shown.
                    pay += decimal.Parse(grid[i, 4].DisplayText);
                    yf += decimal.Parse(grid[i, 5].DisplayText);
                    yh += decimal.Parse(grid[i, 6].DisplayText);
                    if (grid[i, 0] != null)
                    {
                        grid[i, 0].View = Left;
                    }
                    if ((grid[i, 1] != null))
                    {
                        grid[i, 1].View = Left;
                    }
                    if ((grid[i, 2] != null))
                    {
                        grid[i, 2].View = Left;
                    }
                    if ((grid[i, 3] != null))
                    {
                        grid[i, 3].View = Left;
                    }
                    if ((grid[i, 4] != null))
                    {
                        grid[i, 4].View = Left;
                    }
                    if ((grid[i, 5] != null))
                    {
                        grid[i, 5].View = Left;
                    }
                    if ((grid[i, 6] != null))
                    {
                        grid[i, 6].View = Left;
                    }
                    i++;
                }
                // The totals row goes right after the last bill, at index i.
                grid.Rows.InsertRange(ds.Tables[0].Rows.Count + 1, 1);
                grid[i, 0] = new SourceGrid.Cells.Cell("合计");
                grid[i, 1] = new SourceGrid.Cells.Cell("");
                grid[i, 2] = new SourceGrid.Cells.Cell("");
                grid[i, 3] = new SourceGrid.Cells.Cell("");
                grid[i, 4] = new SourceGrid.Cells.Cell("￥" + pay.ToString("0.#") + "元");
                grid[i, 5] = new SourceGrid.Cells.Cell("￥" + yf.ToString("0.#") + "元");
                grid[i, 6] = new SourceGrid.Cells.Cell("￥" + yh.ToString("0.#") + "元");
                grid[i, 0].View = Left;
                grid[i, 4].View = Left;
                grid[i, 5].View = Left;
                grid[i, 6].View = Left;
            }
        }


        private void grid_DoubleClick(object sender, EventArgs e)
        {

            if (grid.Selection.GetSelectionRegion().Count == 0)
            {
                MessageBox.Show("请先选中餐台！");
                return;
            }
            // Only the first selected row is used. A row without a Tag, such as the header or
            // totals row, opens nothing.
            int m = grid.Selection.GetSelectionRegion().GetRowsIndex()[0];
            if (grid.Rows[m].Tag != null)
            {
                FrmPayDetail fpd = new FrmPayDetail(grid.Rows[m].Tag.ToString());
                fpd.ShowDialog();
            }
        }

        private void grid_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
#pragma warning restore 1591
