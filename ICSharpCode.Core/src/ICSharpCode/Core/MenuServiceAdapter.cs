using System.Windows.Forms;
using System.Windows.Forms.Design;
using Selronex.Toolkit.Logging;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Interface service to deal with menus (including context menus)
    /// </summary>
    public partial class MenuServiceAdapter : IMenuService
    {
        /// <summary>
        /// A context menu counts as open exactly while a popup menu reference is held, so the field
        /// must be cleared when the menu closes.
        /// </summary>
        public bool IsContextMenuOpen
        {
            get { return _currentPopupMenu != null; }
        }
    }
}
