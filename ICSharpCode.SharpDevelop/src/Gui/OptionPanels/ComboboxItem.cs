/*
 * Holds one combo box entry's text fields; the list shows resolvingShow, since ToString returns
 * it.
 */
namespace ICSharpCode.SharpDevelop.Gui.OptionPanels
{
    public class ComboboxItem
    {
        public string id = "";
        public string resolvingShow = "";
        public string resolvingValue = "";
        public string os = "";

        public override string ToString()
        {
            return resolvingShow;
        }
    }
}
