namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    partial class DesktypeSetting
    {
        private System.ComponentModel.IContainer components;
        private SourceGrid.Grid grid;
        internal System.Windows.Forms.ImageList ImageList1;
        private RibbonStyle.RibbonPanel pButton;
        private RibbonStyle.RibbonButton Button_Clear;
        private RibbonStyle.RibbonButton Button_Cancel;
        private RibbonStyle.RibbonButton Button_Del;
        private RibbonStyle.RibbonButton Button_Save;
        private RibbonStyle.RibbonButton Button_Update;
        private RibbonStyle.RibbonButton Button_New;
        private RibbonStyle.RibbonPanel ribbonPanel1;
        internal System.Windows.Forms.TextBox T_Bh;
        internal System.Windows.Forms.Label Label1;
        internal System.Windows.Forms.TextBox T_Name;
        internal System.Windows.Forms.Label Label2;
        internal System.Windows.Forms.Label label3;
        private DevAge.Windows.Forms.DevAgeNumericUpDown T_order;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DesktypeSetting));
            this.grid = new SourceGrid.Grid();
            this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pButton = new RibbonStyle.RibbonPanel();
            this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
            this.T_Bh = new System.Windows.Forms.TextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.T_Name = new System.Windows.Forms.TextBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.Button_Clear = new RibbonStyle.RibbonButton();
            this.Button_Cancel = new RibbonStyle.RibbonButton();
            this.Button_Del = new RibbonStyle.RibbonButton();
            this.Button_Save = new RibbonStyle.RibbonButton();
            this.Button_Update = new RibbonStyle.RibbonButton();
            this.Button_New = new RibbonStyle.RibbonButton();
            this.T_order = new DevAge.Windows.Forms.DevAgeNumericUpDown();
            this.pButton.SuspendLayout();
            this.ribbonPanel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.T_order)).BeginInit();
            this.SuspendLayout();
            // 
            // grid
            // 
            this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.grid.EnableSort = true;
            this.grid.Location = new System.Drawing.Point(4, 121);
            this.grid.Name = "grid";
            this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
            this.grid.SelectionMode = SourceGrid.GridSelectionMode.Cell;
            this.grid.Size = new System.Drawing.Size(945, 411);
            this.grid.TabIndex = 2;
            this.grid.TabStop = true;
            this.grid.ToolTipText = "";
            this.grid.Click += new System.EventHandler(this.grid_Click);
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
            this.pButton.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.pButton.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.pButton.Caption = "";
            this.pButton.Controls.Add(this.Button_Clear);
            this.pButton.Controls.Add(this.Button_Cancel);
            this.pButton.Controls.Add(this.Button_Del);
            this.pButton.Controls.Add(this.Button_Save);
            this.pButton.Controls.Add(this.Button_Update);
            this.pButton.Controls.Add(this.Button_New);
            this.pButton.Dock = System.Windows.Forms.DockStyle.Top;
            this.pButton.Location = new System.Drawing.Point(0, 0);
            this.pButton.Name = "pButton";
            this.pButton.Opacity = 255;
            this.pButton.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.pButton.Size = new System.Drawing.Size(949, 55);
            this.pButton.Speed = 8;
            this.pButton.TabIndex = 28;
            // 
            // ribbonPanel1
            // 
            this.ribbonPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
            this.ribbonPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
            this.ribbonPanel1.Caption = "";
            this.ribbonPanel1.Controls.Add(this.T_order);
            this.ribbonPanel1.Controls.Add(this.label3);
            this.ribbonPanel1.Controls.Add(this.T_Bh);
            this.ribbonPanel1.Controls.Add(this.Label1);
            this.ribbonPanel1.Controls.Add(this.Label2);
            this.ribbonPanel1.Controls.Add(this.T_Name);
            this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.ribbonPanel1.Location = new System.Drawing.Point(0, 55);
            this.ribbonPanel1.Name = "ribbonPanel1";
            this.ribbonPanel1.Opacity = 255;
            this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.ribbonPanel1.Size = new System.Drawing.Size(949, 60);
            this.ribbonPanel1.Speed = 8;
            this.ribbonPanel1.TabIndex = 29;
            // 
            // T_Bh
            // 
            this.T_Bh.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.T_Bh.Location = new System.Drawing.Point(109, 17);
            this.T_Bh.MaxLength = 6;
            this.T_Bh.Name = "T_Bh";
            this.T_Bh.ReadOnly = true;
            this.T_Bh.Size = new System.Drawing.Size(48, 21);
            this.T_Bh.TabIndex = 33;
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.BackColor = System.Drawing.Color.Transparent;
            this.Label1.Location = new System.Drawing.Point(7, 20);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(89, 12);
            this.Label1.TabIndex = 32;
            this.Label1.Text = "编号(自动生成)";
            // 
            // T_Name
            // 
            this.T_Name.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.T_Name.Location = new System.Drawing.Point(242, 17);
            this.T_Name.MaxLength = 50;
            this.T_Name.Name = "T_Name";
            this.T_Name.ReadOnly = true;
            this.T_Name.Size = new System.Drawing.Size(144, 21);
            this.T_Name.TabIndex = 34;
            // 
            // Label2
            // 
            this.Label2.AutoSize = true;
            this.Label2.BackColor = System.Drawing.Color.Transparent;
            this.Label2.Location = new System.Drawing.Point(173, 21);
            this.Label2.Name = "Label2";
            this.Label2.Size = new System.Drawing.Size(53, 12);
            this.Label2.TabIndex = 31;
            this.Label2.Text = "分区名称";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(400, 22);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(41, 12);
            this.label3.TabIndex = 35;
            this.label3.Text = "排序号";
            // 
            // Button_Clear
            // 
            this.Button_Clear.BackColor = System.Drawing.Color.Transparent;
            this.Button_Clear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Clear.filename = null;
            this.Button_Clear.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Clear.FlatAppearance.BorderSize = 0;
            this.Button_Clear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Clear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Clear.folder = null;
            this.Button_Clear.Image = ((System.Drawing.Image)(resources.GetObject("Button_Clear.Image")));
            this.Button_Clear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Button_Clear.img = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img")));
            this.Button_Clear.img_back = null;
            this.Button_Clear.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img_click")));
            this.Button_Clear.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img_on")));
            this.Button_Clear.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.Button_Clear.InfoComment = "";
            this.Button_Clear.InfoImage = "";
            this.Button_Clear.InfoTitle = "";
            this.Button_Clear.Location = new System.Drawing.Point(198, -1);
            this.Button_Clear.Name = "Button_Clear";
            this.Button_Clear.Size = new System.Drawing.Size(36, 52);
            this.Button_Clear.TabIndex = 13;
            this.Button_Clear.Text = "清空";
            this.Button_Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Button_Clear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Button_Clear.UseVisualStyleBackColor = true;
            this.Button_Clear.Click += new System.EventHandler(this.But_Clear_Click);
            // 
            // Button_Cancel
            // 
            this.Button_Cancel.BackColor = System.Drawing.Color.Transparent;
            this.Button_Cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Cancel.filename = null;
            this.Button_Cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Cancel.FlatAppearance.BorderSize = 0;
            this.Button_Cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Cancel.folder = null;
            this.Button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.Image")));
            this.Button_Cancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Cancel.img = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img")));
            this.Button_Cancel.img_back = null;
            this.Button_Cancel.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img_click")));
            this.Button_Cancel.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img_on")));
            this.Button_Cancel.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.Button_Cancel.InfoComment = "";
            this.Button_Cancel.InfoImage = "";
            this.Button_Cancel.InfoTitle = "";
            this.Button_Cancel.Location = new System.Drawing.Point(159, -1);
            this.Button_Cancel.Name = "Button_Cancel";
            this.Button_Cancel.Size = new System.Drawing.Size(36, 52);
            this.Button_Cancel.TabIndex = 12;
            this.Button_Cancel.Text = "取消";
            this.Button_Cancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Cancel.UseVisualStyleBackColor = true;
            this.Button_Cancel.Click += new System.EventHandler(this.But_Cancel_Click);
            // 
            // Button_Del
            // 
            this.Button_Del.BackColor = System.Drawing.Color.Transparent;
            this.Button_Del.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Del.filename = null;
            this.Button_Del.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Del.FlatAppearance.BorderSize = 0;
            this.Button_Del.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Del.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Del.folder = null;
            this.Button_Del.Image = ((System.Drawing.Image)(resources.GetObject("Button_Del.Image")));
            this.Button_Del.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Del.img = ((System.Drawing.Image)(resources.GetObject("Button_Del.img")));
            this.Button_Del.img_back = null;
            this.Button_Del.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Del.img_click")));
            this.Button_Del.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Del.img_on")));
            this.Button_Del.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.Button_Del.InfoComment = "";
            this.Button_Del.InfoImage = "";
            this.Button_Del.InfoTitle = "";
            this.Button_Del.Location = new System.Drawing.Point(120, -1);
            this.Button_Del.Name = "Button_Del";
            this.Button_Del.Size = new System.Drawing.Size(36, 52);
            this.Button_Del.TabIndex = 11;
            this.Button_Del.Text = "删除";
            this.Button_Del.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Del.UseVisualStyleBackColor = true;
            this.Button_Del.Click += new System.EventHandler(this.But_Del_Click);
            // 
            // Button_Save
            // 
            this.Button_Save.BackColor = System.Drawing.Color.Transparent;
            this.Button_Save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Save.filename = null;
            this.Button_Save.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Save.FlatAppearance.BorderSize = 0;
            this.Button_Save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Save.folder = null;
            this.Button_Save.Image = ((System.Drawing.Image)(resources.GetObject("Button_Save.Image")));
            this.Button_Save.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Save.img = ((System.Drawing.Image)(resources.GetObject("Button_Save.img")));
            this.Button_Save.img_back = null;
            this.Button_Save.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Save.img_click")));
            this.Button_Save.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Save.img_on")));
            this.Button_Save.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.Button_Save.InfoComment = "";
            this.Button_Save.InfoImage = "";
            this.Button_Save.InfoTitle = "";
            this.Button_Save.Location = new System.Drawing.Point(81, -1);
            this.Button_Save.Name = "Button_Save";
            this.Button_Save.Size = new System.Drawing.Size(36, 52);
            this.Button_Save.TabIndex = 10;
            this.Button_Save.Text = "保存";
            this.Button_Save.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Save.UseVisualStyleBackColor = true;
            this.Button_Save.Click += new System.EventHandler(this.But_Save_Click);
            // 
            // Button_Update
            // 
            this.Button_Update.BackColor = System.Drawing.Color.Transparent;
            this.Button_Update.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_Update.filename = null;
            this.Button_Update.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Update.FlatAppearance.BorderSize = 0;
            this.Button_Update.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Update.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_Update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_Update.folder = null;
            this.Button_Update.Image = ((System.Drawing.Image)(resources.GetObject("Button_Update.Image")));
            this.Button_Update.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_Update.img = ((System.Drawing.Image)(resources.GetObject("Button_Update.img")));
            this.Button_Update.img_back = null;
            this.Button_Update.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Update.img_click")));
            this.Button_Update.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Update.img_on")));
            this.Button_Update.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.Button_Update.InfoComment = "";
            this.Button_Update.InfoImage = "";
            this.Button_Update.InfoTitle = "";
            this.Button_Update.Location = new System.Drawing.Point(42, -1);
            this.Button_Update.Name = "Button_Update";
            this.Button_Update.Size = new System.Drawing.Size(36, 52);
            this.Button_Update.TabIndex = 9;
            this.Button_Update.Text = "修改";
            this.Button_Update.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_Update.UseVisualStyleBackColor = true;
            this.Button_Update.Click += new System.EventHandler(this.But_Update_Click);
            // 
            // Button_New
            // 
            this.Button_New.BackColor = System.Drawing.Color.Transparent;
            this.Button_New.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.Button_New.filename = null;
            this.Button_New.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_New.FlatAppearance.BorderSize = 0;
            this.Button_New.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_New.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
            this.Button_New.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.Button_New.folder = null;
            this.Button_New.Image = ((System.Drawing.Image)(resources.GetObject("Button_New.Image")));
            this.Button_New.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.Button_New.img = ((System.Drawing.Image)(resources.GetObject("Button_New.img")));
            this.Button_New.img_back = null;
            this.Button_New.img_click = ((System.Drawing.Image)(resources.GetObject("Button_New.img_click")));
            this.Button_New.img_on = ((System.Drawing.Image)(resources.GetObject("Button_New.img_on")));
            this.Button_New.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
            this.Button_New.InfoComment = "";
            this.Button_New.InfoImage = "";
            this.Button_New.InfoTitle = "";
            this.Button_New.Location = new System.Drawing.Point(3, -1);
            this.Button_New.Name = "Button_New";
            this.Button_New.Size = new System.Drawing.Size(36, 52);
            this.Button_New.TabIndex = 8;
            this.Button_New.Text = "新增";
            this.Button_New.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            this.Button_New.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.Button_New.UseVisualStyleBackColor = true;
            this.Button_New.Click += new System.EventHandler(this.But_New_Click);
            // 
            // T_order
            // 
            this.T_order.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            this.T_order.Location = new System.Drawing.Point(448, 17);
            this.T_order.Maximum = new decimal(new int[] {
            88888888,
            0,
            0,
            0});
            this.T_order.Name = "T_order";
            this.T_order.ReadOnly = true;
            this.T_order.Size = new System.Drawing.Size(58, 21);
            this.T_order.TabIndex = 48;
            this.T_order.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // DesktypeSetting
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.ribbonPanel1);
            this.Controls.Add(this.pButton);
            this.Controls.Add(this.grid);
            this.Name = "DesktypeSetting";
            this.Size = new System.Drawing.Size(949, 535);
            this.Load += new System.EventHandler(this.DesktypeSetting_Load);
            this.pButton.ResumeLayout(false);
            this.ribbonPanel1.ResumeLayout(false);
            this.ribbonPanel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.T_order)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
