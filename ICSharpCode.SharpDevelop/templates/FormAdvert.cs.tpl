using System;
using System.Windows.Forms;

namespace ${Namespace}
{
    public partial class ${ClassName} : Form
    {
        public ${ClassName}()
        {
            InitializeComponent();
        }
    }
}
