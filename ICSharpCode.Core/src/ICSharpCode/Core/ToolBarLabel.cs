using System.Windows.Forms;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Toolbar label.
    /// </summary>
    public class ToolBarLabel : ToolStripLabel, IStatusUpdate
    {
        #region Fields...

        /// <summary>
        /// Caller, codon and command are stored per label for status updates.
        /// </summary>
        private object _caller;
        private Codon _codon;
        private ICommand _menuCommand;

        #endregion

        public ToolBarLabel(Codon codon, object caller)
        {
            _codon = codon;
            _caller = caller;
            UpdateText();
        }

        public void UpdateStatus()
        {
            ConditionFailedAction action = _codon.GetFailedAction(_caller);
            Available = action != ConditionFailedAction.Exclude;
            Enabled = action != ConditionFailedAction.Disable;
        }

        public void UpdateText()
        {
            Text = StringParser.Parse(_codon.Properties["label"]);
            ToolTipText = StringParser.Parse(_codon.Properties["tooltip"]);
        }

        /// <summary>
        /// Gets the caller.
        /// </summary>
        /// <value>The caller.</value>
        public object Caller
        {
            get { return this._caller; }
        }

        /// <summary>
        /// Gets whether the label is enabled.<br />
        /// Inherited from <see cref="IStatusUpdate"/>.
        /// </summary>
        public override bool Enabled
        {
            // Override only exposes the base value, so enabled state stays with ToolStripLabel.
            get => base.Enabled;
        }
    }
}
