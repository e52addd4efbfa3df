using System;
using System.Collections;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// A pad declared in the add-in tree by &lt;Pad id class title/&gt;. The pad's object (a
    /// WinForms Control of the named class) is made the first time the pad is shown.
    /// </summary>
    public class PadDescriptor
    {
        readonly Codon codon;
        Control padContent;

        public PadDescriptor(Codon codon)
        {
            this.codon = codon;
        }

        public string Class
        {
            get { return codon.Properties["class"]; }
        }

        public string Title
        {
            get { return StringParser.Parse(codon.Properties["title"]); }
        }

        /// <summary>
        /// The pad's control, made on first use; null when the class cannot be made.
        /// </summary>
        public Control PadContent
        {
            get
            {
                if (padContent == null)
                {
                    padContent = codon.AddIn.CreateObject(Class) as Control;
                }
                return padContent;
            }
        }

        /// <summary>
        /// Shows the pad in the workbench's pad area and puts it in front of the other pads.
        /// </summary>
        public void BringPadToFront()
        {
            WpfWorkbench workbench = WorkbenchSingleton.Workbench as WpfWorkbench;
            if (workbench != null)
            {
                workbench.ShowPad(this);
            }
        }
    }

    /// <summary>
    /// &lt;Pad&gt; codons: builds their <see cref="PadDescriptor"/>; the add-in file registers it.
    /// </summary>
    public class PadDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return false; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new PadDescriptor(codon);
        }
    }
}
