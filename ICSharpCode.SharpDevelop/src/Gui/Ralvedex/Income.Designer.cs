#pragma warning disable 1591

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    partial class Income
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Income));
            this.grid = new SourceGrid.Grid();
            this.pButton = new RibbonStyle.RibbonPanel();
            this.Button_Select = new RibbonStyle.RibbonButton();
            this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
            this.Cdevice = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Dtime = new System.Windows.Forms.DateTimePicker();
            this.Ltime = new System.Windows.Forms.Label();
            this.pButton.SuspendLayout();
            this.ribbonPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(3, 107);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new System.Drawing.Size(920, 422);
            this.grid.TabIndex = 27;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            this.grid.Paint += new System.Windows.Forms.PaintEventHandler(this.grid_Paint);
            // 
            // pButton
            // 
            this.pButton.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.pButton.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.pButton.Caption = "";
            this.pButton.Controls.Add(this.Button_Select);
            this.pButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pButton.Location = new System.Drawing.Point(0, 0);
            this.pButton.Name = "pButton";
            this.pButton.Opacity = 255;
            this.pButton.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pButton.Size = new System.Drawing.Size(926, 55);
            this.pButton.Speed = 8;
            this.pButton.TabIndex = 29;
            // 
            // Button_Select
            // 
            this.Button_Select.BackColor = System.Drawing.Color.Transparent;
            this.Button_Select.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Select.filename = null;
            this.Button_Select.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Button_Select.FlatAppearance.BorderSize = 0;
            this.Button_Select.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Button_Select.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Button_Select.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Select.folder = null;
            this.Button_Select.Image = ((System.Drawing.Image)(resources.GetObject("Button_Select.Image")));
            this.Button_Select.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Select.img = ((System.Drawing.Image)(resources.GetObject("Button_Select.img")));
            this.Button_Select.img_back = null;
            this.Button_Select.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Select.img_click")));
            this.Button_Select.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Select.img_on")));
            this.Button_Select.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.Button_Select.InfoComment = "";
            this.Button_Select.InfoImage = "";
            this.Button_Select.InfoTitle = "";
            this.Button_Select.Location = new System.Drawing.Point(3, 0);
            this.Button_Select.Name = "Button_Select";
            this.Button_Select.Size = new System.Drawing.Size(36, 52);
            this.Button_Select.TabIndex = 9;
            this.Button_Select.Text = "查询";
            this.Button_Select.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Select.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Button_Select.UseVisualStyleBackColor = true;
            this.Button_Select.Click += new System.EventHandler(this.But_Select_Click);
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.Caption = "";
            this.ribbonPanel1.Controls.Add(this.Cdevice);
            this.ribbonPanel1.Controls.Add(this.label1);
            this.ribbonPanel1.Controls.Add(this.Dtime);
            this.ribbonPanel1.Controls.Add(this.Ltime);
            this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonPanel1.Location = new System.Drawing.Point(0, 55);
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Opacity = 255;
            this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel1.Size = new System.Drawing.Size(926, 46);
            this.ribbonPanel1.Speed = 8;
            this.ribbonPanel1.TabIndex = 30;
            // 
            // Cdevice
            // 
            this.Cdevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cdevice.FormattingEnabled = true;
            this.Cdevice.Location = new System.Drawing.Point(269, 14);
            this.Cdevice.Name = "Cdevice";
            this.Cdevice.Size = new System.Drawing.Size(213, 20);
            this.Cdevice.TabIndex = 34;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(223, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(29, 12);
            this.label1.TabIndex = 33;
            this.label1.Text = "用户";
            // 
            // Dtime
            // 
            this.Dtime.Location = new System.Drawing.Point(58, 12);
            this.Dtime.Name = "Dtime";
            this.Dtime.Size = new System.Drawing.Size(144, 21);
            this.Dtime.TabIndex = 32;
            // 
            // Ltime
            // 
            this.Ltime.AutoSize = true;
            this.Ltime.BackColor = System.Drawing.Color.Transparent;
            this.Ltime.Location = new System.Drawing.Point(13, 18);
            this.Ltime.Name = "Ltime";
            this.Ltime.Size = new System.Drawing.Size(29, 12);
            this.Ltime.TabIndex = 31;
            this.Ltime.Text = "时间";
            // 
            // Income
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ribbonPanel1);
            this.Controls.Add(this.pButton);
            this.Controls.Add(this.grid);
            this.Name = "Income";
            this.Size = new System.Drawing.Size(926, 532);
            this.pButton.ResumeLayout(false);
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private SourceGrid.Grid grid;
        private RibbonStyle.RibbonPanel pButton;
        private RibbonStyle.RibbonPanel ribbonPanel1;
        private System.Windows.Forms.ComboBox Cdevice;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DateTimePicker Dtime;
        private System.Windows.Forms.Label Ltime;
        private RibbonStyle.RibbonButton Button_Select;
    }
}
#pragma warning restore 1591
