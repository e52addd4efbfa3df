using System.Windows.Forms;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Provides methods for building toolbars.
    /// </summary>
    public interface IToolbarService
    {
        /// <summary>
        /// Builds the items for a single tree node without creating a strip.
        /// </summary>
        ToolStripItem[] CreateToolStripItems(object owner, AddInTreeNode treeNode);

        ToolStrip CreateToolStrip(object owner, AddInTreeNode treeNode);

        ToolStrip CreateToolStrip(object owner, string addInTreePath);

        /// <summary>
        /// Creates one strip per child of the path, so several toolbars can come from one path.
        /// </summary>
        ToolStrip[] CreateToolbars(object owner, string addInTreePath);

        /// <summary>
        /// Refreshes item state, while text refresh is handled by UpdateToolbarText.
        /// </summary>
        void UpdateToolbar(ToolStrip toolStrip);

        /// <summary>
        /// Updates the labels, descriptions and captions for the toolstrip...
        /// </summary>
        void UpdateToolbarText(ToolStrip toolStrip);
    }
}
