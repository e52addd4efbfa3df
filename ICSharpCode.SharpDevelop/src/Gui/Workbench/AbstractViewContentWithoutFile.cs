/*
 * Base for views not bound to a file. Files is an empty read-only list and IsViewOnly is always
 * true. IsDirty and IsReadOnly default to false, and Load, Save, RedrawContent and Dispose do
 * nothing unless overridden. Subclasses must supply Control. Setting TitleName also renames the
 * window when that window is a Control, such as the WorkbenchWindow tab page.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// Base of the views that show no file: they have nothing to load or save and are never dirty.
    /// </summary>
    public abstract class AbstractViewContentWithoutFile : IViewContent
    {
        /// <summary>
        /// A read-only wrapper, so adding a file throws NotSupportedException.
        /// </summary>
        readonly IList<string> files = new List<string>().AsReadOnly();
        string titleName = "";

        public abstract Control Control { get; }

        public string TitleName
        {
            get { return titleName; }
            set
            {
                titleName = value;
                // WorkbenchWindow copies the title only when it is built, so this keeps the tab
                // caption in step later. When the window is null or not a Control, only the field
                // changes.
                if (WorkbenchWindow is Control)
                {
                    ((Control)WorkbenchWindow).Text = value;
                }
            }
        }

        public IWorkbenchWindow WorkbenchWindow { get; set; }

        public virtual bool IsDirty
        {
            get { return false; }
        }

        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public bool IsViewOnly
        {
            get { return true; }
        }

        public IList<string> Files
        {
            get { return files; }
        }

        public virtual void Load()
        {
        }

        public virtual void Save()
        {
        }

        public virtual void RedrawContent()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
