/*
 * Turns <MenuItem> codons into ToolStrip menu items: the doozer picks a separator or a MenuCommand
 * by the codon's type, and nested codons arrive as subItems that fill drop-downs. A MenuCommand
 * creates its ICommand either at build time or on first need, and runs it on click. On
 * UpdateStatus it hides or disables itself according to the codon's condition result and the
 * command's IsEnabled. Opening a drop-down refreshes the status of its children, and UpdateText
 * relabels the whole subtree from the string table.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ICSharpCode.Core.WinForms
{
    /// <summary>
    /// &lt;MenuItem id label icon class type="Item|Menu|Separator"/&gt;: a menu entry running its
    /// command, a sub menu holding the nested codons, or a separator.
    /// </summary>
    public class MenuItemDoozer : IDoozer
    {
        public bool HandleConditions
        {
            get { return true; }
        }

        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            // A codon without a type attribute is treated as a plain item.
            string type = codon.Properties.Contains("type") ? codon.Properties["type"] : "Item";
            // The command is created at build time only when loadclasslazy reads exactly "false";
            // otherwise creation waits until the command is first needed.
            bool createCommand = codon.Properties["loadclasslazy"] == "false";
            switch (type)
            {
                case "Separator":
                    return new MenuSeparator(codon, caller);
                case "Item":
                case "Menu":
                    return new MenuCommand(codon, caller, createCommand, subItems);
                default:
                    // Any other type value, including a different capitalisation, aborts building
                    // with NotSupportedException.
                    throw new NotSupportedException("unsupported menu item type : " + type);
            }
        }
    }

    public class MenuCommand : ToolStripMenuItem, IStatusUpdate
    {
        object caller;
        Codon codon;
        ICommand menuCommand;

        public MenuCommand(Codon codon, object caller, bool createCommand, ArrayList subItems)
        {
            this.caller = caller;
            this.codon = codon;
            if (createCommand)
            {
                CreateCommand();
            }
            // Entries in subItems that are not ToolStripItems are skipped.
            if (subItems != null)
            {
                foreach (object item in subItems)
                {
                    if (item is ToolStripItem)
                    {
                        DropDownItems.Add((ToolStripItem)item);
                    }
                }
            }
            // Sets the label at once; the status waits for the first UpdateStatus call, such as
            // when the parent drop-down opens.
            UpdateText();
        }

        /// <summary>
        /// Builds an entry with no codon, as used by the quick-insert menu. The label is parsed
        /// once and the handler runs through Click. UpdateStatus and the command path of OnClick do
        /// nothing for it, because codon stays null.
        /// </summary>
        public MenuCommand(string label, EventHandler handler)
        {
            Text = StringParser.Parse(label);
            Click += handler;
        }

        public ICommand Command
        {
            get
            {
                // The command is built on first access. When creation yields no command (a Menu
                // type, no class, or a failure), each later access tries again.
                if (menuCommand == null)
                {
                    CreateCommand();
                }
                return menuCommand;
            }
        }

        void CreateCommand()
        {
            // A sub menu only opens its drop-down, and a codon without a class has nothing to run.
            if (codon.Properties["type"] == "Menu" || !codon.Properties.Contains("class"))
            {
                return;
            }
            try
            {
                menuCommand = (ICommand)codon.AddIn.CreateObject(codon.Properties["class"]);
                if (menuCommand != null)
                {
                    // Owner is set only here, at creation, to the object the menu was built for.
                    menuCommand.Owner = caller;
                }
            }
            catch (Exception e)
            {
                // The error is shown and then swallowed, so menuCommand stays null and the entry
                // does nothing when clicked.
                MessageService.ShowError(e, "Can't create menu command : " + codon.Id);
            }
        }

        protected override void OnClick(EventArgs e)
        {
            // Click handlers, such as the quick-insert delegate, run first; the command runs after
            // them.
            base.OnClick(e);
            if (codon != null && Enabled)
            {
                ICommand command = Command;
                if (command != null)
                {
                    command.Run();
                }
            }
        }

        protected override void OnDropDownShow(EventArgs e)
        {
            // Children are updated just before the drop-down appears, so every opening
            // re-evaluates their conditions.
            foreach (ToolStripItem item in DropDownItems)
            {
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateStatus();
                }
            }
            base.OnDropDownShow(e);
        }

        public virtual void UpdateStatus()
        {
            if (codon != null)
            {
                // Exclude hides the item and Disable greys it out; any other result leaves it
                // enabled unless the command says otherwise.
                ConditionFailedAction action = codon.GetFailedAction(caller);
                Available = action != ConditionFailedAction.Exclude;
                bool enabled = action != ConditionFailedAction.Disable;
                // Reads the field rather than Command, so only a command that already exists is
                // asked, and this call never creates one.
                if (enabled && menuCommand is IMenuCommand)
                {
                    enabled = ((IMenuCommand)menuCommand).IsEnabled;
                }
                Enabled = enabled;
                // The icon is loaded only while Image is null, so once an image is set, later icon
                // changes in the codon are not picked up.
                if (Image == null && codon.Properties.Contains("icon"))
                {
                    Image = ResourceService.GetBitmap(StringParser.Parse(codon.Properties["icon"]));
                }
            }
        }

        public virtual void UpdateText()
        {
            if (codon != null)
            {
                // The label is read again through the parser, so a reloaded string table relabels
                // the entry.
                Text = StringParser.Parse(codon.Properties["label"]);
            }
            foreach (ToolStripItem item in DropDownItems)
            {
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateText();
                }
            }
        }
    }

    public class MenuSeparator : ToolStripSeparator, IStatusUpdate
    {
        object caller;
        Codon codon;

        public MenuSeparator(Codon codon, object caller)
        {
            this.codon = codon;
            this.caller = caller;
        }

        public void UpdateStatus()
        {
            if (codon != null)
            {
                // Separators are only hidden or shown; a Disable result has no effect on them.
                Available = codon.GetFailedAction(caller) != ConditionFailedAction.Exclude;
            }
        }

        public void UpdateText()
        {
        }
    }
}
