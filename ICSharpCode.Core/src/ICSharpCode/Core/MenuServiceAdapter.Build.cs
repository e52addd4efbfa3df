/*
 * Turns add-in tree paths into WinForms menu items and context menus, and builds a quick-insert
 * menu from a table of labels and texts. Items come from AddInTree.BuildItems, and any item that
 * implements IStatusUpdate has its status refreshed. Items appended to an existing collection are
 * refreshed at once; context menu items are refreshed each time the menu opens. ShowContextMenu
 * keeps the open popup in _currentPopupMenu until that menu closes.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.Core.WinForms;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Builds menus from the &lt;MenuItem&gt; codons of an add-in tree path.
    /// </summary>
    public partial class MenuServiceAdapter
    {
        /// <summary>
        /// The popup opened by ShowContextMenu. It is set just before the menu is shown and reset
        /// to null by the menu's Closed handler, so it is non-null only while that menu is open.
        /// </summary>
        ContextMenuStrip _currentPopupMenu;

        public void AddItemsToMenu(ToolStripItemCollection collection, object owner, string addInTreePath)
        {
            foreach (ToolStripItem item in AddInTree.BuildItems<ToolStripItem>(addInTreePath, owner, false))
            {
                // Each item is appended first and then updated, so its status reflects the
                // conditions at the moment the menu is filled.
                collection.Add(item);
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateStatus();
                }
            }
        }

        public ContextMenuStrip CreateContextMenu(object owner, string addInTreePath)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.AddRange(AddInTree.BuildItems<ToolStripItem>(addInTreePath, owner).ToArray());
            // Statuses are refreshed on every opening rather than once at build time, so
            // conditions checked against the owner stay current each time the menu pops up.
            menu.Opening += delegate
            {
                foreach (ToolStripItem item in menu.Items)
                {
                    if (item is IStatusUpdate)
                    {
                        ((IStatusUpdate)item).UpdateStatus();
                    }
                }
            };
            return menu;
        }

        public void ShowContextMenu(object owner, string addInTreePath, Control parent, int x, int y)
        {
            ContextMenuStrip menu = CreateContextMenu(owner, addInTreePath);
            // The handler is registered before Show so that the field is cleared however the menu
            // closes.
            menu.Closed += delegate { _currentPopupMenu = null; };
            _currentPopupMenu = menu;
            menu.Show(parent, x, y);
        }

        /// <summary>
        /// Clicking the popup control shows a menu below it; each row is {label, text}, a label
        /// "-" makes a separator, and choosing an entry puts its text in place of the selection.
        /// </summary>
        public void CreateQuickInsertMenu(TextBoxBase targetControl, Control popupControl, string[,] quickInsertMenuItems)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            for (int i = 0; i < quickInsertMenuItems.GetLength(0); ++i)
            {
                if (quickInsertMenuItems[i, 0] == "-")
                {
                    menu.Items.Add(new ToolStripSeparator());
                }
                else
                {
                    // The text is copied into a per-iteration local so that each entry's delegate
                    // inserts its own row's text.
                    string text = quickInsertMenuItems[i, 1];
                    menu.Items.Add(new MenuCommand(quickInsertMenuItems[i, 0], delegate
                    {
                        targetControl.SelectedText = text;
                        targetControl.Focus();
                    }));
                }
            }
            // The menu is built once and reused on every click; x 0 and y equal to the control's
            // height place it at the control's lower left corner.
            popupControl.Click += delegate { menu.Show(popupControl, 0, popupControl.Height); };
        }
    }
}
