using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// A setting screen: a row of boxes with 新增, 修改, 保存, 删除 and 取消 above a grid of the
    /// items. Each box shows one grid column; the first (T_Bh) is the item's id. Clicking a row
    /// fills the boxes; 新增 and 修改 open the boxes after the id for editing, 保存 and 取消 close them.
    /// </summary>
    public abstract class GridEditScreen : UserControl
    {
        protected const string AddMode = "保存新增";
        protected const string UpdateMode = "保存修改";

        protected TextBox T_Bh = new TextBox();
        protected TextBox T_Name = new TextBox();
        protected Button Button_New = new Button();
        protected Button Button_Update = new Button();
        protected Button Button_Save = new Button();
        protected Button Button_Del = new Button();
        protected Button Button_Cancel = new Button();
        protected SourceGrid.Grid grid = new SourceGrid.Grid();

        private string itemName;
        private string[] headers;
        private int[] widths;
        private TextBox[] boxes;

        /// <summary>
        /// Lays the screen out: the leading controls, then a label (the column's header) and box per
        /// column, then the buttons; the grid fills the rest. itemName names one item in messages.
        /// </summary>
        protected void SetUp(string itemName, string[] headers, int[] widths, TextBox[] boxes, params Control[] leading)
        {
            this.itemName = itemName;
            this.headers = headers;
            this.widths = widths;
            this.boxes = boxes;
            FlowLayoutPanel panel = new FlowLayoutPanel();
            panel.Dock = DockStyle.Top;
            panel.AutoSize = true;
            panel.Padding = new Padding(4);
            panel.Controls.AddRange(leading);
            for (int i = 0; i < boxes.Length; i++)
            {
                panel.Controls.Add(NewLabel(headers[i]));
                panel.Controls.Add(boxes[i]);
            }
            panel.Controls.AddRange(new Control[] {
                NewButton(Button_New, "新增", But_New_Click), NewButton(Button_Update, "修改", But_Update_Click),
                NewButton(Button_Save, "保存", But_Save_Click), NewButton(Button_Del, "删除", But_Del_Click),
                NewButton(Button_Cancel, "取消", But_Cancel_Click) });
            grid.Dock = DockStyle.Fill;
            grid.Click += new EventHandler(grid_Click);
            Controls.Add(grid);
            Controls.Add(panel);
            Size = new Size(949, 532);
            Load += new EventHandler(Screen_Load);
        }

        protected static Label NewLabel(string text)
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

        /// <summary>The mode 保存 works in: AddMode, UpdateMode or "保存" (not editing).</summary>
        protected string SaveMode
        {
            get { return Button_Save.Tag.ToString(); }
        }

        private void Screen_Load(object sender, EventArgs e)
        {
            grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            grid.FixedRows = 1;
            grid.Selection.EnableMultiSelection = false;
            grid.Redim(1, headers.Length);
            grid.Rows[0].Height = 40;
            for (int j = 0; j < headers.Length; j++)
                grid[0, j] = new SourceGrid.Cells.ColumnHeader(headers[j]);
            for (int j = 0; j < widths.Length; j++)
                grid.Columns[j].Width = widths[j];
            LoadItems();
        }

        /// <summary>Fills the grid once the screen loads.</summary>
        protected abstract void LoadItems();

        /// <summary>The item with the given id, read after it is saved.</summary>
        protected abstract DataSet GetById(string id);

        /// <summary>Deletes the item with the given id; false when it failed.</summary>
        protected abstract bool Delete(string id);

        /// <summary>Checks the boxes and saves the item in SaveMode; ends with Saved.</summary>
        protected abstract void Save();

        private void But_Save_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>Adds a grid row for each row of ds.</summary>
        protected void AddRows(DataSet ds)
        {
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
        }

        private void RefreshRow(int rowIndex, DataRow dr)
        {
            grid.Rows[rowIndex].Height = 40;
            for (int j = 0; j < headers.Length; j++)
                grid[rowIndex, j] = new SourceGrid.Cells.Cell(CellText(dr, j));
        }

        /// <summary>The text of a grid column for an item; by default the column by position.</summary>
        protected virtual string CellText(DataRow dr, int column)
        {
            return dr[column].ToString();
        }

        private void But_New_Click(object sender, EventArgs e)
        {
            Clear();
            Edit(AddMode);
            NewOpened();
        }

        /// <summary>Called after 新增 opened the boxes.</summary>
        protected virtual void NewOpened()
        {
        }

        private void But_Update_Click(object sender, EventArgs e)
        {
            if (T_Bh.Text == "")
            {
                MessageBox.Show("对不起，请先选择要修改的" + itemName + "。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            Edit(UpdateMode);
        }

        private void Edit(string mode)
        {
            Button_Save.Tag = mode;
            Button_New.Enabled = Button_Update.Enabled = Button_Del.Enabled = false;
            Button_Save.Enabled = Button_Cancel.Enabled = true;
            for (int i = 1; i < boxes.Length; i++)
                boxes[i].ReadOnly = false;
            boxes[1].Focus();
        }

        /// <summary>
        /// Ends 保存: when saved, shows the item with the given id in its row (a new row for a new
        /// item), else says the save failed; then closes the boxes.
        /// </summary>
        protected void Saved(bool saved, string id)
        {
            if (saved)
            {
                DataSet dsSql = GetById(id);
                int row = FindRow(id);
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
                MessageBox.Show("对不起，请先选择要删除的" + itemName + "。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            if (MessageBox.Show("确定要删除 '" + T_Name.Text + "'?", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                return;
            if (Delete(T_Bh.Text))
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

        protected void But_Cancel_Click(object sender, EventArgs e)
        {
            Button_Save.Tag = "保存";
            Button_New.Enabled = Button_Update.Enabled = Button_Del.Enabled = true;
            Button_Save.Enabled = Button_Cancel.Enabled = false;
            foreach (TextBox box in boxes)
                box.ReadOnly = true;
        }

        protected void Clear()
        {
            foreach (TextBox box in boxes)
                box.Text = "";
        }

        private void grid_Click(object sender, EventArgs e)
        {
            int[] rows = grid.Selection.GetSelectionRegion().GetRowsIndex();
            if (rows.Length == 0 || rows[0] <= 0)
                return;
            for (int j = 0; j < boxes.Length; j++)
                boxes[j].Text = grid[rows[0], j].ToString();
            But_Cancel_Click(null, null);
        }
    }
}
