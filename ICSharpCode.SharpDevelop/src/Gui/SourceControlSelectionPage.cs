using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.SourceControl;
using Ranorex.Controls;
using Ranorex.Core.Instrumentation;

namespace ICSharpCode.SharpDevelop.Gui
{
    internal partial class SourceControlSelectionPage : WizardPageControl
    {
        public SourceControlSelectionPage(CommonOptions options) : base(options)
        {
            InitializeComponent();
            // Clears the shared choice, so Load checks the first provider unless a choice is set
            // again before Load runs.
            SourceControlService.SelectedWizardSourceControlInfo = null;
        }

        #region WizardPageControl
        public override bool CanFinish
        {
            get
            {
                return true;
            }
        }
        #endregion

        public ISourceControlInfo SelectedSourceInfo
        {
            get
            {
                foreach (Control control in panelSourceControls.Controls)
                {
                    RadioButton rb = control as RadioButton;
                    if (rb != null && rb.Checked)
                    {
                        // Tag holds the provider set in Load.
                        return (ISourceControlInfo)rb.Tag;
                    }
                }
                return null;
            }
        }

        private void SourceControlSelectionPage_Load(object sender, EventArgs e)
        {
            ClearRadioButtons();
            ISourceControlInfo selectedSourceControlInfo = SourceControlService.SelectedWizardSourceControlInfo;
            foreach (ISourceControlInfo sourceControlInfo in SourceControlService.SourceControlInfos)
            {
                RadioButton rb = GetNewRadioButton();
                rb.Tag = sourceControlInfo;
                rb.Text = sourceControlInfo.ShortName;
                rb.CheckedChanged += delegate { if (rb.Checked) SourceControlService.SelectedWizardSourceControlInfo = (ISourceControlInfo)rb.Tag; };
                // Only radio buttons sit in the panel after clearing, so rows stack 25 apart: with
                // two already added, the third goes at y = 25 + 2 * 25 = 75.
                int num = panelSourceControls.Controls.Count;
                int height = 25;
                if (num > 0)
                {
                    height += num * 25;
                }
                rb.Location = new Point(10, height);
                panelSourceControls.Controls.Add(rb);
                // Widens the page by the overflow: a 200-wide button in a 180-wide panel gives 200
                // + 15 - 180 = 35.
                int diff = (rb.Width + 15) - panelSourceControls.Width;
                if (diff > 0)
                {
                    Width += diff;
                }
                // Without an earlier choice the first provider is checked and becomes the choice,
                // so no later one is checked.
                if (selectedSourceControlInfo == null)
                {
                    selectedSourceControlInfo = sourceControlInfo;
                    rb.Checked = true;
                }
                else if (selectedSourceControlInfo == sourceControlInfo)
                {
                    rb.Checked = true;
                }
            }
        }

        private void ClearRadioButtons()
        {
            // Buttons are collected first so the collection isn't changed while it is enumerated.
            List<RadioButton> radioButtons = new List<RadioButton>();
            foreach (Control control in panelSourceControls.Controls)
            {
                RadioButton rb = control as RadioButton;
                if (rb != null)
                {
                    radioButtons.Add(rb);
                }
            }
            foreach (RadioButton radioButton in radioButtons)
            {
                panelSourceControls.Controls.Remove(radioButton);
            }
        }

        private RadioButton GetNewRadioButton()
        {
            // Each button gets its own copy of the template's font.
            var font = (Font)radioButtonTemp.Font.Clone();
            var rb = new RadioButton
                     {
                         AutoSize = true,
                         Font = font,
                         Location = new Point(10, 25),
                         Size = new Size(96, 19),
                         TabStop = true,
                         Text = "RadioButton",
                         UseVisualStyleBackColor = true
                     };
            return rb;
        }
    }
}
