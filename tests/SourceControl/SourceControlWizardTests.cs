using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.SourceControl;
using Xunit;

namespace Tests.SourceControl
{
    public class SourceControlWizardTests
    {
        class Info : ISourceControlInfo
        {
            public string ShortName { get; set; }
        }

        static readonly Info first = new Info { ShortName = "first" };
        static readonly Info second = new Info { ShortName = "second" };

        static SourceControlWizard Open()
        {
            SourceControlService.SourceControlInfos.Clear();
            SourceControlService.SourceControlInfos.Add(first);
            SourceControlService.SourceControlInfos.Add(second);
            SourceControlWizard wizard = SourceControlWizard.Instance;
            wizard.Show();
            return wizard;
        }

        static RadioButton[] RadioButtons(SourceControlWizard wizard)
        {
            return wizard.SelectionPage.Controls.OfType<Panel>().Single().Controls.OfType<RadioButton>().ToArray();
        }

        [Fact]
        public void ChoosingAProviderHandsItBackAndWritesItToTheService()
        {
            SourceControlWizard wizard = Open();
            try
            {
                RadioButton[] buttons = RadioButtons(wizard);
                Assert.Equal(new[] { "first", "second" }, buttons.Select(b => b.Text));
                Assert.True(buttons[0].Checked);

                buttons[1].Checked = true;

                Assert.Same(second, wizard.SelectionPage.SelectedSourceInfo);
                Assert.Same(second, SourceControlService.SelectedWizardSourceControlInfo);
            }
            finally
            {
                wizard.Close();
            }
        }
    }
}
