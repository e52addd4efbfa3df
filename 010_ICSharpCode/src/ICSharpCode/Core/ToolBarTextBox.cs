using System.Windows.Forms;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Toolbar textbox.
    /// </summary>
    public class ToolBarTextBox : ToolStripTextBox, IStatusUpdate
    {
        #region Fields...

        private object _caller;
        private Codon _codon;

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        private string _description = string.Empty;
        private ITextBoxCommand _toolbarCommand;

        #endregion

        /// <summary>
        /// Gets the caller.
        /// </summary>
        /// <value>The caller.</value>
        public object Caller
        {
            // Read-only, so the caller is fixed outside the public API.
            get => this._caller;
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get => _description;
            // Setting null is accepted and stored unchanged.
            set => _description = value;
        }

        /// <summary>
        /// Gets the command to use with this control.<br />
        /// This is the "toolbar" side of the command (equivalent to the WinForms "menu" side).
        /// </summary>
        public ITextBoxCommand MenuCommand
        {
            // Returns the stored command, null when none is assigned.
            get => _toolbarCommand;
        }

        /// <summary>
        /// Gets whether the text box is enabled.<br />
        /// Inherited from <see cref="IStatusUpdate"/>.
        /// </summary>
        public override bool Enabled
        {
            // Only exposes base behaviour; this override changes nothing about enablement.
            get => base.Enabled;
        }
    }
}
