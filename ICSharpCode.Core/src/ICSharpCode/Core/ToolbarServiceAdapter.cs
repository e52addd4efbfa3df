/*
 * Builds ToolStrips from add-in tree nodes: each node's child codons become the strip's items, and
 * every new strip gets a status refresh before it is returned. CreateToolbars makes one strip for
 * each child node under a path. UpdateToolbar and UpdateToolbarText re-evaluate the items that
 * implement IStatusUpdate, and only UpdateToolbar repaints the strip afterwards.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Builds toolbars from the &lt;ToolbarItem&gt; codons of an add-in tree path.
    /// </summary>
    public class ToolbarServiceAdapter : IToolbarService
    {
        public ToolStripItem[] CreateToolStripItems(object owner, AddInTreeNode treeNode)
        {
            // ArrayList.ToArray with a type throws InvalidCastException unless every built child
            // item is a ToolStripItem.
            return (ToolStripItem[])treeNode.BuildChildItems(owner).ToArray(typeof(ToolStripItem));
        }

        public ToolStrip CreateToolStrip(object owner, AddInTreeNode treeNode)
        {
            ToolStrip toolStrip = new ToolStrip();
            toolStrip.Items.AddRange(CreateToolStripItems(owner, treeNode));
            // Refreshed once here so that new strips start with the correct availability, enabled
            // state and icons.
            UpdateToolbar(toolStrip);
            return toolStrip;
        }

        public ToolStrip CreateToolStrip(object owner, string addInTreePath)
        {
            return CreateToolStrip(owner, AddInTree.GetTreeNode(addInTreePath));
        }

        public ToolStrip[] CreateToolbars(object owner, string addInTreePath)
        {
            List<ToolStrip> toolBars = new List<ToolStrip>();
            // Each child of the path node becomes its own toolbar; the path node itself
            // contributes no items.
            foreach (AddInTreeNode childNode in AddInTree.GetTreeNode(addInTreePath).ChildNodes.Values)
            {
                toolBars.Add(CreateToolStrip(owner, childNode));
            }
            return toolBars.ToArray();
        }

        public void UpdateToolbar(ToolStrip toolStrip)
        {
            foreach (ToolStripItem item in toolStrip.Items)
            {
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateStatus();
                }
            }
            // Repaints the strip so that changed enabled states and images appear at once.
            toolStrip.Refresh();
        }

        public void UpdateToolbarText(ToolStrip toolStrip)
        {
            foreach (ToolStripItem item in toolStrip.Items)
            {
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateText();
                }
            }
        }
    }
}
