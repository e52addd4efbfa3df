using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.SourceControl;
using Ranorex;
using Ranorex.Controls;
using Ranorex.Core.Instrumentation;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// The wizard form for the source control integration.
    /// </summary>
    partial class SourceControlWizard : WizardForm
    {
        /// <summary>
        /// Created on the first read of Instance and reused for every later read, so page state
        /// carries over between uses.
        /// </summary>
        private static SourceControlWizard instance;
        private readonly SourceControlSelectionPage selectionPage;
        
        /// <summary>
        ///  A list of all supported Source control system.
        /// </summary>
        public static IList<ISourceControlInfo> SourceControlInfos = new List<ISourceControlInfo>();

        /// <summary>
        /// Creates a new wizard form.
        /// </summary>
        /// <param name="page">The page to show.</param>
        /// <param name="properties">The options determining the behaviour of the recoding wizard.</param>
        public SourceControlWizard(SourceControlSelectionPage page, CommonOptions properties)
            : base(Ranorex.Controls.Properties.Resources.SourceControlWizardText, page, properties)
        {
            // Kept so the size handler and SelectionPage refer to the same page the base form
            // shows.
            selectionPage = page;
            selectionPage.SizeChanged += page_SizeChanged;
        }

        /// <summary>
        /// Gets the singleton instance of the wizard form.
        /// </summary>
        public static SourceControlWizard Instance
        {
            get
            {
                // Not locked, so two threads reading Instance at once could each build a form; use
                // it from the UI thread only.
                if (instance == null)
                {
                    instance = GetSourceWizardForm();
                }

                return instance;
            }
        }

        /// <summary>
        /// Gets a reference to the <see cref="SourceControlSelectionPage"/> used to create this wizard form.
        /// </summary>
        public SourceControlSelectionPage SelectionPage
        {
            get { return selectionPage; }
        }

        private void page_SizeChanged(object sender, EventArgs e)
        {
            // The page's left offset inside its parent is added so the form grows by the page's
            // full right edge, not just its width.
            int offset = selectionPage.Parent.Location.X;
            // Example: offset 12 and page width 400 give a form width of 427, leaving 15 pixels of
            // right margin.
            Width = offset + selectionPage.Width + 15;
        }

        private static SourceControlWizard GetSourceWizardForm()
        {
            // The page gets its own options object, separate from the form options set below.
            var selectionPage = new SourceControlSelectionPage(new CommonOptions(default(CommonOptions.Technologies)));
            var properties = new CommonOptions(default(CommonOptions.Technologies));
            properties.TopMost = true;
            properties.HiddenPrevButton = true;
            // With Previous and Next hidden, the finish button, relabelled by the next line, is
            // the only way forward.
            properties.HiddenNextButton = true;
            properties.FinishButtonText = Ranorex.Controls.Properties.Resources.SelectText;
            properties.HiddenLabelCommandLine = true;
            SourceControlWizard wizard = new SourceControlWizard(selectionPage,
                                            properties);
                       
            return wizard;
        }
    }
}
