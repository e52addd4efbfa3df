namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    partial class FrmPayDetail
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
            this.ribbonPanel2 = new RibbonStyle.RibbonPanel();
            this.grid = new SourceGrid.Grid();
            this.T_number = new DevAge.Windows.Forms.DevAgeNumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.ribbonPanel1.SuspendLayout();
            this.ribbonPanel2.SuspendLayout();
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
            this.ribbonPanel2.Controls.Add(this.grid);
            this.ribbonPanel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonPanel2.Location = new System.Drawing.Point(0, 3);
            this.ribbonPanel2.Name = "ribbonPanel2";
            this.ribbonPanel2.Opacity = 255;
            this.ribbonPanel2.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel2.Size = new System.Drawing.Size(981, 593);
            this.ribbonPanel2.Speed = 8;
            this.ribbonPanel2.TabIndex = 55;
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(2, 1);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new System.Drawing.Size(975, 592);
            this.grid.TabIndex = 53;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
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
            // FrmPayDetail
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
            this.Text = "详情";
            this.Load += new System.EventHandler(this.FrmPayDetail_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmPayDetail_KeyDown);
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel1.PerformLayout();
            this.ribbonPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.T_number)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private RibbonStyle.RibbonPanel ribbonPanel1;
        private DevAge.Windows.Forms.DevAgeNumericUpDown T_number;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cboState;
        internal System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
        private RibbonStyle.RibbonPanel ribbonPanel2;
        private SourceGrid.Grid grid;
    }
}
