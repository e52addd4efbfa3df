/*
 * Turns <ToolbarItem> codons into toolbar items, choosing the item class by the codon's type
 * attribute, and defines the command button and separator used for two of those types.
 * ToolBarCommand evaluates its status and text right after construction. It creates its ICommand
 * either at build time or on the first click, and hands it the caller as Owner before each run.
 * Status updates hide, disable and re-image the button according to the codon's conditions, its
 * properties and the command's IsEnabled.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ICSharpCode.Core.WinForms
{
    /// <summary>
    /// &lt;ToolbarItem id label tooltip icon class enable type="Item|Separator|Label|TextBox|SplitButton|Builder"/&gt;.
    /// </summary>
    public class ToolbarItemDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return true; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            // A codon without a type attribute becomes a command button.
            string type = codon.Properties.Contains("type") ? codon.Properties["type"] : "Item";
            // Exactly "false" creates the command while building; any other value defers creation
            // to the first click.
            bool createCommand = codon.Properties["loadclasslazy"] == "false";
            switch (type)
            {
                case "Separator":
                    return new ToolBarSeparator(codon, caller);
                case "Item":
                    return new ToolBarCommand(codon, caller, createCommand);
                case "Label":
                    return new ToolBarLabel(codon, caller);
                case "TextBox":
                    return new ToolBarTextBox(codon, caller);
                case "SplitButton":
                    return new ToolBarSplitButton(codon, caller, subItems);
                case "Builder":
                    // The object the add-in creates from the class is returned as it is, with no
                    // cast or wrapping.
                    return codon.AddIn.CreateObject(codon.Properties["class"]);
                default:
                    throw new NotSupportedException("unsupported toolbar item type : " + type);
            }
        }
    }

    /// <summary>
    /// A toolbar button running its command. The "icon" and "enable" properties are read again
    /// on every status update, so changing them and updating the toolbar shows the change.
    /// </summary>
    public class ToolBarCommand : ToolStripButton, IStatusUpdate
    {
        object caller;
        Codon codon;
        ICommand menuCommand;

        public ToolBarCommand(Codon codon, object caller, bool createCommand)
        {
            this.caller = caller;
            this.codon = codon;
            if (createCommand)
            {
                CreateCommand();
            }
            // Status comes before text: UpdateStatus sets the image and DisplayStyle, so both are
            // decided as soon as the item exists.
            UpdateStatus();
            UpdateText();
        }

        void CreateCommand()
        {
            if (!codon.Properties.Contains("class"))
            {
                return;
            }
            try
            {
                // Unlike the menu command, Owner is not set here; OnClick sets it before every
                // run.
                menuCommand = (ICommand)codon.AddIn.CreateObject(codon.Properties["class"]);
            }
            catch (Exception e)
            {
                // The failure is reported and swallowed, leaving menuCommand null, so the next
                // click tries to create the command again.
                MessageService.ShowError(e, "Can't create toolbar command : " + codon.Id);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            // A deferred command is first created on the first click.
            if (menuCommand == null)
            {
                CreateCommand();
            }
            if (menuCommand != null)
            {
                menuCommand.Owner = caller;
                menuCommand.Run();
            }
        }

        public virtual void UpdateStatus()
        {
            ConditionFailedAction action = codon.GetFailedAction(caller);
            Available = action != ConditionFailedAction.Exclude;
            // The enable property disables the button only when it reads exactly "False"; "false"
            // or any other value leaves it enabled.
            bool enabled = action != ConditionFailedAction.Disable && codon.Properties["enable"] != "False";
            // Only a command that already exists is consulted; a deferred command is not asked
            // about IsEnabled until a click has created it.
            if (enabled && menuCommand is IMenuCommand)
            {
                enabled = ((IMenuCommand)menuCommand).IsEnabled;
            }
            Enabled = enabled;
            if (codon.Properties.Contains("icon"))
            {
                Image = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["icon"]));
            }
            // Shows only the image when one was found and otherwise the text, so a missing icon
            // file still leaves a readable button.
            DisplayStyle = Image != null ? ToolStripItemDisplayStyle.Image : ToolStripItemDisplayStyle.Text;
        }

        public virtual void UpdateText()
        {
            // When the codon has no label, the tooltip is used as the button text as well.
            Text = StringParser.Parse(codon.Properties.Contains("label") ? codon.Properties["label"] : codon.Properties["tooltip"]);
            ToolTipText = StringParser.Parse(codon.Properties["tooltip"]);
        }
    }

    public class ToolBarSeparator : ToolStripSeparator, IStatusUpdate
    {
        object caller;
        Codon codon;

        public ToolBarSeparator(Codon codon, object caller)
        {
            this.codon = codon;
            this.caller = caller;
        }

        public void UpdateStatus()
        {
            // Only visibility follows the conditions; separators have no enabled state to set.
            Available = codon.GetFailedAction(caller) != ConditionFailedAction.Exclude;
        }

        public void UpdateText()
        {
        }
    }
}
