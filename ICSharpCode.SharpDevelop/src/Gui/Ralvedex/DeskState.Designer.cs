namespace ICSharpCode.SharpDevelop.Gui.Ralvedex {
    partial class DeskState {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DeskState));
            this.grid = new SourceGrid.Grid();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pButton = new RibbonStyle.RibbonPanel();
            this.ribbonButton2 = new RibbonStyle.RibbonButton();
            this.ribbonButton1 = new RibbonStyle.RibbonButton();
            this.Button_Pay = new RibbonStyle.RibbonButton();
            this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
            this.cboState = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cboType = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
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
            this.grid.Location = new System.Drawing.Point(4, 118);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
            this.grid.Size = new System.Drawing.Size(945, 414);
            this.grid.TabIndex = 2;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.grid.DoubleClick += new System.EventHandler(this.grid_DoubleClick);
            this.grid.Click += new System.EventHandler(this.grid_Click);
            this.grid.Resize += new System.EventHandler(this.grid_Resize);
            // 
            // ImageList1
            // 
            this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
            this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.ImageList1.Images.SetKeyName(0, "");
            this.ImageList1.Images.SetKeyName(1, "");
            this.ImageList1.Images.SetKeyName(2, "");
            // 
            // pButton
            // 
            this.pButton.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.pButton.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.pButton.Caption = "";
            this.pButton.Controls.Add(this.ribbonButton2);
            this.pButton.Controls.Add(this.ribbonButton1);
            this.pButton.Controls.Add(this.Button_Pay);
            this.pButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pButton.Location = new System.Drawing.Point(0, 0);
            this.pButton.Name = "pButton";
            this.pButton.Opacity = 255;
            this.pButton.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pButton.Size = new System.Drawing.Size(949, 55);
            this.pButton.Speed = 8;
            this.pButton.TabIndex = 28;
            // 
            // ribbonButton2
            // 
            this.ribbonButton2.BackColor = System.Drawing.Color.Transparent;
            this.ribbonButton2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ribbonButton2.filename = null;
            this.ribbonButton2.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonButton2.FlatAppearance.BorderSize = 0;
            this.ribbonButton2.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonButton2.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonButton2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonButton2.folder = null;
            this.ribbonButton2.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.Image")));
            this.ribbonButton2.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ribbonButton2.img = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.img")));
            this.ribbonButton2.img_back = null;
            this.ribbonButton2.img_click = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.img_click")));
            this.ribbonButton2.img_on = ((System.Drawing.Image)(resources.GetObject("ribbonButton2.img_on")));
            this.ribbonButton2.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.ribbonButton2.InfoComment = "";
            this.ribbonButton2.InfoImage = "";
            this.ribbonButton2.InfoTitle = "";
            this.ribbonButton2.Location = new System.Drawing.Point(4, 0);
            this.ribbonButton2.Name = "ribbonButton2";
            this.ribbonButton2.Size = new System.Drawing.Size(36, 52);
            this.ribbonButton2.TabIndex = 15;
            this.ribbonButton2.Text = "刷新";
            this.ribbonButton2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ribbonButton2.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ribbonButton2.UseVisualStyleBackColor = true;
            this.ribbonButton2.Click += new System.EventHandler(this.ribbonButton2_Click);
            // 
            // ribbonButton1
            // 
            this.ribbonButton1.BackColor = System.Drawing.Color.Transparent;
            this.ribbonButton1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ribbonButton1.filename = null;
            this.ribbonButton1.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonButton1.FlatAppearance.BorderSize = 0;
            this.ribbonButton1.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonButton1.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.ribbonButton1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.ribbonButton1.folder = null;
            this.ribbonButton1.Image = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.Image")));
            this.ribbonButton1.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.ribbonButton1.img = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.img")));
            this.ribbonButton1.img_back = null;
            this.ribbonButton1.img_click = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.img_click")));
            this.ribbonButton1.img_on = ((System.Drawing.Image)(resources.GetObject("ribbonButton1.img_on")));
            this.ribbonButton1.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.ribbonButton1.InfoComment = "";
            this.ribbonButton1.InfoImage = "";
            this.ribbonButton1.InfoTitle = "";
            this.ribbonButton1.Location = new System.Drawing.Point(46, 0);
            this.ribbonButton1.Name = "ribbonButton1";
            this.ribbonButton1.Size = new System.Drawing.Size(36, 52);
            this.ribbonButton1.TabIndex = 14;
            this.ribbonButton1.Text = "状态";
            this.ribbonButton1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ribbonButton1.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.ribbonButton1.UseVisualStyleBackColor = true;
            this.ribbonButton1.Click += new System.EventHandler(this.ribbonButton1_Click);
            // 
            // Button_Pay
            // 
            this.Button_Pay.BackColor = System.Drawing.Color.Transparent;
            this.Button_Pay.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Pay.filename = null;
            this.Button_Pay.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Button_Pay.FlatAppearance.BorderSize = 0;
            this.Button_Pay.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Button_Pay.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.Button_Pay.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Pay.folder = null;
            this.Button_Pay.Image = ((System.Drawing.Image)(resources.GetObject("Button_Pay.Image")));
            this.Button_Pay.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Pay.img = ((System.Drawing.Image)(resources.GetObject("Button_Pay.img")));
            this.Button_Pay.img_back = null;
            this.Button_Pay.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Pay.img_click")));
            this.Button_Pay.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Pay.img_on")));
            this.Button_Pay.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.Button_Pay.InfoComment = "";
            this.Button_Pay.InfoImage = "";
            this.Button_Pay.InfoTitle = "";
            this.Button_Pay.Location = new System.Drawing.Point(87, 0);
            this.Button_Pay.Name = "Button_Pay";
            this.Button_Pay.Size = new System.Drawing.Size(36, 52);
            this.Button_Pay.TabIndex = 10;
            this.Button_Pay.Text = "结帐";
            this.Button_Pay.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Pay.UseVisualStyleBackColor = true;
            this.Button_Pay.Click += new System.EventHandler(this.Button_Pay_Click);
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
            this.ribbonPanel1.Caption = "";
            this.ribbonPanel1.Controls.Add(this.cboState);
            this.ribbonPanel1.Controls.Add(this.label1);
            this.ribbonPanel1.Controls.Add(this.cboType);
            this.ribbonPanel1.Controls.Add(this.label4);
            this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonPanel1.Location = new System.Drawing.Point(0, 55);
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Opacity = 255;
            this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel1.Size = new System.Drawing.Size(949, 57);
            this.ribbonPanel1.Speed = 8;
            this.ribbonPanel1.TabIndex = 29;
            // 
            // cboState
            // 
            this.cboState.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.cboState.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboState.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboState.FormattingEnabled = true;
            this.cboState.Items.AddRange(new object[] {
            "全部",
            "空闲",
            "使用",
            "预订"});
            this.cboState.Location = new System.Drawing.Point(395, 15);
            this.cboState.Name = "cboState";
            this.cboState.Size = new System.Drawing.Size(194, 29);
            this.cboState.TabIndex = 40;
            this.cboState.SelectedIndexChanged += new System.EventHandler(this.cboState_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.Location = new System.Drawing.Point(329, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 21);
            this.label1.TabIndex = 39;
            this.label1.Text = "状态";
            // 
            // cboType
            // 
            this.cboType.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.cboType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cboType.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.cboType.FormattingEnabled = true;
            this.cboType.Location = new System.Drawing.Point(82, 15);
            this.cboType.Name = "cboType";
            this.cboType.Size = new System.Drawing.Size(194, 29);
            this.cboType.TabIndex = 38;
            this.cboType.SelectedIndexChanged += new System.EventHandler(this.cboType_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("宋体", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label4.Location = new System.Drawing.Point(16, 18);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(52, 21);
            this.label4.TabIndex = 36;
            this.label4.Text = "分区";
            // 
            // timer1
            // 
            this.timer1.Interval = 1500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // DeskState
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ribbonPanel1);
            this.Controls.Add(this.pButton);
            this.Controls.Add(this.grid);
            this.Name = "DeskState";
            this.Size = new System.Drawing.Size(949, 535);
            this.Load += new System.EventHandler(this.DeskState_Load);
            this.pButton.ResumeLayout(false);
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel1.PerformLayout();
            this.ResumeLayout(false);

        }
        private SourceGrid.Grid grid;
        internal System.Windows.Forms.ImageList ImageList1;
        private RibbonStyle.RibbonPanel pButton;
        private RibbonStyle.RibbonButton Button_Pay;
        private RibbonStyle.RibbonPanel ribbonPanel1;
        private System.Windows.Forms.ComboBox cboType;
        internal System.Windows.Forms.Label label4;
        private RibbonStyle.RibbonButton ribbonButton1;
        private RibbonStyle.RibbonButton ribbonButton2;
        private System.Windows.Forms.ComboBox cboState;
        internal System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer timer1;
        #endregion
    }
}
