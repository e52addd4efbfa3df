using System.Windows.Forms;
using System.Drawing;

using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    public class PrinterView : AbstractViewContentWithoutFile
    {
        /// <summary>
        /// The view owns this single control. Control always returns it, and Dispose releases it.
        /// </summary>
        private Printer printer =new Printer();

        public PrinterView()
        {
            TitleName = "打印机设置";
            printer.Location = new Point(0, 0);
        }
        
        public override Control Control
        {
            get { return printer; }
        }
        public override bool IsReadOnly { get { return false; } }

        public override void RedrawContent()
        {
          
        }

        public override void Dispose()
        {
            printer.Dispose();
        }

    }
}
