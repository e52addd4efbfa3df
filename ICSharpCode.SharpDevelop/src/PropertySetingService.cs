using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop
{
    public static class PropertySetingService
    {
        /// <summary>
        /// A single delegate field; assigning replaces any earlier handler, so subscribers should
        /// combine with +=.
        /// </summary>
        public static PropertyValueChangedEventHandler ProperyValueChanged = null;
        public static void Grid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Without a subscriber the event is dropped silently.
            if (ProperyValueChanged != null)
            {
                ProperyValueChanged(s, e);
            }
        }
    }
}
