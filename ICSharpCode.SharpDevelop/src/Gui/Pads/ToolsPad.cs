using System;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// 工具箱 pad: lists the controls a page can be built from.
    /// </summary>
    public class ToolsPad : ListBox
    {
        static readonly Type[] tools = { typeof(Label), typeof(Button), typeof(TextBox), typeof(PictureBox), typeof(Panel) };

        public ToolsPad()
        {
            IntegralHeight = false;
            DisplayMember = "Name";
            foreach (Type tool in tools)
            {
                Items.Add(tool);
            }
        }
    }
}
