using System.Windows;
using System.Windows.Controls;
using ICSharpCode.WpfDesign.Adorners;

namespace ICSharpCode.WpfDesign.Designer.Controls
{
    public class PanelToolTipAdorner : Control
    {
        /// <summary>
        /// The look comes from a theme style keyed by this type; without one the control has no
        /// template and draws nothing.
        /// </summary>
        static PanelToolTipAdorner()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PanelToolTipAdorner),
                new FrameworkPropertyMetadata(typeof(PanelToolTipAdorner)));
        }
    }
}
