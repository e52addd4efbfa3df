using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// UndoRedo按钮可用或不可用服务
    /// </summary>
    public class UndoRedoEnableService
    {
        /// <summary>
        /// Cached after the first lookup; stays null while the button is absent, so the tree is
        /// searched on each call.
        /// </summary>
        private static Codon codonUndoToolButton = null;
        private static Codon codonRedoToolButton = null;

        /// <summary>
        /// 更新ToolBar中的ToolButton的可用属性状态
        /// </summary>
        /// <param name="enable">True or False</param>
        public static void UpdateUndoToolbarEnable(bool enable)
        {
            //第一次从树结构中获取ToolButton，以后的都使用该值
            if (codonUndoToolButton == null)
            {
                string myAddInPath = "/SharpDevelop/Workbench/JSMToolBar"; //加载项地址
                AddInTreeNode myTreeNode = AddInTree.GetTreeNode(myAddInPath); //定位到相应的树节点
                // Throws if the toolbar path or its "Standard" child is not loaded yet.
                foreach (var item in myTreeNode.ChildNodes["Standard"].Codons)
                {
                    if (item.Id == "UndoAddinProperty")
                    {
                        codonUndoToolButton = item;
                        break;
                    }
                }
            }
            // The flag is stored as the string "True"/"False" in the codon properties the toolbar
            // reads.
            if (codonUndoToolButton != null)
            {
                //修改toolButton的可用属性
                codonUndoToolButton.Properties["enable"] = enable.ToString();
            }
            //从新加载toolBar，以生效
            if (WorkbenchSingleton.Workbench is WpfWorkbench)
            {
                ((WpfWorkbench)WorkbenchSingleton.Workbench).UpdateToolBar();
            }
        }
        /// <summary>
        /// Same as UpdateUndoToolbarEnable, for the redo button; the id must match the add-in tree
        /// entry.
        /// </summary>
        public static void UpdateRedoToolbarEnable(bool enable)
        {
            //第一次从树结构中获取ToolButton，以后的都使用该值
            if (codonRedoToolButton == null)
            {
                string myAddInPath = "/SharpDevelop/Workbench/JSMToolBar"; //加载项地址
                AddInTreeNode myTreeNode = AddInTree.GetTreeNode(myAddInPath); //定位到相应的树节点
                // Throws if the toolbar path or its "Standard" child is not loaded yet.
                foreach (var item in myTreeNode.ChildNodes["Standard"].Codons)
                {
                    if (item.Id == "RedoAddinProperty")
                    {
                        codonRedoToolButton = item;
                        break;
                    }
                }
            }
            if (codonRedoToolButton != null)
            {
                //修改toolButton的可用属性
                codonRedoToolButton.Properties["enable"] = enable.ToString();
            }
            //从新加载toolBar，以生效
            if (WorkbenchSingleton.Workbench is WpfWorkbench)
            {
                ((WpfWorkbench)WorkbenchSingleton.Workbench).UpdateToolBar();
            }
        }
    }
}
