/*
 * Extends TreeView so that TreeCommand nodes run their commands on a double-click or on a
 * selection made from code. Child icons are refreshed lazily when a node expands. TreeNodeEx adds
 * a settable Enabled flag, which TreeCommand overrides with its codon conditions.
 */
using System;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
    public class TreeViewEx : System.Windows.Forms.TreeView
    {

        protected override void OnNodeMouseDoubleClick(TreeNodeMouseClickEventArgs e)
        {
            base.OnNodeMouseDoubleClick(e);
            if (e.Node != null && e.Node is TreeNodeEx)
            {
                if (e.Node is TreeCommand)
                {
                    TreeCommand item = e.Node as TreeCommand;
                    // DoClick runs the command only when the codon's conditions leave the node
                    // visible and enabled.
                    item.DoClick(e);
                }
            }
        }


        /// <summary>
        /// root节点后Add过来的节点没有状态图片和文字.
        /// 添加个事件,当有节点Expand时重新更新菜单的状态.

        /// </summary>
        /// <param name="e"></param>
        protected override void OnAfterExpand(System.Windows.Forms.TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            if (e.Node != null && e.Node is TreeNodeEx)
            {
                // The foreach casts each child to TreeCommand, so a child of any other type
                // throws. Children still lacking a state image get UpdateStatus.
                foreach (TreeCommand item in e.Node.Nodes)
                {
                    if (String.IsNullOrEmpty(item.StateImageKey))
                    {
                        if (item != null)
                        {
                            item.UpdateStatus();
                        }
                    }
                }
            }
        }


        protected override void OnAfterSelect(System.Windows.Forms.TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            // TreeViewAction.Unknown marks a selection set in code, so a mouse or keyboard
            // selection does not run the command; users run it by double-click.
            if (e.Node != null && e.Node is TreeNodeEx && e.Action == TreeViewAction.Unknown)
            {
                if (e.Node is TreeCommand)
                {
                    TreeCommand item = e.Node as TreeCommand;
                    item.DoClick(e);
                }
            }
        }
    }

    public class TreeNodeEx : System.Windows.Forms.TreeNode
    {
        /// <summary>
        /// Nodes start enabled until set otherwise.
        /// </summary>
        private bool _enabled = true;
        public virtual bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                _enabled = value;
            }
        }
    }
}
