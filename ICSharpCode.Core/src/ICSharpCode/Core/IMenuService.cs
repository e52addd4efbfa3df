using System.Windows.Forms;

namespace ICSharpCode.Core
{
	/// <summary>
	/// Provides methods for building menus, toolbars and context menus.
	/// </summary>
	public interface IMenuService
	{
        /// <summary>
        /// Adds menu items for the specified path to the passed ToolStripItemCollection.
        /// </summary>
        void AddItemsToMenu(ToolStripItemCollection collection, object owner, string addInTreePath);
		
        /// <summary>
		/// Creates a ContextMenu for the specified AddInTree path.
		/// </summary>
		ContextMenuStrip CreateContextMenu(object owner, string addInTreePath);
        /// <summary>
        /// True while a context menu built by the service is showing.
        /// </summary>
        bool IsContextMenuOpen { get; }

        /// <summary>
        /// The x and y values are coordinates relative to the parent control.
        /// </summary>
        void ShowContextMenu(object owner, string addInTreePath, Control parent, int x, int y);
        /// <summary>
        /// Each row of the two-dimensional array describes one quick-insert entry for the target
        /// text box.
        /// </summary>
        void CreateQuickInsertMenu(TextBoxBase targetControl, Control popupControl, string[,] quickInsertMenuItems);
    }
}
