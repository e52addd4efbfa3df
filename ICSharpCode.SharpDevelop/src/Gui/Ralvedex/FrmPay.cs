/*
 * Runs a checkout dialog for one table. It loads the table's ordered items into a SourceGrid,
 * groups consecutive rows by order key under one check box per order, and totals the ticked
 * orders. The constructor builds the header and calls LoadData, which fills the rows and ends with
 * RefreshTotal; ticking a box recomputes the total through RefreshTotalOnCheck. Pay is reached
 * from button1 or from Enter in tSF and is guarded by isPaying. It gathers the ticked order keys
 * and item lines, stores the payment through LibDal.Menu.AddPayRecord, posts the lines to a
 * configured web address and opens the change dialog. The print count in T_print is read from and
 * written back to a "cookies" file beside the executable, with isFirst keeping the first load from
 * writing it back.
 */
using System;
using System.IO;
using System.Data;
using System.Reflection;
using System.Text;
using System.Net;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using System.Configuration;
using System.Text.RegularExpressions;
using LibDal;
using RibbonStyle;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Models;
using SourceGrid.Cells.Views;
using SourceGrid.Conditions;
using SourceGrid.Selection;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 结帐窗口
    /// </summary>
    public class FrmPay : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;

        #region designer codes

        /// <summary>
        /// ribbonPanel1 holds ribbonPanel2 together with T_number, cboState, btnOk and btnCancel,
        /// while ribbonPanel2 holds the grid, the table name, the two amount boxes, the print count
        /// and button1.
        /// </summary>
        private RibbonStyle.RibbonPanel ribbonPanel1;
        private DevAge.Windows.Forms.DevAgeNumericUpDown T_number;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboState;
        internal System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private RibbonStyle.RibbonPanel ribbonPanel2;
        internal System.Windows.Forms.Label label2;
        /// <summary>
        /// Column layout shared by LoadData, RefreshTotal and Pay: 0 check box, 1 time, 2 running
        /// number, 3 name with note, 4 price, 5 quantity, 6 unit, 7 amount, 8 waiter, 9 device.
        /// </summary>
        private SourceGrid.Grid grid;
        internal System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tDeskName;
        /// <summary>
        /// Read-only; RefreshTotal writes the total here, and Pay parses this text back to build
        /// the total and rebate it sends.
        /// </summary>
        private System.Windows.Forms.TextBox tYF;
        private System.Windows.Forms.Button button1;
        /// <summary>
        /// The amount keyed in as paid. Pay reads it with TryParse, and tSF_KeyPress limits typing
        /// to digits and backspace.
        /// </summary>
        private System.Windows.Forms.TextBox tSF;
        internal System.Windows.Forms.Label label1;
        internal System.Windows.Forms.Label label6;
        /// <summary>
        /// Print count limited to 0 to 5 by its Maximum and the default Minimum, loaded in
        /// FrmPay_Load and saved on every later change.
        /// </summary>
        private DevAge.Windows.Forms.DevAgeNumericUpDown T_print;

        /// <summary>
        /// Releases the components container when disposing, then lets the base form release its
        /// controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        /// <summary>
        /// Creates the controls and attaches the handlers the rest of the class relies on:
        /// T_print.ValueChanged, button1.Click, tSF's TextChanged, KeyDown, KeyPress and Enter,
        /// label5.Click, and the form's Load and KeyDown. Layout is suspended while controls are
        /// added and resumed at the end, and both numeric boxes are bracketed by BeginInit and
        /// EndInit. KeyPreview is switched on so FrmPay_KeyDown sees keys before the focused
        /// control does.
        /// </summary>
        private void InitializeComponent()
        {
            this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
            this.ribbonPanel2 = new RibbonStyle.RibbonPanel();
            this.T_print = new DevAge.Windows.Forms.DevAgeNumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.tSF = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tYF = new System.Windows.Forms.TextBox();
            this.tDeskName = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.grid = new SourceGrid.Grid();
            this.label2 = new System.Windows.Forms.Label();
            this.T_number = new DevAge.Windows.Forms.DevAgeNumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ribbonPanel1.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.T_print)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.T_number)).BeginInit();
            this.SuspendLayout();
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.Caption = "";
            this.ribbonPanel1.Controls.Add(this.ribbonPanel2);
            this.ribbonPanel1.Controls.Add(this.T_number);
            this.ribbonPanel1.Controls.Add(this.label3);
            this.ribbonPanel1.Controls.Add(this.cboState);
            this.ribbonPanel1.Controls.Add(this.label4);
            this.ribbonPanel1.Controls.Add(this.btnCancel);
            this.ribbonPanel1.Controls.Add(this.btnOk);
            this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonPanel1.Location = new System.Drawing.Point(0, 0);
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Opacity = 255;
            this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel1.Size = new System.Drawing.Size(981, 614);
            this.ribbonPanel1.Speed = 8;
            this.ribbonPanel1.TabIndex = 31;
            // 
            // ribbonPanel2
            // 
            this.ribbonPanel2.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel2.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel2.Caption = "";
            this.ribbonPanel2.Controls.Add(this.T_print);
            this.ribbonPanel2.Controls.Add(this.label6);
            this.ribbonPanel2.Controls.Add(this.button1);
            this.ribbonPanel2.Controls.Add(this.tSF);
            this.ribbonPanel2.Controls.Add(this.label1);
            this.ribbonPanel2.Controls.Add(this.tYF);
            this.ribbonPanel2.Controls.Add(this.tDeskName);
            this.ribbonPanel2.Controls.Add(this.label5);
            this.ribbonPanel2.Controls.Add(this.grid);
            this.ribbonPanel2.Controls.Add(this.label2);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonPanel2.Location = new System.Drawing.Point(0, 3);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Opacity = 255;
            this.ribbonPanel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel2.Size = new System.Drawing.Size(981, 593);
            this.ribbonPanel2.Speed = 8;
            this.ribbonPanel2.TabIndex = 55;
            // 
            // T_print
            // 
            this.T_print.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.T_print.Location = new System.Drawing.Point(921, 9);
            this.T_print.Maximum = new decimal(new int[] {
            5,
            0,
            0,
            0});
            this.T_print.Name = "T_print";
            this.T_print.Size = new System.Drawing.Size(48, 21);
            this.T_print.TabIndex = 61;
            this.T_print.ValueChanged += new System.EventHandler(this.T_print_ValueChanged);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(862, 14);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(53, 12);
            this.label6.TabIndex = 60;
            this.label6.Text = "打印份数";
            // 
            // button1
            // 
            this.button1.Font = new System.Drawing.Font("宋体", 15F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.button1.Location = new System.Drawing.Point(879, 546);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(90, 39);
            this.button1.TabIndex = 59;
            this.button1.Text = "结帐";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // tSF
            // 
            this.tSF.BackColor = System.Drawing.Color.White;
            this.tSF.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tSF.ForeColor = System.Drawing.Color.Black;
            this.tSF.Location = new System.Drawing.Point(516, 539);
            this.tSF.Name = "tSF";
            this.tSF.Size = new System.Drawing.Size(135, 47);
            this.tSF.TabIndex = 58;
            this.tSF.Text = "0";
            this.tSF.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.tSF.TextChanged += new System.EventHandler(this.tSF_TextChanged);
            this.tSF.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tSF_KeyDown);
            this.tSF.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tSF_KeyPress);
            this.tSF.Enter += new System.EventHandler(this.tSF_Enter);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(444, 557);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(66, 19);
            this.label1.TabIndex = 57;
            this.label1.Text = "实付：";
            // 
            // tYF
            // 
            this.tYF.BackColor = System.Drawing.Color.White;
            this.tYF.Font = new System.Drawing.Font("宋体", 26.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tYF.ForeColor = System.Drawing.Color.Blue;
            this.tYF.Location = new System.Drawing.Point(84, 539);
            this.tYF.Name = "tYF";
            this.tYF.ReadOnly = true;
            this.tYF.Size = new System.Drawing.Size(209, 47);
            this.tYF.TabIndex = 56;
            this.tYF.Text = "888";
            this.tYF.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // tDeskName
            // 
            this.tDeskName.BackColor = System.Drawing.Color.White;
            this.tDeskName.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.tDeskName.ForeColor = System.Drawing.Color.Red;
            this.tDeskName.Location = new System.Drawing.Point(84, 3);
            this.tDeskName.Name = "tDeskName";
            this.tDeskName.ReadOnly = true;
            this.tDeskName.Size = new System.Drawing.Size(209, 31);
            this.tDeskName.TabIndex = 55;
            this.tDeskName.Text = "龙凤呈祥";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label5.Location = new System.Drawing.Point(20, 557);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(66, 19);
            this.label5.TabIndex = 54;
            this.label5.Text = "应付：";
            this.label5.Click += new System.EventHandler(this.label5_Click);
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(2, 36);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new System.Drawing.Size(975, 493);
            this.grid.TabIndex = 53;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("宋体", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label2.Location = new System.Drawing.Point(20, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(66, 19);
            this.label2.TabIndex = 51;
            this.label2.Text = "餐台：";
            // 
            // T_number
            // 
            this.T_number.BackColor = System.Drawing.Color.White;
            this.T_number.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.T_number.Location = new System.Drawing.Point(72, 85);
            this.T_number.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.T_number.Name = "T_number";
            this.T_number.Size = new System.Drawing.Size(146, 31);
            this.T_number.TabIndex = 54;
            this.T_number.Value = new decimal(new int[] {
            8,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label3.Location = new System.Drawing.Point(16, 88);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(52, 21);
            this.label3.TabIndex = 53;
            this.label3.Text = "人数";
            // 
            // cboState
            // 
            this.cboState.BackColor = System.Drawing.Color.White;
            this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboState.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboState.FormattingEnabled = true;
            this.cboState.Location = new System.Drawing.Point(71, 36);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(146, 29);
            this.cboState.TabIndex = 52;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(19, 39);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 21);
            this.label4.TabIndex = 51;
            this.label4.Text = "状态";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(146, 154);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(72, 27);
            this.btnCancel.TabIndex = 44;
            this.btnCancel.Text = "关闭";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            this.btnOk.Location = new System.Drawing.Point(51, 153);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(68, 28);
            this.btnOk.TabIndex = 43;
            this.btnOk.Text = "确定";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // FrmPay
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(981, 608);
            this.Controls.Add(this.ribbonPanel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmPay";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "结帐";
            this.Load += new System.EventHandler(this.FrmPay_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPay_KeyDown);
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel1.PerformLayout();
            this.ribbonPanel2.ResumeLayout(false);
            this.ribbonPanel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.T_print)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.T_number)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// 预定的ID
        /// </summary>
        public string DeskId
        {
            // Changing the id after construction does not reload the grid, because LoadData read
            // it once in the constructor. Pay reads it again when it stores the payment.
            get { return deskId; }
            set { deskId = value; }
        }

        /// <summary>
        /// 预定的台面名开
        /// </summary>
        public string DeskName
        {
            // tDeskName was filled from the constructor argument, so setting this later leaves the
            // box unchanged but alters the name Pay sends as fromname.
            get { return deskName; }
            set { deskName = value; }
        }


        /// <summary>
        /// 点单ID
        /// </summary>
        private string deskId;

        /// <summary>
        /// 台面名
        /// </summary>
        private string deskName;

        /// <summary>
        /// 应付总金额
        /// </summary>
        private Decimal PayTotal;

        /// <summary>
        /// Stays true until FrmPay_Load has put the stored count into T_print. T_print_ValueChanged
        /// only writes the file once it is false.
        /// </summary>
        bool isFirst = true;

        /// <summary>
        /// The fields are set before InitializeComponent, and LoadData runs at the end. Any
        /// exception raised while loading, such as from decimal.Parse on a non-numeric price,
        /// therefore reaches whoever creates the form.
        /// </summary>
        public FrmPay(string deskId, string deskName)
        {
            this.deskId = deskId;
            this.deskName = deskName;
            // Replaced by RefreshTotal when LoadData finishes, so it holds 0 only when no row is
            // ticked.
            PayTotal = 0;
            InitializeComponent();

            grid.BackColor = Color.FromArgb(255, 147, 139, 134);

            tDeskName.Text = deskName;

            SourceGrid.Cells.Views.Cell dataCell1 = new SourceGrid.Cells.Views.Cell();
            dataCell1.BackColor = Color.SteelBlue;
            dataCell1.ForeColor = Color.White;
            dataCell1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            dataCell1.Font = new System.Drawing.Font("宋体", 18F);

            grid.SelectionMode = GridSelectionMode.Row;
            // The selection is cast so that its Border and BackColor can be set.
            SelectionBase Selection = grid.Selection as SelectionBase;

            // The border is read, its width changed, and then it is assigned back as a whole.
            DevAge.Drawing.RectangleBorder border = Selection.Border;
            border.SetWidth(1);
            Selection.Border = border;
            ((SelectionBase)grid.Selection).Border.SetWidth(1);

            ((SelectionBase)grid.Selection).BackColor = Color.FromArgb(0x0, 0, 0, 0);
            // Row 0 is the fixed header. LoadData removes and inserts data rows only from row 1
            // onward.
            grid.FixedRows = 1;
            //Create a empty grid with initial number of rows and columns
            grid.Selection.EnableMultiSelection = false;
            // Only the header row exists at first. LoadData inserts data rows beneath it.
            grid.Redim(1, 10);
            grid.Rows[0].Height = 40;
            //Create the header of the grid
            grid[0, 0] = new SourceGrid.Cells.ColumnHeader("结帐");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 0]).AutomaticSortEnabled = false;

            // Every header turns automatic sort off, even though the grid has EnableSort set. A
            // header click therefore leaves rows in the loaded order, which the row spans and the
            // carry-forward key matching in RefreshTotal and Pay depend on.
            grid[0, 1] = new SourceGrid.Cells.ColumnHeader("时间");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 1]).AutomaticSortEnabled = false;

            grid[0, 2] = new SourceGrid.Cells.ColumnHeader("序号");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 2]).AutomaticSortEnabled = false;

            grid[0, 3] = new SourceGrid.Cells.ColumnHeader("名称");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 3]).AutomaticSortEnabled = false;

            grid[0, 4] = new SourceGrid.Cells.ColumnHeader("单价");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 4]).AutomaticSortEnabled = false;

            grid[0, 5] = new SourceGrid.Cells.ColumnHeader("数量");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 5]).AutomaticSortEnabled = false;

            grid[0, 6] = new SourceGrid.Cells.ColumnHeader("单位");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 6]).AutomaticSortEnabled = false;

            grid[0, 7] = new SourceGrid.Cells.ColumnHeader("金额");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 7]).AutomaticSortEnabled = false;

            grid[0, 8] = new SourceGrid.Cells.ColumnHeader("服务员");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 8]).AutomaticSortEnabled = false;

            grid[0, 9] = new SourceGrid.Cells.ColumnHeader("设备");
            ((SourceGrid.Cells.ColumnHeader)grid[0, 9]).AutomaticSortEnabled = false;


            // The ten widths add up to 930 pixels, which fits inside the 975-pixel grid set in
            // InitializeComponent.
            grid.Columns[0].Width = 50;

            grid.Columns[1].Width = 160;

            grid.Columns[2].Width = 50;

            grid.Columns[3].Width = 220;

            grid.Columns[4].Width = 60;

            grid.Columns[5].Width = 50;


            grid.Columns[6].Width = 60;

            grid.Columns[7].Width = 60;

            grid.Columns[8].Width = 100;

            grid.Columns[9].Width = 120;

            ((SourceGrid.Cells.ColumnHeader)grid[0, 0]).View.BackColor = Color.SteelBlue;
            ((SourceGrid.Cells.ColumnHeader)grid[0, 0]).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
            ((SourceGrid.Cells.ColumnHeader)grid[0, 0]).View.Font = new System.Drawing.Font("宋体", 12F, FontStyle.Bold);
            // Runs last, so that the header, the columns and the selection style already exist
            // when rows are added.
            LoadData();
        }

        /// <summary>
        /// Reads the first table from LibDal.Menu.GetRecord(deskId) and uses its columns by index:
        /// 0 device, 2 waiter, 4 time, 5 name, 6 note, 7 quantity, 8 order key, 9 price, 10 unit.
        /// It always ends with RefreshTotal, so a null or empty result shows a total of "0".
        /// </summary>
        private void LoadData()
        {
            // When ds is not null, its first table is expected to exist, because the row count
            // check reads Tables[0] straight away.
            DataSet ds = LibDal.Menu.GetRecord(deskId);



            // Clears rows left from an earlier load but keeps the header row.
            if (grid.Rows.Count > 1)
                grid.Rows.RemoveRange(1, grid.Rows.Count - 1);

            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                // Rows are inserted at index 1 in data order, so the loop counter row matches the
                // 1-based position of each DataRow, and row equal to the table's row count marks
                // the last one.
                grid.Rows.InsertRange(1, ds.Tables[0].Rows.Count);

                int row = 1;

                // Each view object is shared by every cell it is assigned to. backgroundCell
                // centres columns 2 to 9, and backgroundCell4 left-aligns the time column.
                SourceGrid.Cells.Views.Cell backgroundCell = new SourceGrid.Cells.Views.Cell();

                backgroundCell.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
                backgroundCell.Font = new System.Drawing.Font("宋体", 12F);


                SourceGrid.Cells.Views.Cell backgroundCell1 = new SourceGrid.Cells.Views.Cell();
                backgroundCell1.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
                backgroundCell1.Font = new System.Drawing.Font("宋体", 12F);


                SourceGrid.Cells.Views.Cell backgroundCell4 = new SourceGrid.Cells.Views.Cell();
                backgroundCell4.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
                backgroundCell4.Font = new System.Drawing.Font("宋体", 12F);

                // These hold the first-row cells of the group still open. Their RowSpan is written
                // once the group closes.
                SourceGrid.Cells.Cell lMergeRows = null;
                SourceGrid.Cells.Cell lMenuName = null;
                SourceGrid.Cells.Cell lDeviceName = null;
                SourceGrid.Cells.Cell lWaiterName = null;

                DevAge.Drawing.BorderLine linne = new DevAge.Drawing.BorderLine(Color.DarkKhaki, 1);


                DevAge.Drawing.RectangleBorder lborder = new DevAge.Drawing.RectangleBorder(linne, linne);


                // One check box view with a 1-pixel DarkKhaki border and white on both even and
                // odd rows, shared by all check box cells.
                CheckBoxBackColorAlternate ceditor = new CheckBoxBackColorAlternate(Color.White, Color.White);
                ceditor.Border = (DevAge.Drawing.IBorder)lborder;


                // Key of the open group. It starts as an empty string, so the first row with a
                // non-empty key opens a group.
                string lcurmerge = "";
                int lcount = 1;
                int lrowspan = 0;
                int lsign = 1;

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    // Every row carries its order key, and the group's check box carries the same
                    // key. The totals and the payment match on it.
                    grid.Rows[row].Tag = dr[8].ToString();
                    grid.Rows[row].Height = 30;


                    // The name gains a bracketed note when dr[6] is not empty. Each "A" or "B"
                    // with four digits and a colon is removed from the note, and so is every "C:".
                    // For example "A0001:mild" becomes "(mild)".
                    grid[row, 3] = new SourceGrid.Cells.Cell(dr[5].ToString() + (dr[6].ToString() == "" ? "" : "(" + (new Regex(@"[AB][0-9]{4}\:")).Replace(dr[6].ToString(), "").Replace("C:", "") + ")"));
                    // Parsed with the current culture. A price of 3.0 shows as "3" and 12.5 shows
                    // as "12.5".
                    decimal dprice = decimal.Parse(dr[9].ToString());
                    grid[row, 4] = new SourceGrid.Cells.Cell(dprice.ToString("0.#"));
                    // Quantity is shown as the raw column text and parsed again only for the
                    // amount.
                    grid[row, 5] = new SourceGrid.Cells.Cell(dr[7].ToString());

                    grid[row, 6] = new SourceGrid.Cells.Cell(dr[10].ToString());
                    // Amount is price times quantity, so 12.5 × 2 gives "25". decimal.Parse throws
                    // if either column is not numeric.
                    grid[row, 7] = new SourceGrid.Cells.Cell((dprice * decimal.Parse(dr[7].ToString())).ToString("0.#"));


                    // The current row is counted before the key check, so the adjustments below
                    // take it off again when it starts a new group.
                    lrowspan++;

                    // Rows are grouped by dr[8], and a group only continues while the key matches
                    // the previous row, so rows of one order must arrive next to each other. Each
                    // time a key changes, the span counted so far is written back to the previous
                    // group's first row. For keys A,A,B the row 1 cells get RowSpan 2 and row 3
                    // starts a new group.
                    if (lcurmerge != dr[8].ToString() || row == ds.Tables[0].Rows.Count)
                    {
                        // On the last row the current row still belongs to the open group, so
                        // nothing is taken off. On any other row the new row starts a fresh group
                        // and is taken off the old group's count.
                        lrowspan -= row == ds.Tables[0].Rows.Count ? 0 : 1;

                        // When the last row starts a group of its own, it is not part of the
                        // previous span either. For keys A,A,B the count of 3 drops to 2.
                        if (row == ds.Tables[0].Rows.Count && lcurmerge != dr[8].ToString())
                        {
                            lrowspan--;
                        }
                        // On the first group all four anchors are still null, so no span is
                        // written.
                        if (lMergeRows != null)
                        {
                            lMergeRows.RowSpan = lrowspan;
                        }
                        if (lMenuName != null)
                        {
                            lMenuName.RowSpan = lrowspan;
                        }
                        if (lWaiterName != null)
                        {
                            lWaiterName.RowSpan = lrowspan;
                        }
                        if (lDeviceName != null)
                        {
                            lDeviceName.RowSpan = lrowspan;
                        }

                        // A new check box, time, waiter and device cell is only made for a row
                        // that starts a group. When the last row continues the open group, these
                        // cells stay null, so the anchor fields below are set to null.
                        if (row != ds.Tables[0].Rows.Count || (row == ds.Tables[0].Rows.Count && lcurmerge != dr[8].ToString()))
                        {
                            // Created already ticked, so the first total covers every order
                            // loaded.
                            SourceGrid.Cells.CheckBox check = new SourceGrid.Cells.CheckBox("", true);


                            check.Tag = dr[8].ToString();

                            grid[row, 0] = check;
                            // The handler only refreshes the total; the row argument is not used.
                            grid[row, 0].FindController<SourceGrid.Cells.Controllers.CheckBox>().CheckedChanged += RefreshTotalOnCheck(row);
                            // Time, waiter and device are written only on a group's first row. The
                            // other rows of the group leave these cells null, and the RowSpan
                            // covers them.
                            grid[row, 1] = new SourceGrid.Cells.Cell(dr[4].ToString());
                            grid[row, 8] = new SourceGrid.Cells.Cell(dr[2].ToString());
                            grid[row, 9] = new SourceGrid.Cells.Cell(dr[0].ToString());
                            // Both counters restart for the new order. lcount numbers the dishes
                            // within one order as 1, 2, 3.
                            lrowspan = 1;
                            lcount = 1;
                        }

                        lMergeRows = (SourceGrid.Cells.Cell)grid[row, 0];
                        lMenuName = (SourceGrid.Cells.Cell)grid[row, 1];

                        lWaiterName = (SourceGrid.Cells.Cell)grid[row, 8];
                        lDeviceName = (SourceGrid.Cells.Cell)grid[row, 9];

                        lsign++;
                        lcurmerge = dr[8].ToString();
                    }



                    // Written on every row, including a group's first row after lcount has been
                    // reset to 1.
                    grid[row, 2] = new SourceGrid.Cells.Cell(lcount.ToString());

                    // The null checks are needed because rows inside a group have no cells in
                    // columns 0, 1, 8 and 9.
                    if (grid[row, 0] != null)
                        grid[row, 0].View = ceditor;

                    if (grid[row, 1] != null)
                    {
                        grid[row, 1].View = backgroundCell4;
                    }


                    if (grid[row, 2] != null)
                    {
                        grid[row, 2].View = backgroundCell;
                    }

                    if (grid[row, 3] != null)
                    {
                        grid[row, 3].View = backgroundCell;
                    }
                    if (grid[row, 4] != null)
                    {
                        grid[row, 4].View = backgroundCell;
                    }
                    if (grid[row, 5] != null)
                    {
                        grid[row, 5].View = backgroundCell;
                    }

                    if (grid[row, 6] != null)
                    {
                        grid[row, 6].View = backgroundCell;
                    }
                    if (grid[row, 7] != null)
                    {
                        grid[row, 7].View = backgroundCell;
                    }
                    if (grid[row, 8] != null)
                    {
                        grid[row, 8].View = backgroundCell;
                    }
                    if (grid[row, 9] != null)
                    {
                        grid[row, 9].View = backgroundCell;
                    }


                    // Both counters advance for each DataRow, so the next row's number continues
                    // within the same order.
                    row++;
                    lcount++;
                }
            }
            RefreshTotal();
        }

        /// <summary>
        /// Wraps RefreshTotal in an EventHandler so it can be attached to the CheckedChanged event
        /// of each check box controller.
        /// </summary>
        private EventHandler RefreshTotalOnCheck(int row)
        {
            return delegate
            {
                RefreshTotal();
            };

        }

        /// <summary>
        /// 刷新应付金额
        /// </summary>
        private void RefreshTotal()
        {
            // Scans every row from the header down. Meeting a check box sets skey to its Tag when
            // ticked and to null when not, and that key carries over to the following rows until
            // the next check box. A row adds its column 7 amount only when its own Tag equals
            // skey. For example, a ticked order with amounts 10 and 5 followed by an unticked
            // order of 8 gives "15". The header row never matches because its Tag is null.
            decimal Dtotal = 0;
            string skey = null;

            for (int i = 0; i < grid.Rows.Count; i++)
            {
                if (grid[i, 0] != null && grid[i, 0] is SourceGrid.Cells.CheckBox)
                {
                    SourceGrid.Cells.CheckBox check = (SourceGrid.Cells.CheckBox)grid[i, 0];
                    skey = check.Checked.Value ? check.Tag.ToString() : null;
                }

                if (skey != null && grid.Rows[i].Tag != null && skey == grid.Rows[i].Tag.ToString())
                {
                    // This sums the shown one-decimal amount text rather than recomputing price
                    // times quantity.
                    Dtotal += decimal.Parse(grid[i, 7].DisplayText);
                }
            }

            // The box shows the total with at most one decimal, for example "12.5" or "12".
            // PayTotal keeps the full value.
            tYF.Text = Dtotal.ToString("0.#");
            // Pay compares the amount paid against this value and records it as the amount charged
            // when enough is paid.
            PayTotal = Dtotal;
        }

        /// <summary>
        /// 结帐按钮
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void button1_Click(object sender, EventArgs e)
        {
            // Same entry as Enter in tSF; the isPaying flag inside Pay blocks a second payment
            // from starting.
            Pay();
        }

        private bool isPaying = false;

        private void Pay()
        {
            // Both the pay button and Enter in the paid box call Pay. The message box and the
            // change dialog keep handling input while they are open, so this flag stops a second
            // payment from starting. Every exit below clears the flag again.
            if (isPaying)
                return;
            isPaying = true;

            // Whole units only, since tSF_KeyPress blocks the decimal point when typing.
            decimal DSF;
            // If parsing fails, for example on empty text, DSF stays 0 and the shortfall prompt is
            // shown.
            decimal.TryParse(tSF.Text, out DSF);


            // Distinct keys of the ticked orders, collected in grid order.
            ArrayList einorders = new ArrayList();

            string lpayData = "";
            string skey = null;
            // Uses the same carry-forward rule as RefreshTotal, so the item lines sent are exactly
            // the rows counted in the total.
            for (int i = 0; i < grid.Rows.Count; i++)
            {
                if (grid[i, 0] != null && grid[i, 0] is SourceGrid.Cells.CheckBox)
                {
                    SourceGrid.Cells.CheckBox check = (SourceGrid.Cells.CheckBox)grid[i, 0];
                    skey = check.Checked.Value ? check.Tag.ToString() : null;

                    if (skey != null && !einorders.Contains(skey))
                        einorders.Add(skey);
                }

                if (skey != null && grid.Rows[i].Tag != null && skey == grid.Rows[i].Tag.ToString())
                {
                    // Each row of a ticked order adds "name|price|qty|unit|amount", and rows are
                    // joined with "#". For example: "Rice|2|1|bowl|2#Tea|5|2|pot|10".
                    lpayData += (lpayData == "" ? "" : "#") + grid[i, 3].DisplayText + "|" + grid[i, 4].DisplayText + "|" + grid[i, 5].DisplayText + "|" + grid[i, 6].DisplayText + "|" + grid[i, 7].DisplayText;
                }
            }

            string[] lauthIds = new string[einorders.Count];

            // Nothing is recorded or printed when no order is ticked.
            if (einorders.Count == 0)
            {
                isPaying = false;
                return;
            }

            decimal lpayprice = 0;


            // With overpayment only the total is charged. With underpayment the amount paid is
            // charged, but only after confirmation. The default button is No, so a stray Enter
            // cancels.
            if (DSF >= PayTotal)
            {
                lpayprice = PayTotal;
            }
            else
            {
                // Shows the total, the amount paid and the shortfall. For a total of 100 with 80
                // paid, the shortfall shown is 20.
                if (MessageBox.Show("应付：" + PayTotal.ToString("0.#") + "\n实付：" + DSF.ToString("0.#")
                    + "\n差额：" + (PayTotal - DSF).ToString("0.#") + "\n确认继续吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Hand, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.No)
                {
                    // On No, focus returns to tSF with its text selected so the amount can be
                    // retyped at once.
                    this.ActiveControl = tSF;
                    tSF.SelectAll();
                    isPaying = false;
                    return;
                }
                lpayprice = DSF;
            }


            for (int i = 0; i < einorders.Count; i++)
            {
                lauthIds[i] = einorders[i].ToString();
            }


            // The server post and the change dialog follow only when this returns true. On false
            // only the flag is cleared and the dialog stays open.
            if (LibDal.Menu.AddPayRecord(deskId, PublicClass.LoginUser, lpayprice.ToString("0.#"), lauthIds))
            {

                // Read from the application settings, with a fixed local address used when the key
                // is absent.
                string lwebServer = ConfigurationManager.AppSettings["ElbeVioServiceAddress"];
                if (lwebServer == null)
                    lwebServer = "http://localhost:18098/";

                // rebate is the shown total minus the amount charged. For a total of 100 with 80
                // paid and confirmed, this gives rebate=20 and payable=80. For 120 paid, it gives
                // rebate=0 and payable=100. Because tYF holds the "0.#" text, the total here is
                // the rounded one.
                lwebServer += "Device?o=pay"
                    + "&fromname=" + Uri.EscapeDataString(deskName + " " + PublicClass.LoginUser)
                    + "&total=" + tYF.Text + "&rebate=" + (decimal.Parse(tYF.Text) - lpayprice).ToString()
                    + "&payable=" + lpayprice.ToString() + "&printnumber=" + T_print.Value.ToString();

                // The payment is already stored at this point. SendToWebServer turns any failure
                // into "0", and its result is not checked.
                SendToWebServer(lwebServer, "DATA=" + Uri.EscapeDataString(lpayData));


                // The change due is never negative. For 120 paid against 100, the change shown is
                // "20"; for any shortfall it is "0".
                FrmPayCash lFrm = new FrmPayCash(DSF - PayTotal < 0 ? "0" : (DSF - PayTotal).ToString("0.#"));

                // The form closes with OK only if the change dialog returns OK. Otherwise it stays
                // open even though the payment is already stored.
                if (lFrm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    this.Close();
                }
            }
            // Reached on both the success and the failure path of AddPayRecord.
            isPaying = false;
        }

        private void FrmPay_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Escape)
            {
                // Setting DialogResult on a modal form closes it. KeyPreview lets the form see
                // Escape and Shift before the focused control does.
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
            else if (e.KeyCode == Keys.ShiftKey)
            {
                // Shift jumps to the paid box and selects its text for retyping.
                tSF.Focus();
                tSF.SelectAll();
            }
        }

        private void tSF_KeyPress(object sender, KeyPressEventArgs e)
        {

            // Only digits and backspace (code 8) get through, so a decimal point cannot be typed
            // and the amount paid is keyed in whole units.
            if ((e.KeyChar >= '0' && e.KeyChar <= '9') || e.KeyChar == 8)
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

        /// <summary>
        /// Each time focus enters tSF, its whole text is selected so that typing replaces the old
        /// amount.
        /// </summary>
        private void tSF_Enter(object sender, EventArgs e)
        {
            tSF.SelectAll();
        }

        /// <summary>
        /// Enter in tSF pays. The form's own KeyDown sees the key first through KeyPreview but
        /// ignores Return.
        /// </summary>
        private void tSF_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
                Pay();
        }







        /// <summary>
        /// Focus goes to tSF at once, so the cashier can type the amount paid without clicking.
        /// </summary>
        private void FrmPay_Load(object sender, EventArgs e)
        {
            this.ActiveControl = tSF;

            // The settings file "cookies" sits next to the entry executable and holds "key=value"
            // lines. It is created with a print count of 1 if missing.
            string filePath = Path.Combine(new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName, "cookies");
            FileInfo lInfo = new FileInfo(filePath);
            if (!lInfo.Exists)
            {
                StreamWriter writer = new StreamWriter(lInfo.FullName);
                writer.WriteLine("PrintNumber=1");
                writer.Close();
            }

            // Stays "0" when no PrintNumber line exists, so T_print then shows 0.
            string lPrintNumber = "0";

            StreamReader reader = new StreamReader(lInfo.FullName);
            string lline = "";

            while ((lline = reader.ReadLine()) != null)
            {
                // Only the trimmed text before the first '=' is compared, and the value is read
                // just for the PrintNumber line.
                string[] arr = lline.Split('=');

                if (arr[0].Trim() == "PrintNumber")
                {
                    lPrintNumber = arr[1].Trim();
                    // The first PrintNumber line wins if the file holds more than one.
                    break;
                }
            }
            // T_print accepts only 0 to 5. A stored value outside that range, or one that is not
            // an integer, throws here.
            T_print.Value = int.Parse(lPrintNumber);
            reader.Close();
            // Set only after the stored value is loaded, so the ValueChanged raised by loading
            // does not write the file back.
            isFirst = false;

        }
        /// <summary>
        /// Posts the body as UTF-8 form data and returns the response text, or "0" on any
        /// exception.
        /// </summary>
        public static string SendToWebServer(string url, string data)
        {
            // Pay passes a body already shaped as "DATA=" plus escaped text. A null body is sent
            // as empty.
            try
            {
                string result = "";
                WebClient wc = new WebClient();

                string newdata = data == null ? "" : data;
                byte[] DataPost = Encoding.UTF8.GetBytes(newdata);
                wc.Headers.Add("Content-Type", "application/x-www-form-urlencoded");
                wc.Headers.Add("ContentLength", DataPost.Length.ToString());
                // Blocks the calling thread until the server answers or fails. From Pay, that is
                // the dialog's own UI thread.
                byte[] DataReturn = wc.UploadData(url, "POST", DataPost);
                // The reply is decoded as UTF-8, whatever encoding the server declares.
                result = Encoding.UTF8.GetString(DataReturn);
                return result;
            }
            catch (Exception)
            {
                return "0";
            }


        }

        /// <summary>
        /// Check box view whose background depends on the row: even rows get the first colour and
        /// odd rows the second. This dialog passes white for both.
        /// </summary>
        private class CheckBoxBackColorAlternate : SourceGrid.Cells.Views.CheckBox
        {
            private DevAge.Drawing.VisualElements.IVisualElement mFirstBackground;
            private DevAge.Drawing.VisualElements.IVisualElement mSecondBackground;

            public CheckBoxBackColorAlternate(Color firstColor, Color secondColor)
            {
                FirstBackground = new DevAge.Drawing.VisualElements.BackgroundSolid(firstColor);
                SecondBackground = new DevAge.Drawing.VisualElements.BackgroundSolid(secondColor);
            }

            public DevAge.Drawing.VisualElements.IVisualElement FirstBackground
            {
                get { return mFirstBackground; }
                set { mFirstBackground = value; }
            }

            public DevAge.Drawing.VisualElements.IVisualElement SecondBackground
            {
                get { return mSecondBackground; }
                set { mSecondBackground = value; }
            }

            protected override void PrepareView(SourceGrid.CellContext context)
            {
                // The base view is prepared first so that the background chosen below replaces the
                // one it set.
                base.PrepareView(context);

                // IEEERemainder gives 0 for even rows and ±1 for odd ones. Row 4 gives 0 and takes
                // the first colour, while row 3 gives 3 − 2×2 = −1 and takes the second.
                if (Math.IEEERemainder(context.Position.Row, 2) == 0)
                    base.Background = FirstBackground;
                else
                    base.Background = SecondBackground;
            }
        }
        private void T_print_ValueChanged(object sender, EventArgs e)
        {
            // Lines with other keys are kept as they are. The PrintNumber line is dropped and a
            // new one is written at the end.
            if (!isFirst)
            {
                string filePath = Path.Combine(new FileInfo(Assembly.GetEntryAssembly().Location).DirectoryName, "cookies");
                FileInfo lInfo = new FileInfo(filePath);
                // A missing file is recreated holding only the new PrintNumber line.
                if (!lInfo.Exists)
                {
                    StreamWriter writer = new StreamWriter(lInfo.FullName);
                    writer.WriteLine("PrintNumber=" + T_print.Value);
                    writer.Close();
                    return;
                }

                StreamReader reader = new StreamReader(lInfo.FullName);
                string lline = "";

                ArrayList arry = new ArrayList();
                while ((lline = reader.ReadLine()) != null)
                {
                    string[] arr = lline.Split('=');

                    // Every PrintNumber line is dropped, duplicates included, and each other line
                    // is kept as it was.
                    if (arr[0].Trim() != "PrintNumber")
                    {
                        arry.Add(lline);
                    }
                }
                arry.Add("PrintNumber=" + T_print.Value);

                reader.Close();
                // The file is deleted and rewritten in full. "A=1", "PrintNumber=2", "B=3" with a
                // new value of 4 becomes "A=1", "B=3", "PrintNumber=4".
                lInfo.Delete();

                StreamWriter writer1 = new StreamWriter(lInfo.FullName);
                for (int i = 0; i < arry.Count; i++)
                {
                    writer1.WriteLine(arry[i].ToString());
                }

                writer1.Close();

            }
        }
    }
}
