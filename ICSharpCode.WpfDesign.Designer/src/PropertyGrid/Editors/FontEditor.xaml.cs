using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.WpfDesign.Extension;

namespace ICSharpCode.WpfDesign.Designer.PropertyGrid.Editors
{
    /// <summary>
    /// Interaction logic for FontEditor.xaml
    /// </summary>
    [TypeEditor(typeof(FontFamily))]
    public partial class FontEditor : UserControl
    {
        /// <summary>
        /// Last font known to be selected, either the selection on focus or the latest added item.
        /// It is restored when focus leaves with nothing selected.
        /// </summary>
        private FontFamily InitialFont;

        public FontEditor()
        {
            InitializeComponent();
        }

        private void FontCombo_LostFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (fontCombo.SelectedIndex < 0)
                fontCombo.SelectedValue = InitialFont;
        }

        private void FontCombo_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            InitialFont = fontCombo.SelectedValue as FontFamily;
        }

        private void FontCombo_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only additions update the remembered font; a cleared selection keeps the previous
            // one so LostFocus can restore it.
            if (e.AddedItems.Count > 0)
                InitialFont = e.AddedItems[0] as FontFamily;
        }
    }
}
