using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 菜单设计: the dishes with the name, price and unit that orders show, with add, modify and
    /// delete.
    /// </summary>
    public class MenuEdit : UserControl
    {
        private TextBox T_Bh = new TextBox();
        private TextBox T_Price = new TextBox();
        private TextBox T_Unit = new TextBox();
        private TextBox T_Name = new TextBox();
        private Button Button_New = new Button();
        private Button Button_Update = new Button();
        private Button Button_Save = new Button();
        private Button Button_Del = new Button();
        private Button Button_Cancel = new Button();
        private SourceGrid.Grid grid = new SourceGrid.Grid();

        public MenuEdit()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            panel.Padding = new Padding(4);
            T_Price.Width = 70;
            T_Unit.Width = 50;
            T_Bh.ReadOnly = true;
            T_Bh.Width = 50;
            panel.Controls.AddRange(new Control[] {
                NewLabel("ID"), T_Bh, NewLabel("名称"), T_Name, NewLabel("单价"), T_Price, NewLabel("单位"), T_Unit,
                NewButton(Button_New, "新增", But_New_Click), NewButton(Button_Update, "修改", But_Update_Click),
                NewButton(Button_Save, "保存", But_Save_Click), NewButton(Button_Del, "删除", But_Del_Click),
                NewButton(Button_Cancel, "取消", But_Cancel_Click) });
            grid.Dock = DockStyle.Fill;
            grid.Click += new EventHandler(grid_Click);
            Controls.Add(grid);
            Controls.Add(panel);
            Size = new Size(949, 532);
            Load += new EventHandler(MenuEdit_Load);
        }

        private static Label NewLabel(string text)
        {
            Label label = new Label();
            label.Text = text;
            label.AutoSize = true;
            label.Margin = new Padding(3, 8, 0, 0);
            return label;
        }

        private static Button NewButton(Button button, string text, EventHandler click)
        {
            button.Text = text;
            button.Width = 60;
            button.Click += click;
            return button;
        }

        private void MenuEdit_Load(object sender, EventArgs e)
        {
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.FixedRows = 1;
            grid.Selection.EnableMultiSelection = false;
            grid.Redim(1, 4);
            grid.Rows[0].Height = 40;
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("ID");
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("名称");
            grid[0, 2] = new SourceGrid.Cells.ColumnHeader("单价");
            grid[0, 3] = new SourceGrid.Cells.ColumnHeader("单位");
            grid.Columns[0].Width = 80;
            grid.Columns[1].Width = 220;
            grid.Columns[2].Width = 100;
            grid.Columns[3].Width = 80;

            DataSet ds = LibDal.Menu.GetMenuData();
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                grid.Rows.InsertRange(1, ds.Tables[0].Rows.Count);
                int r = 1;
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    RefreshRow(r, dr);
                    r++;
                }
            }
            But_Cancel_Click(null, null);
        }

        private void RefreshRow(int rowIndex, DataRow dr)
        {
            grid.Rows[rowIndex].Height = 40;
            // Columns by position: id, name, price, unit.
            grid[rowIndex, 0] = new SourceGrid.Cells.Cell(dr[0].ToString());
            grid[rowIndex, 1] = new SourceGrid.Cells.Cell(dr[1].ToString());
            grid[rowIndex, 2] = new SourceGrid.Cells.Cell(Convert.ToDecimal(dr[2]).ToString("0.##"));
            grid[rowIndex, 3] = new SourceGrid.Cells.Cell(dr[3].ToString());
        }

        private void But_New_Click(object sender, EventArgs e)
        {
            Clear();
            Edit("保存新增");
        }

        private void But_Update_Click(object sender, EventArgs e)
        {
            if (T_Bh.Text == "")
            {
                MessageBox.Show("对不起，请先选择要修改的菜品。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Edit("保存修改");
        }

        private void Edit(string mode)
        {
            Button_Save.Tag = mode;
            Button_New.Enabled = Button_Update.Enabled = Button_Del.Enabled = false;
            Button_Save.Enabled = Button_Cancel.Enabled = true;
            T_Name.ReadOnly = T_Price.ReadOnly = T_Unit.ReadOnly = false;
            T_Name.Focus();
        }

        private void But_Save_Click(object sender, EventArgs e)
        {
            decimal price;
            if (T_Name.Text.Trim() == "")
            {
                MessageBox.Show("对不起，名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (!decimal.TryParse(T_Price.Text.Trim(), out price) || price < 0)
            {
                MessageBox.Show("对不起，单价必须是数字。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                T_Price.Focus();
                return;
            }
            DataSet dsSql = LibDal.Menu.GetMenuDataByName(T_Name.Text.Trim());
            if (dsSql != null && dsSql.Tables[0].Rows.Count > 0 && dsSql.Tables[0].Rows[0][0].ToString() != T_Bh.Text)
            {
                MessageBox.Show("对不起，菜品名称不能重复 '" + T_Name.Text + "' 已存在。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                T_Name.Focus();
                return;
            }
            bool Bf_Sql = false;
            string newId = "";
            if (Button_Save.Tag.ToString() == "保存新增")
            {
                Bf_Sql = LibDal.Menu.AddMenuData(T_Name.Text.Trim(), price, T_Unit.Text.Trim(), ref newId);
                T_Bh.Text = newId;
            }
            else if (Button_Save.Tag.ToString() == "保存修改")
            {
                Bf_Sql = LibDal.Menu.UpdateMenuData(int.Parse(T_Bh.Text), T_Name.Text.Trim(), price, T_Unit.Text.Trim());
            }
            if (Bf_Sql)
            {
                dsSql = LibDal.Menu.GetMenuDataById(int.Parse(T_Bh.Text));
                int row = FindRow(T_Bh.Text);
                if (row < 0)
                {
                    grid.Rows.Insert(grid.Rows.Count);
                    row = grid.Rows.Count - 1;
                }
                RefreshRow(row, dsSql.Tables[0].Rows[0]);
                grid.Refresh();
            }
            else
            {
                MessageBox.Show("保存失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            But_Cancel_Click(null, null);
        }

        private int FindRow(string id)
        {
            for (int i = 1; i < grid.Rows.Count; i++)
            {
                if (grid[i, 0].ToString() == id)
                    return i;
            }
            return -1;
        }

        private void But_Del_Click(object sender, EventArgs e)
        {
            int row = FindRow(T_Bh.Text);
            if (T_Bh.Text == "" || row < 0)
            {
                MessageBox.Show("对不起，请先选择要删除的菜品。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show("确定要删除 '" + T_Name.Text + "'?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            if (LibDal.Menu.DeleteMenuData(int.Parse(T_Bh.Text)))
            {
                grid.Rows.RemoveRange(row, 1);
                Clear();
                grid.Refresh();
            }
            else
            {
                MessageBox.Show("对不起执行失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private void But_Cancel_Click(object sender, EventArgs e)
        {
            Button_Save.Tag = "保存";
            Button_New.Enabled = Button_Update.Enabled = Button_Del.Enabled = true;
            Button_Save.Enabled = Button_Cancel.Enabled = false;
            T_Name.ReadOnly = T_Price.ReadOnly = T_Unit.ReadOnly = true;
        }

        private void Clear()
        {
            T_Bh.Text = T_Name.Text = T_Price.Text = T_Unit.Text = "";
        }

        private void grid_Click(object sender, EventArgs e)
        {
            int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            if (rows.Length == 0 || rows[0] <= 0)
                return;
            T_Bh.Text = grid[rows[0], 0].ToString();
            T_Name.Text = grid[rows[0], 1].ToString();
            T_Price.Text = grid[rows[0], 2].ToString();
            T_Unit.Text = grid[rows[0], 3].ToString();
            But_Cancel_Click(null, null);
        }
    }
}
