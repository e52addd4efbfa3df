using System.Windows.Forms;
using System.Threading;

namespace Selronex.Startup
{
    /// <summary>
    /// Holds a static mutex slot that can serve as a single-instance guard for the process.
    /// </summary>
    public class AppControl
    {
        #region Fields

        /// <summary>
        /// Static, so one mutex slot is shared by all instances in the AppDomain.
        /// </summary>
        static private Mutex _applicationMutex;

        #endregion
    }
}
