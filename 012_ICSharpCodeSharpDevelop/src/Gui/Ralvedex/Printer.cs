using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 打印机设置: the printers, with their name and address, with add, modify and delete.
    /// </summary>
    public class Printer : UserControl
    {
        private TextBox T_Bh = new TextBox();
        private TextBox T_Address = new TextBox();
        private TextBox T_Name = new TextBox();
        private Button Button_New = new Button();
        private Button Button_Update = new Button();
        private Button Button_Save = new Button();
        private Button Button_Del = new Button();
        private Button Button_Cancel = new Button();
        private SourceGrid.Grid grid = new SourceGrid.Grid();

        public Printer()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            panel.Padding = new Padding(4);
            T_Address.Width = 220;
            T_Bh.ReadOnly = true;
            T_Bh.Width = 50;
            panel.Controls.AddRange(new Control[] {
                NewLabel("ID"), T_Bh, NewLabel("打印机名称"), T_Name, NewLabel("地址"), T_Address,
                NewButton(Button_New, "新增", But_New_Click), NewButton(Button_Update, "修改", But_Update_Click),
                NewButton(Button_Save, "保存", But_Save_Click), NewButton(Button_Del, "删除", But_Del_Click),
                NewButton(Button_Cancel, "取消", But_Cancel_Click) });
            grid.Dock = DockStyle.Fill;
            grid.Click += new EventHandler(grid_Click);
            Controls.Add(grid);
            Controls.Add(panel);
            Size = new Size(949, 532);
            Load += new EventHandler(Printer_Load);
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

        private void Printer_Load(object sender, EventArgs e)
        {
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.FixedRows = 1;
            grid.Selection.EnableMultiSelection = false;
            grid.Redim(1, 3);
            grid.Rows[0].Height = 40;
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("ID");
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("打印机名称");
            grid[0, 2] = new SourceGrid.Cells.ColumnHeader("地址");
            grid.Columns[0].Width = 80;
            grid.Columns[1].Width = 180;
            grid.Columns[2].Width = 300;

            DataSet ds = LibDal.Menu.GetPrinter();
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
            // Columns by position: id, name, address.
            for (int j = 0; j < 3; j++)
                grid[rowIndex, j] = new SourceGrid.Cells.Cell(dr[j].ToString());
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
                MessageBox.Show("对不起，请先选择要修改的打印机。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Edit("保存修改");
        }

        private void Edit(string mode)
        {
            Button_Save.Tag = mode;
            Button_New.Enabled = Button_Update.Enabled = Button_Del.Enabled = false;
            Button_Save.Enabled = Button_Cancel.Enabled = true;
            T_Name.ReadOnly = T_Address.ReadOnly = false;
            T_Name.Focus();
        }

        private void But_Save_Click(object sender, EventArgs e)
        {
            if (T_Name.Text.Trim() == "")
            {
                MessageBox.Show("对不起，名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            DataSet dsSql;
            bool Bf_Sql = false;
            string newId = "";
            if (Button_Save.Tag.ToString() == "保存新增")
            {
                Bf_Sql = LibDal.Menu.AddPrinter(T_Name.Text.Trim(), T_Address.Text.Trim(), ref newId);
                T_Bh.Text = newId;
            }
            else if (Button_Save.Tag.ToString() == "保存修改")
            {
                Bf_Sql = LibDal.Menu.UpdatePrinter(int.Parse(T_Bh.Text), T_Name.Text.Trim(), T_Address.Text.Trim());
            }
            if (Bf_Sql)
            {
                dsSql = LibDal.Menu.GetPrinterById(int.Parse(T_Bh.Text));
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
                MessageBox.Show("对不起，请先选择要删除的打印机。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show("确定要删除 '" + T_Name.Text + "'?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            if (LibDal.Menu.DeletePrinter(int.Parse(T_Bh.Text)))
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
            T_Name.ReadOnly = T_Address.ReadOnly = true;
        }

        private void Clear()
        {
            T_Bh.Text = T_Name.Text = T_Address.Text = "";
        }

        private void grid_Click(object sender, EventArgs e)
        {
            int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            if (rows.Length == 0 || rows[0] <= 0)
                return;
            T_Bh.Text = grid[rows[0], 0].ToString();
            T_Name.Text = grid[rows[0], 1].ToString();
            T_Address.Text = grid[rows[0], 2].ToString();
            But_Cancel_Click(null, null);
        }
    }
}
