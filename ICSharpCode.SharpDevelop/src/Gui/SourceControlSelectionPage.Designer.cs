namespace ICSharpCode.SharpDevelop.Gui
{
    partial class SourceControlSelectionPage
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceControlSelectionPage));
            this.labelSourceControl = new System.Windows.Forms.Label();
            this.radioButtonTemp = new System.Windows.Forms.RadioButton();
            this.panelSourceControls = new System.Windows.Forms.Panel();
            this.SuspendLayout();
            // 
            // labelSourceControl
            // 
            resources.ApplyResources(this.labelSourceControl, "labelSourceControl");
            this.labelSourceControl.Name = "labelSourceControl";
            // 
            // radioButtonTemp
            // 
            resources.ApplyResources(this.radioButtonTemp, "radioButtonTemp");
            this.radioButtonTemp.Checked = true;
            this.radioButtonTemp.Name = "radioButtonTemp";
            this.radioButtonTemp.TabStop = true;
            this.radioButtonTemp.UseVisualStyleBackColor = true;
            // 
            // panelSourceControls
            // 
            resources.ApplyResources(this.panelSourceControls, "panelSourceControls");
            this.panelSourceControls.Name = "panelSourceControls";
            // 
            // SourceControlSelectionPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelSourceControls);
            this.Controls.Add(this.radioButtonTemp);
            this.Controls.Add(this.labelSourceControl);
            this.Name = "SourceControlSelectionPage";
            this.Load += new System.EventHandler(this.SourceControlSelectionPage_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label labelSourceControl;
        private System.Windows.Forms.RadioButton radioButtonTemp;
        private System.Windows.Forms.Panel panelSourceControls;
    }
}
