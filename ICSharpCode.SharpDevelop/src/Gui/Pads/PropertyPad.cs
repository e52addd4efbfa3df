using System;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// 属性 pad: a property grid showing the control of the active view whenever the pad comes
    /// into sight; edits are passed on through <see cref="PropertySetingService"/>.
    /// </summary>
    public class PropertyPad : PropertyGrid
    {
        public PropertyPad()
        {
            PropertyValueChanged += new PropertyValueChangedEventHandler(PropertySetingService.Grid_PropertyValueChanged);
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            IWorkbenchWindow window = WorkbenchSingleton.Workbench == null ? null : WorkbenchSingleton.Workbench.ActiveWorkbenchWindow;
            if (Visible && window != null && window.ViewContents.Count > 0)
            {
                SelectedObject = window.ViewContents[0].Control;
            }
        }
    }
}
