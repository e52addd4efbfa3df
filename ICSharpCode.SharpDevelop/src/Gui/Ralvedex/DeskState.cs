namespace ICSharpCode.SharpDevelop.Gui.Ralvedex {
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Data;
	using System.Windows.Forms;
	using SourceGrid;

    /// <summary>
    /// Description of DeskState.
    /// </summary>
    public partial class DeskState : UserControl {
        private Hashtable HbDesk;
        private Hashtable HbDeskState;
        private Hashtable HbDeskStateValue;
        private Hashtable HbDeskName;
        private int CELL_WIDTH = 150;
        private int CELL_HEIGHT = 150;
        private int fillGridCboType = 0;
        private int fillGridCboState = 0;
        private bool isFirst = true;
        public DeskState() {
            //
            // The InitializeComponent() call is required for Windows Forms designer support.
            //
            InitializeComponent();
        }

        private void DeskState_Load(object sender, EventArgs e) {
            grid.BackColor = Color.FromArgb(255, 147, 139, 134);
            DataSet ds = LibDal.Menu.GetDeskType();
            cboType.Items.Clear();
            // Type id 0 stands for all dining areas. The cboState index is passed to GetDesk
            // unchanged, with 0 meaning all states.
            DeskTypeClass dtc = new DeskTypeClass("全部", 0);
            cboType.Items.Add(dtc);
            foreach (DataRow dr in ds.Tables[0].Rows) {
                dtc = new DeskTypeClass(dr["desktypename"].ToString(), int.Parse(dr["id"].ToString()));
                cboType.Items.Add(dtc);
            }
            cboType.SelectedIndex = 0;
            cboState.SelectedIndex = 0;
            FillGrid();
            // Setting SelectedIndex above already triggers rebuilds through the combo handlers.
            // Resize-driven rebuilds are enabled only from this point.
            isFirst = false;
        }

        private void FillGrid() {
            // The timer is stopped so a tick cannot refresh while the tiles and hashtables are
            // being rebuilt. Re-enabling it restarts the 1500 ms interval.
            timer1.Enabled = false;
            FillGrid(true);
            timer1.Enabled = true;
        }

        private static void TimedEvent(object source, System.Timers.ElapsedEventArgs e) {
        }

        private void FillGrid(bool scrollToTop) {

            // A zero-width grid would give zero columns, so the rebuild is skipped and the current
            // tiles stay as they are.
            if (grid.Width == 0)
                return;
            // Clear the Grid
            grid.Redim(0, 0);

            //Grid控件中的焦点模式，采取单个餐台选中的模式
            grid.SelectionMode = GridSelectionMode.Cell;
            //设定所选CELL的边框样式
            SourceGrid.Selection.SelectionBase style = grid.Selection as SourceGrid.Selection.SelectionBase;
            DevAge.Drawing.RectangleBorder br = style.Border;
            br.SetWidth(2);
            br.SetColor(Color.FromArgb(255, 255, 0, 0));
            style.Border = br;

            ((SourceGrid.Selection.SelectionBase)grid.Selection).Border.SetWidth(1);
            //FIXED CELLS

            grid.FixedRows = 0;
            grid.Selection.EnableMultiSelection = false;

            int width = grid.Width;
            this.fillGridCboType = ((DeskTypeClass)cboType.SelectedItem).DeskId;
            this.fillGridCboState = cboState.SelectedIndex;

            DataSet ds = LibDal.Menu.GetDesk(fillGridCboType, fillGridCboState);
            // The grid is already emptied here, but the hashtables still hold the previous layout.
            // RefreshDeskState checks for zero columns so it ignores those stale entries.
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return;

            HbDesk = new Hashtable();
            HbDeskName = new Hashtable();
            HbDeskState = new Hashtable();
            HbDeskStateValue = new Hashtable();

            // The number of tiles per row is however many whole 150-pixel cells fit. For example,
            // a width of 945 gives 6 columns, and 20 desks then need ceil(20/6) = 4 rows.
            int cols = Math.Max(1, (int)Math.Floor(Convert.ToDouble(((float)width * 1.0 / (float)CELL_WIDTH * 1.0))));
            int rows = (int)Math.Ceiling(Convert.ToDecimal((float)ds.Tables[0].Rows.Count * 1.0 / (float)cols * 1.0));
            grid.Redim(rows, cols);
            for (int i = 0; i < grid.Columns.Count; i++)
                grid.Columns[i].Width = CELL_WIDTH;
            for (int i = 0; i < grid.Rows.Count; i++)
                grid.Rows[i].Height = CELL_HEIGHT;

            int dskIndex = 0;
            foreach (DataRow dr in ds.Tables[0].Rows) {
                // Tiles fill row by row, so desk index 13 with 6 columns lands at row 2, column 1.
                // Every handler recovers the index as row * columns + col, so this layout and that
                // formula must stay in step.
                int row = (int)System.Math.Floor(Convert.ToDecimal((float)(dskIndex * 1.0 / (float)cols * 1.0))); ;
                int col = dskIndex % cols;

                // Any state code other than 1 or 2 is shown as free, in green.
                string state = "空闲";
                Color color = Color.FromArgb(255, 209, 255, 191);
                if (dr[4].ToString() == "1") {
                    state = "使用";
                    color = Color.FromArgb(255, 254, 191, 208);
                } else if (dr[4].ToString() == "2") {
                    state = "预订";
                    color = Color.FromArgb(255, 223, 223, 223);
                }
                // Column 2 is the desk name and column 5 the guest count. A state code of 9 hides
                // the guest count.
                string sstate = dr[2].ToString() + (dr[4].ToString() != "9" ? "\n(" + dr[5].ToString() + ")人" : "");

                grid[row, col] = new SourceGrid.Cells.Cell(sstate);
                CellBackColorAlternate2 cb = new CellBackColorAlternate2(color, color);
                for (int i = 0; i < grid.Columns.Count; i++)
                    grid[row, col].View = cb;

                // All four tables are keyed by the tile index as a string, not by the desk id.
                HbDesk.Add(dskIndex + "", dr[0].ToString());
                HbDeskName.Add(dskIndex + "", dr[2].ToString());
                HbDeskState.Add(dskIndex + "", sstate);
                HbDeskStateValue.Add(dskIndex + "", state);
                dskIndex++;
            }

            if (scrollToTop) {
                grid.VScrollBar.Value = 0;
            }

        }



        /// <summary>
        /// This runs on each timer tick. It repaints only tiles whose state or label changed, and
        /// keeps the layout, filter and selection as they are.
        /// </summary>
        private void RefreshDeskState() {
            if (grid.Width == 0 || HbDesk == null || grid.Columns.Count == 0)
                return;
            // The state filter is 0 (all states), so a tile still updates after its desk leaves
            // the selected state. Desks that are not on the board are skipped.
            DataSet ds = LibDal.Menu.GetDesk(fillGridCboType, 0); ;
            if (ds == null || ds.Tables[0].Rows.Count <= 0)
                return;

            int cols = grid.Columns.Count;
            int rows = grid.Rows.Count;

            foreach (DataRow dr in ds.Tables[0].Rows) {
                // This is a linear search of the tile table for each returned desk, so the cost
                // grows with the square of the desk count.
                IEnumerator ides = HbDesk.Keys.GetEnumerator();
                int dskIndex = -1;
                while (ides.MoveNext()) {
                    int i = int.Parse(ides.Current.ToString());
                    if (HbDesk[i + ""].ToString() == dr[0].ToString()) {
                        dskIndex = i;
                        break;
                    }
                }
                if (dskIndex != -1) {
                    int row = (int)System.Math.Floor(Convert.ToDecimal((float)(dskIndex * 1.0 / (float)cols * 1.0))); ;
                    int col = dskIndex % cols;


                    string state = "空闲";
                    Color color = Color.FromArgb(255, 209, 255, 191);
                    if (dr[4].ToString() == "1") {
                        state = "使用";
                        color = Color.FromArgb(255, 254, 191, 208);
                    } else if (dr[4].ToString() == "2") {
                        state = "预订";
                        color = Color.FromArgb(255, 223, 223, 223);
                    }
                    string sstate = dr[2].ToString() + (dr[4].ToString() != "9" ? "\n(" + dr[5].ToString() + ")人" : "");

                    // Both the state and the full label are compared, so a change in guest count
                    // alone still repaints the tile.
                    if (HbDeskStateValue[dskIndex + ""].ToString() != state || sstate != HbDeskState[dskIndex + ""].ToString()) {
                        CellBackColorAlternate2 cb = new CellBackColorAlternate2(color, color);
                        SourceGrid.Cells.Cell cel = new SourceGrid.Cells.Cell(sstate);

                        grid[row, col] = cel;

                        for (int i = 0; i < grid.Columns.Count; i++)
                            grid[row, col].View = cb;

                        HbDeskState[dskIndex + ""] = sstate;
                        HbDeskStateValue[dskIndex + ""] = state;

                        grid.InvalidateCell(cel);
                    }
                    dskIndex++;
                }
            }
        }

        private void But_Select_Click(object sender, EventArgs e) {
        }

        private void grid_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            int[] rows = this.grid.Selection.GetSelectionRegion().GetRowsIndex();
            if(rows.Length==0)
                return;
            if (rows[0] > 0) {
                FillContent(rows[0]);
            }
        }

        private void FillContent(int gridIndex) {
            
        }

        private void ribbonButton1_Click(object sender, EventArgs e) {
            ModifyState();
        }

        private void ModifyState(string bh, string deskName) {
            DataSet ds = LibDal.Menu.GetDeskById(int.Parse(bh));
            if (ds == null || ds.Tables[0].Rows.Count == 0) {
                MessageBox.Show("对不起，请先选择要修改状态的餐台。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            int state = int.Parse(ds.Tables[0].Rows[0]["state"].ToString());

            FrmDeskState frm = new FrmDeskState(int.Parse(bh), state, deskName);
            if (frm.ShowDialog() == DialogResult.OK) {

                ds = LibDal.Menu.GetDeskById(int.Parse(bh));

                int[] rows = this.grid.Selection.GetSelectionRegion().GetRowsIndex();
                if (rows.Length == 0)
                    return;
                int row = this.grid.Selection.GetSelectionRegion().GetRowsIndex()[0];
                int col = this.grid.Selection.GetSelectionRegion().GetColumnsIndex()[0];


                int cols = grid.Columns.Count;

                RefreshCell(row, col, bh, deskName, frm.NewState.ToString(), frm.PersonNumber.ToString());

                frm.Close();
            }
        }


        /// <summary>
        /// 刷新餐台状态
        /// </summary>
        /// <param name="row"></param>
        /// <param name="col"></param>
        /// <param name="deskId"></param>
        /// <param name="deskName"></param>
        /// <param name="state"></param>
        /// <param name="personNumber"></param>
        private void RefreshCell(int row, int col, string deskId, string deskName, string state, string personNumber) {
            // The caller passes the raw state code. Codes 1 and 2 are replaced by their labels,
            // and a code of 9 still hides the guest count.
            Color color = Color.FromArgb(255, 209, 255, 191);
            if (state == "1") {
                state = "使用";
                color = Color.FromArgb(255, 254, 191, 208);
            } else if (state == "2") {
                state = "预订";
                color = Color.FromArgb(255, 223, 223, 223);
            }

            SourceGrid.Cells.Cell cel = new SourceGrid.Cells.Cell(deskName + (state != "9" ? "\n(" + personNumber + ")人" : ""));

            grid[row, col] = cel;

            CellBackColorAlternate2 cb = new CellBackColorAlternate2(color, color);
            grid[row, col].View = cb;

			// Only the id and name are stored here. The cached state and label keep their old
			// values, so the next timer tick repaints this tile from the database if it differs.
			HbDesk[(row*grid.Columns.Count+col)+""] = deskId;
			HbDeskName [(row*grid.Columns.Count+col)+""] = deskName;

            grid.Selection.Invalidate();
            grid.Invalidate();
            grid.Refresh();
            grid.InvalidateCell(cel);
            

        }


        private void ribbonButton2_Click(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            FillGrid();
            Cursor.Current = Cursors.Default;
        }

        private void grid_Resize(object sender, EventArgs e) {
            // Resize can fire before Load has filled cboType. Reading its empty selection would
            // fail, so rebuilds wait until after the first load.
            if(!isFirst)
                FillGrid();
        }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            FillGrid();
            Cursor.Current = Cursors.Default;
        }

        private void cboState_SelectedIndexChanged(object sender, EventArgs e) {
            Cursor.Current = Cursors.WaitCursor;
            FillGrid();
            Cursor.Current = Cursors.Default;
        }

        private void grid_DoubleClick(object sender, EventArgs e) {
            ModifyState();
        }

        private void ModifyState() {
            int[] rows = this.grid.Selection.GetSelectionRegion().GetRowsIndex();
            int[] cols = this.grid.Selection.GetSelectionRegion().GetColumnsIndex();
            if(grid.Selection.GetSelectionRegion().Count==0){
                MessageBox.Show("请先选中餐台！");
                return;
            }
            // This turns the selected cell back into the tile index used as the hashtable key.
            int i = rows[0] * grid.Columns.Count + cols[0];
            ModifyState(HbDesk[i + ""].ToString(),HbDeskName[i+""].ToString());
        }

        private void Button_Pay_Click(object sender, EventArgs e) {
            int[] rows = this.grid.Selection.GetSelectionRegion().GetRowsIndex();
            int[] cols = this.grid.Selection.GetSelectionRegion().GetColumnsIndex();
            if(grid.Selection.GetSelectionRegion().Count==0){
                MessageBox.Show("请先选中餐台！");
                return;
            }
            int i = rows[0] * grid.Columns.Count + cols[0];
            DataSet ds = LibDal.Menu.GetDeskById(int.Parse(HbDesk[i+""].ToString()));
            if (ds.Tables[0].Rows.Count > 0) {
                FrmPay f = new FrmPay(ds.Tables[0].Rows[0][1].ToString(), HbDeskName[i + ""].ToString());
                if (f.ShowDialog() == DialogResult.OK) {
                    // After payment the new state is read back from the database. The guest count
                    // is passed empty, so the tile shows the name with an empty count.
                    RefreshCell(rows[0], cols[0], HbDesk[i + ""].ToString(), HbDeskName[i + ""].ToString(), LibDal.Menu.getDeskState(ds.Tables[0].Rows[0][1].ToString()), "");
                }
            }
        }

        private void timer1_Tick(object sender, EventArgs e) {
            RefreshDeskState();
        }


    }
}
