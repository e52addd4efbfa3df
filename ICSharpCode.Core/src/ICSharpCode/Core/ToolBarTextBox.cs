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

        public ToolBarTextBox(Codon codon, object caller)
        {
            _codon = codon;
            _caller = caller;
            if (codon.Properties.Contains("class"))
            {
                _toolbarCommand = (ITextBoxCommand)codon.AddIn.CreateObject(codon.Properties["class"]);
                _toolbarCommand.Owner = this;
            }
            UpdateText();
        }

        /// <summary>
        /// Enter runs the command; it reads the text through its Owner, this text box.
        /// </summary>
        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter && _toolbarCommand != null)
            {
                _toolbarCommand.Run();
            }
        }

        public void UpdateStatus()
        {
            ConditionFailedAction action = _codon.GetFailedAction(_caller);
            Available = action != ConditionFailedAction.Exclude;
            Enabled = action != ConditionFailedAction.Disable;
        }

        public void UpdateText()
        {
            ToolTipText = _description = StringParser.Parse(_codon.Properties["tooltip"]);
        }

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
