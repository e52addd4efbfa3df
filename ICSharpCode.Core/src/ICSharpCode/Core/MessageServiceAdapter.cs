using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Selronex.Toolkit.Logging;
using Selronex.Toolkit.GUI;
using Selronex.Toolkit.Exceptions;

namespace ICSharpCode.Core
{
    public class MessageServiceAdapter : IMessageService
	{
        /// <summary>
        /// Multicast delegate holding every registered reporter; null when none are registered.
        /// </summary>
        private Action<Exception, string> _customErrorReporter;

        public Form MainForm { get; set; }

        /// <summary>
        /// Add and remove take a lock so that concurrent subscribers do not lose each other's
        /// handlers during combine or remove.
        /// </summary>
        public event Action<Exception, string> CustomErrorReporter
        {
            add
            {
                lock (this)
                {
                    // Delegate.Combine with a null value leaves the list unchanged.
                    _customErrorReporter = (Action<Exception, string>) Delegate.Combine(_customErrorReporter, value);
                }
            }

            remove
            {
                lock (this)
                {
                    // Removing a handler that was never added leaves the list unchanged.
                    _customErrorReporter = (Action<Exception, string>) Delegate.Remove(_customErrorReporter, value);
                }
            }
        }

        /// <summary>
        /// Stored value only; nothing here derives it from the build info.
        /// </summary>
        public string ProductName { get; set; }

        /// <summary>
        /// The default message box title.<br />
        /// Defaults to "&lt;app name&gt;: &lt;app build&gt;".
        /// </summary>
        public static string DefaultMessageBoxTitle { get; set; } = AppInfo.AppString;
    }
}
