using System.Reflection;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Commands
{
    /// <summary>
    /// Base of the menu commands that act on the view in front: the view, or its control, that
    /// is an <see cref="IClipboardHandler"/>. With no such view the command is disabled.
    /// </summary>
    public abstract class AbstractClipboardCommand : AbstractMenuCommand
    {
        protected abstract bool GetEnabled(IClipboardHandler editable);

        protected abstract void Run(IClipboardHandler editable);

        public override bool IsEnabled
        {
            get
            {
                IClipboardHandler editable = GetClipboardHandler();
                return editable != null && GetEnabled(editable);
            }
            set { base.IsEnabled = value; }
        }

        public override void Run()
        {
            IClipboardHandler editable = GetClipboardHandler();
            if (editable != null && GetEnabled(editable))
            {
                Run(editable);
            }
        }

        /// <summary>
        /// The value of the handler's public property or field named key; null when it has none.
        /// </summary>
        protected object GetModelValue(string key, IClipboardHandler editable)
        {
            PropertyInfo property = editable.GetType().GetProperty(key);
            if (property != null)
            {
                return property.GetValue(editable, null);
            }
            FieldInfo field = editable.GetType().GetField(key);
            return field != null ? field.GetValue(editable) : null;
        }

        static IClipboardHandler GetClipboardHandler()
        {
            if (WorkbenchSingleton.Workbench == null || WorkbenchSingleton.Workbench.ActiveWorkbenchWindow == null)
            {
                return null;
            }
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContents)
            {
                if (content is IClipboardHandler)
                {
                    return (IClipboardHandler)content;
                }
                if (content.Control is IClipboardHandler)
                {
                    return (IClipboardHandler)content.Control;
                }
            }
            return null;
        }
    }
}
