using System.ComponentModel;

namespace ICSharpCode.SharpDevelop.Gui
{
    partial class SourceControlWizard
    {
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SourceControlWizard));
            this.SuspendLayout();
            
            resources.ApplyResources(this, "$this");
            this.Name = "SourceControlWizard";
            this.ResumeLayout(false);
        }
    }
}
