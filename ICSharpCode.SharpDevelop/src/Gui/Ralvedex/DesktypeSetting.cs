using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    public partial class DesktypeSetting : UserControl
    {
        public DesktypeSetting()
        {
            this.InitializeComponent();
        }

        private void DesktypeSetting_Load(System.Object sender, System.EventArgs e)
        {
            DevAge.Drawing.RectangleBorder b;
            SourceGrid.Selection.SelectionBase s;
            SourceGrid.Cells.Views.Cell headerModel = new SourceGrid.Cells.Views.Cell();
            headerModel.BackColor = System.Drawing.Color.SteelBlue;
            headerModel.ForeColor = System.Drawing.Color.White;
            headerModel.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;

            //Set only a focus, the user will be able to select only a row at a time
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            // The border is read into a local, changed and assigned back, so the new width is
            // stored on the selection.
            s = (SourceGrid.Selection.SelectionBase)grid.Selection;
            b = s.Border;
            b.SetWidth(1);
            s.Border = b;
            ((SourceGrid.Selection.SelectionBase)grid.Selection).Border.SetWidth(1);

            grid.FixedRows = 1;
            grid.Selection.EnableMultiSelection = false;

            // One header row and three columns. FillGrid inserts the data rows below it.
            grid.Redim(1, 3);

            grid.Rows[0].Height = 40;
            //Create the header cell using the ColumnHeader class
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("ID");
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("分区名称");
            grid[0, 2] = new SourceGrid.Cells.ColumnHeader("排序号");

            grid.Columns[0].Width = 80; //编号
            grid.Columns[1].Width = 180;
            grid.Columns[2].Width = 140;

            ((SourceGrid.Cells.Virtual.CellVirtual)grid[0, 0]).View.BackColor = Color.SteelBlue;
            ((SourceGrid.Cells.Virtual.CellVirtual)grid[0, 0]).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;

            DataSet dsD = LibDal.Menu.GetDeskType();
            FillGrid(dsD);
        }

        private void FillGrid(DataSet ds)
        {
            // A null dataset or an empty first table leaves only the header row.
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                grid.Rows.InsertRange(1, ds.Tables[0].Rows.Count);

                Int32 r = 1;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    this.RefreshRow(r, dr);
                    r++;
                }
            }
        }

        private void RefreshRow(int rowIndex, DataRow dr)
        {
            grid.Rows[rowIndex].Height = 40;

            // Columns are taken by position: id, name, then sort order.
            grid[rowIndex, 0] = new SourceGrid.Cells.Cell(dr[0].ToString());
            grid[rowIndex, 1] = new SourceGrid.Cells.Cell(dr[1].ToString());
            grid[rowIndex, 2] = new SourceGrid.Cells.Cell(dr[2].ToString());

            // One view is shared by every cell in the row. Both colours are white, so rows do not
            // alternate.
            CellBackColorAlternate cbca = new CellBackColorAlternate(Color.White, Color.White);
            for (Int32 j = 0; j < grid.Columns.Count; j++)
            {
                grid[rowIndex, j].View = cbca;
            }
        }

        void But_New_Click(object sender, System.EventArgs e)
        {
            this.Clear();

            this.Button_New.Enabled = false;
            this.Button_Update.Enabled = false;
            this.Button_Save.Enabled = true;
            // Read by But_Save_Click to choose between insert and update.
            Button_Save.Tag = "保存新增";
            this.Button_Del.Enabled = false;
            this.Button_Cancel.Enabled = true;

            this.T_Name.Focus();
            this.T_Bh.Text = "";
            T_order.Value = 1;

            T_Name.SelectAll();

            // Name and order become editable. T_Bh stays read-only because its number is generated
            // on save.
            TextRefresh(false);
        }

        void But_Update_Click(object sender, System.EventArgs e)
        {
            // With no zone in the fields there is nothing to modify.
            if (string.IsNullOrEmpty(T_Bh.Text)) return;
            this.Button_New.Enabled = false;
            this.Button_Update.Enabled = false;
            this.Button_Save.Enabled = true;
            Button_Save.Tag = "保存修改";
            this.Button_Del.Enabled = false;
            this.Button_Cancel.Enabled = true;

            this.T_Bh.Enabled = false;
            this.T_Name.Focus();

            T_Name.SelectAll();

            TextRefresh(false);
            this.T_Bh.ReadOnly = true;
            this.T_Bh.BackColor = Color.FromArgb(240, 240, 240);
        }

        void But_Save_Click(object sender, System.EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;


            // A name of only spaces is rejected, but the untrimmed text is what gets stored.
            if (string.IsNullOrEmpty(T_Name.Text.Trim()))
            {
                MessageBox.Show("对不起，名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                T_Name.Focus();
                T_Name.SelectAll();
                return;
            }

            bool Bf_Sql = false;
            string sql = "";
            DataSet dsSql;

            // Button_Save.Tag carries the mode set by the New or Update button. With any other
            // tag, Bf_Sql stays false and the save is reported as failed.
            if (Button_Save.Tag.ToString() == "保存新增")
            {
                // Name uniqueness is checked only when adding.
                dsSql = LibDal.Menu.GetDeskTypeByName(T_Name.Text);

                if (dsSql != null && dsSql.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show("对不起，分区名称不能重复 '" + T_Name.Text + "' 已存在。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    T_Name.Focus();
                    T_Name.SelectAll();
                    return;
                }

                // AddDeskType returns the new id through sql. It is copied into T_Bh because the
                // re-read below parses T_Bh in both modes. T_order's Maximum of 88888888 keeps the
                // parsed order within int range.
                Bf_Sql = LibDal.Menu.AddDeskType(T_Name.Text, int.Parse(T_order.Value.ToString()), ref sql);

                T_Bh.Text = sql;
            }
            else if (Button_Save.Tag.ToString() == "保存修改")
            {
                // In edit mode T_Bh holds the id that FillContent copied from grid column 0 and is
                // locked against editing.
                Bf_Sql = LibDal.Menu.UpdateDesktype(int.Parse(T_Bh.Text), T_Name.Text, int.Parse(T_order.Value.ToString()));
            }

            if ((Bf_Sql))
            {
                dsSql = LibDal.Menu.GetDeskTypeById(int.Parse(T_Bh.Text));

                if (Button_Save.Tag.ToString() == "保存新增")
                {
                    // The new row is appended at the bottom and selected, as the fields hold it;
                    // the scroll goes back to the top.
                    grid.Rows.Insert(grid.Rows.Count);
                    RefreshRow(grid.Rows.Count - 1, dsSql.Tables[0].Rows[0]);
                    grid.Selection.SelectRow(grid.Rows.Count - 1, true);

                    grid.VerticalScroll.Value = 0;
                }
                else if (Button_Save.Tag.ToString() == "保存修改")
                {
                    Cursor.Current = Cursors.WaitCursor;
                    //获取选择的行
                    int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();

                    if ((rows.Length == 0 || rows[0] <= 0))
                    {
                        return;
                    }

                    RefreshRow(rows[0], dsSql.Tables[0].Rows[0]);
                }

                grid.Refresh();
            }
            else
            {
                MessageBox.Show("保存失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }

            // This returns the buttons and fields to the browsing state after both success and
            // failure.
            this.Button_Cancel.PerformClick();
        }

        private void But_Del_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            //获取选择的行
            int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            // Row 0 is the fixed header, so an empty selection or a header-only selection does
            // nothing.
            if ((rows.Length == 0 || rows[0] <= 0))
            {
                return;
            }

            if (MessageBox.Show("确定要删除 '" + grid[rows[0], 1] + "'?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;

            if (LibDal.Menu.DeleteDeskType(int.Parse(grid[rows[0], 0].ToString())))
            {
                // The grid row is removed only after the database delete reports success.
                this.grid.Rows.RemoveRange(rows[0], 1);

                Clear();
                MessageBox.Show("删除成功。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            else
            {
                MessageBox.Show("对不起执行失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void But_Cancel_Click(object sender, EventArgs e)
        {
            this.Button_New.Enabled = true;
            this.Button_Update.Enabled = true;
            this.Button_Save.Enabled = false;
            // This tag matches neither mode string used by But_Save_Click.
            Button_Save.Tag = "保存";
            this.Button_Del.Enabled = true;
            this.Button_Cancel.Enabled = false;

            this.T_Bh.Enabled = true;

            TextRefresh(true);
        }

        private void But_Select_Click(object sender, EventArgs e)
        {
        }

        private void But_Clear_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            Clear();
        }

        public void Clear()
        {
            this.T_Bh.Text = "";
            this.T_Name.Text = "";
            T_order.Value=1;
        }

        public void TextRefresh(bool Bf)
        {
            if (Bf)
            {
                this.T_Name.ReadOnly = true;
                this.T_order.ReadOnly = true;
                this.T_Bh.BackColor = Color.FromArgb(240, 240, 240);
                this.T_Name.BackColor = Color.FromArgb(240, 240, 240);

                this.T_order.BackColor = Color.FromArgb(240, 240, 240);
            }
            else
            {
                T_Name.ReadOnly = false;
                T_order.ReadOnly = false;
                this.T_Name.BackColor = Color.White;
                this.T_order.BackColor = Color.White;
            }
        }

        void grid_Click(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            //获取选择的行
            int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            if ((rows.Length == 0 || rows[0] <= 0))
            {
                return;
            }
            FillContent(rows[0]);

            // Selecting a row leaves any add or edit mode and makes the fields read-only again.
            But_Cancel_Click(this.Button_Cancel, null);
        }

        void FillContent(int gridIndex)
        {
            T_Bh.Text = grid[gridIndex, 0].ToString();
            T_Name.Text = grid[gridIndex, 1].ToString();

            // An empty order cell shows as 0 rather than failing to parse.
            if (grid[gridIndex, 2].ToString() != "")
                T_order.Value=(decimal)int.Parse(grid[gridIndex, 2].ToString());
            else
                T_order.Value = 0;
        }
    }
}
