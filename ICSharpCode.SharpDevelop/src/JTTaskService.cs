/*
 * Blinks the "OpenTaskPad" button on the JSMToolBar toolbar to signal new tasks, using the same
 * scheme as the message notifier. It keeps its own static timer and codon, so task and message
 * blinking start and stop independently. NotifyNewTask finds and caches the codon, creates the 500
 * ms timer once and starts it. The tick handler alternates the icon and redraws the toolbar.
 * StopNotifyMessage halts the timer and restores the task list icon.
 */
using System.Timers;
using System.Windows.Forms;
using System.Windows;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Parser;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// 任务通知静态服务，用于通知新消息
    /// </summary>
    public static class JTTaskService
    {

        /// <summary>
        /// Built lazily on the first call that finds the button, then reused; it is distinct from
        /// the message notifier's timer.
        /// </summary>
        private static System.Windows.Forms.Timer timeNotifyMessage = null;
        /// <summary>
        /// Cached result of the add-in tree search; it stays null if no codon has the id
        /// "OpenTaskPad".
        /// </summary>
        private static ICSharpCode.Core.Codon codonTaskToolButton = null;
        /// <summary>
        /// 通知有新消息
        /// </summary>
        public static void NotifyNewTask()
        {
            if (codonTaskToolButton == null)
            {
                //获得消息工具条
                string addInTreePath = "/SharpDevelop/Workbench/JSMToolBar";
                ICSharpCode.Core.AddInTreeNode node = AddInTree.GetTreeNode(addInTreePath);
                foreach (ICSharpCode.Core.Codon codon in node.ChildNodes["Standard"].Codons)
                {
                    if (codon.Id == "OpenTaskPad")
                    {
                        codonTaskToolButton = codon;
                        break;
                    }
                }
                // Without a matching codon no timer exists, so only the tray notification below
                // takes effect.
                if (codonTaskToolButton != null && timeNotifyMessage == null)
                {
                    timeNotifyMessage = new System.Windows.Forms.Timer();
                    timeNotifyMessage.Interval = 500;
                    timeNotifyMessage.Tick += new System.EventHandler(timeNotifyMessage_Tick);
                }
            }
            // A call made while already blinking does not restart the timer or change the current
            // icon phase.
            if (timeNotifyMessage != null && !timeNotifyMessage.Enabled)
            {
                timeNotifyMessage.Enabled = true;
                timeNotifyMessage.Start();
            }

            // Shown on every call, including calls made while the button is already blinking.
            if (WorkbenchSingleton.Workbench is WpfWorkbench)
            {
                ((WpfWorkbench)WorkbenchSingleton.Workbench).NotifyTrayIcon("任务", "你有新的待办任务，请到任务窗口查看");
            }
        }
        /// <summary>
        /// 停止通知新消息
        /// </summary>
        public static void StopNotifyMessage()
        {
            // A no-op unless the timer is currently running.
            if (timeNotifyMessage != null && timeNotifyMessage.Enabled == true)
            {
                timeNotifyMessage.Enabled = false;
                timeNotifyMessage.Stop();
                if (codonTaskToolButton == null)
                {
                    timeNotifyMessage.Enabled = false;
                }
                else
                {
                    if (codonTaskToolButton.Properties.Contains("icon"))
                    {
                        // Restoring the resting icon here matters because the timer may have
                        // stopped on the alternate icon.
                        codonTaskToolButton.Properties["icon"] = "PadIcons.TaskList";
                        if (WorkbenchSingleton.Workbench is ICSharpCode.SharpDevelop.Gui.WpfWorkbench)
                        {
                            ((WpfWorkbench)WorkbenchSingleton.Workbench).UpdateToolBar();
                        }
                    }

                }
            }
        }
        /// <summary>
        /// 通知事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void timeNotifyMessage_Tick(object sender, System.EventArgs e)
        {
            if (codonTaskToolButton == null)
            {
                timeNotifyMessage.Enabled = false;
            }
            else
            {
                if (codonTaskToolButton.Properties.Contains("icon"))
                {
                    // Flips between the task list icon and the alternate icon on each 500 ms tick;
                    // any other value is reset to the task list icon.
                    if (codonTaskToolButton.Properties["icon"] == "PadIcons.TaskList")
                    {
                        codonTaskToolButton.Properties["icon"] = "Icons.16x16.AboutIcon";
                    }
                    else
                    {
                        codonTaskToolButton.Properties["icon"] = "PadIcons.TaskList";
                    }
                    if (WorkbenchSingleton.Workbench is ICSharpCode.SharpDevelop.Gui.WpfWorkbench)
                    {
                        ((WpfWorkbench)WorkbenchSingleton.Workbench).UpdateToolBar();
                    }
                }

            }
        }
    }
}
