using System;
using System.Windows.Threading;
using System.Windows;

namespace ICSharpCode.AvalonEdit.Folding
{
    public static class DispatcherHelper
    {

        /// <summary>
        /// Always queues onto the application dispatcher, even when called on the UI thread.
        /// </summary>
        public static void ForceBeginInvoke(DispatcherPriority priority, Action action)
        {
            Application.Current.Dispatcher.BeginInvoke(action, priority, null);
        }
        public static void BeginInvoke(DispatcherPriority priority, Action action)
        {
            beginInvoke(priority, action);
        }

        public static void BeginInvoke(Action action)
        {
            beginInvoke(DispatcherPriority.Normal, action);
        }

        /// <summary>
        /// On the UI thread the action runs at once and the priority is ignored. From other threads
        /// it is queued and the call returns immediately.
        /// </summary>
        static void beginInvoke(DispatcherPriority priority, Action action)
        {
            // Needs Application.Current to be set.
            Dispatcher dispatcher = Application.Current.Dispatcher;
            if (!dispatcher.CheckAccess())
            {
                dispatcher.BeginInvoke(action, priority, null);
                return;
            }
            action();
        }

        /// <summary>
        /// From another thread this blocks until the action has run on the UI thread.
        /// </summary>
        public static void Invoke(Action action)
        {
            var dispatcher = Application.Current.Dispatcher;
            if (!dispatcher.CheckAccess())
            {
                dispatcher.Invoke(action, null);
                return;
            }
            action();
        }
    }
}
