/*
 * Builds WinForms trees from add-in tree nodes. The doozer of each child codon yields a
 * TreeNodeEx, which is added to a view and has its status refreshed. The view's text is then
 * refreshed again whenever the language changes. CreateToolStrip fills one shared main tree, while
 * CreateToolbars builds a separate tree for each child path. The update methods walk only the
 * top-level nodes; TreeViewEx refreshes nested ones when they are expanded.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace ICSharpCode.Core
{
    public static class TreeService
    {
        static TreeViewEx _mainTree;
        public static TreeViewEx MainTree
        {
            get
            {
                if (_mainTree == null)
                {
                    _mainTree = new TreeViewEx();
                }
                return _mainTree;
            }
        }

        public static TreeNodeEx[] CreateToolStripItems(object owner, AddInTreeNode treeNode)
        {
            // The cast to TreeNodeEx[] fails with an exception if any built child is of another
            // type.
            return (TreeNodeEx[])treeNode.BuildChildItems(owner).ToArray(typeof(TreeNodeEx));
        }

        public static TreeViewEx CreateToolStrip(object owner, string addInTreePath)
        {
            return CreateToolStrip(owner, AddInTree.GetTreeNode(addInTreePath));
        }

        /// <summary>
        /// Fills the main <see cref="T:ICSharpCode.Core.TreeViewEx"/> from a
        /// <see cref="T:ICSharpCode.Core.AddInTreeNode"/>.
        /// </summary>
        public static TreeViewEx CreateToolStrip(object owner, AddInTreeNode treeNode)
        {
            // This is the same lazy creation as MainTree, so both share one instance. Each call
            // adds nodes to whatever the main tree already holds.
            if (_mainTree == null)
                _mainTree = new TreeViewEx();
            TreeViewEx tv = _mainTree;
            // The image list is set before the nodes are refreshed, because
            // TreeCommand.UpdateStatus loads icons only when its tree has a StateImageList.
            tv.StateImageList = new ImageList();
            // Nodes must be in the view before UpdateToolbar, since UpdateStatus reads each node's
            // TreeView.
            tv.Nodes.AddRange(CreateToolStripItems(owner, treeNode));
            UpdateToolbar(tv);
            // The static LanguageChanged event holds a reference to the watcher, so the new object
            // need not be stored.
            new LanguageChangeWatcher(tv);
            return tv;
        }

        /// <summary>
        /// Re-applies node texts on every language change, and unsubscribes when the tree is
        /// disposed.
        /// </summary>
        class LanguageChangeWatcher
        {
            System.Windows.Forms.TreeView treeView;

            public LanguageChangeWatcher(System.Windows.Forms.TreeView treeView)
            {
                this.treeView = treeView;
                treeView.Disposed += new EventHandler(Disposed);
                ResourceService.LanguageChanged += new EventHandler(OnLanguageChanged);
            }

            void OnLanguageChanged(object sender, EventArgs e)
            {
                UpdateToolbarText(treeView);
            }

            void Disposed(object sender, System.EventArgs e)
            {
                // A new delegate with the same target and method compares equal, so this removes
                // the handler added in the constructor.
                ResourceService.LanguageChanged -= new EventHandler(OnLanguageChanged);
            }
        }

        /// <summary>
        /// Creates <see cref="T:System.Windows.Forms.TreeView"/> instances for the child nodes of a
        /// <see cref="T:ICSharpCode.Core.AddInTreeNode"/>.
        /// </summary>
        public static System.Windows.Forms.TreeView[] CreateToolbars(object owner, string addInTreePath)
        {
            AddInTreeNode node;
            try
            {
                node = AddInTree.GetTreeNode(addInTreePath);
            }
            catch (TreePathNotFoundException)
            {
                // A missing path gives null rather than an empty array, so callers must check for
                // null.
                return null;
            }
            List<System.Windows.Forms.TreeView> items = new List<System.Windows.Forms.TreeView>();
            // Each child node gets its own tree, image list and watcher.
            foreach (AddInTreeNode childNode in node.ChildNodes.Values)
            {
                TreeViewEx tv = new TreeViewEx();
                tv.StateImageList = new ImageList();
                tv.Nodes.AddRange(CreateToolStripItems(owner, childNode));
                UpdateToolbar(tv);
                new LanguageChangeWatcher(tv);
                items.Add(tv);
            }
            return items.ToArray();
        }

        /// <summary>
        /// Updates the status of all commands in the specified toolbar.
        /// </summary>
        public static void UpdateToolbar(System.Windows.Forms.TreeView treeView)
        {
            // The foreach casts every top-level node to TreeNodeEx, so a plain TreeNode in Nodes
            // throws InvalidCastException.
            foreach (TreeNodeEx item in treeView.Nodes)
            {
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateStatus();
                }
            }
        }

        /// <summary>
        /// Updates the texts (Translations) of all commands in the specified toolbar.
        /// </summary>
        public static void UpdateToolbarText(System.Windows.Forms.TreeView treeView)
        {
            foreach (TreeNodeEx item in treeView.Nodes)
            {
                if (item is IStatusUpdate)
                {
                    ((IStatusUpdate)item).UpdateText();
                }
            }
        }
    }
}
