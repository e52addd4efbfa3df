using System.Windows.Forms;
using System.Drawing;
using System.Collections;
using Selronex.ImageResourceLib;

namespace ICSharpCode.Core
{
    /// <summary>
    /// A toolbar button with drop down menu.
    /// </summary>
    public class ToolBarSplitButton : ToolStripSplitButton, IStatusUpdate
    {
        #region Fields...

        private object _caller;
        private Codon _codon;
        /// <summary>
        /// Untyped list of drop-down entries.
        /// </summary>
        private ArrayList _subItems;

        ICommand _menuCommand;
        Image _enabledImage;
        /// <summary>
        /// Separate images for the enabled and disabled appearance.
        /// </summary>
        Image _disabledImage;

        /// <summary>
        /// Both sections start disabled, so the whole control begins disabled until one of them is
        /// enabled.
        /// </summary>
        bool _buttonEnabled = false;
        bool _dropDownEnabled = false;

        #endregion

        public ToolBarSplitButton(Codon codon, object caller, ArrayList subItems)
        {
            _codon = codon;
            _caller = caller;
            _subItems = subItems;
            if (subItems != null)
            {
                foreach (object item in subItems)
                {
                    if (item is ToolStripItem)
                        DropDownItems.Add((ToolStripItem)item);
                }
            }
            if (codon.Properties.Contains("icon"))
            {
                _enabledImage = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["icon"]));
                _disabledImage = _enabledImage == null ? null : ToolStripRenderer.CreateDisabledImage(_enabledImage);
            }
            UpdateStatus();
            UpdateText();
        }

        protected override void OnButtonClick(System.EventArgs e)
        {
            base.OnButtonClick(e);
            if (!ButtonEnabled || !_codon.Properties.Contains("class"))
                return;
            if (_menuCommand == null)
                _menuCommand = (ICommand)_codon.AddIn.CreateObject(_codon.Properties["class"]);
            if (_menuCommand != null)
            {
                _menuCommand.Owner = _caller;
                _menuCommand.Run();
            }
        }

        public void UpdateStatus()
        {
            ConditionFailedAction action = _codon.GetFailedAction(_caller);
            Available = action != ConditionFailedAction.Exclude;
            bool enabled = action != ConditionFailedAction.Disable;
            ButtonEnabled = enabled && (!(_menuCommand is IMenuCommand) || ((IMenuCommand)_menuCommand).IsEnabled);
            DropDownEnabled = enabled && DropDownItems.Count > 0;
            Image = ButtonEnabled ? _enabledImage : _disabledImage;
        }

        public void UpdateText()
        {
            Text = StringParser.Parse(_codon.Properties["label"]);
            ToolTipText = StringParser.Parse(_codon.Properties["tooltip"]);
        }

        /// <summary>
        /// Gets whether the button is enabled.<br />
        /// Inherited from <see cref="IStatusUpdate"/>.
        /// </summary>
        public override bool Enabled
        {
            // The reported state is the base state, which the two section setters keep as the OR
            // of both sections.
            get => base.Enabled;
        }

        /// <summary>
        /// Gets or sets whether the button is to be enabled or disabled.
        /// </summary>
        public bool ButtonEnabled
        {
            get => _buttonEnabled;
            // Setting this section recomputes the overall state; for example, button false with
            // drop-down true leaves the control enabled.
            set
            {
                _buttonEnabled = value;

                // The button is enabled if EITHER button section is to be enabled, or if EITHER section is enabled in the rest of the obj model.
                Enabled = ButtonEnabled || DropDownEnabled;
            }
        }

        /// <summary>
        /// Gets or sets whether the drop-down is to be enabled or disabled.
        /// </summary>
        public bool DropDownEnabled
        {
            get => _dropDownEnabled;
            // Mirrors ButtonEnabled: the control is disabled only when both sections are false.
            set
            {
                _dropDownEnabled = value;

                // The button is enabled if EITHER button section is to be enabled, or if EITHER section is enabled in the rest of the obj model.
                Enabled = ButtonEnabled || DropDownEnabled;
            }
        }
    }
}
