namespace ICSharpCode.SharpDevelop.Gui
{
    using ICSharpCode.Core;
    using System.Xml.Serialization;

    public interface IStoreLayoutHandler
    {
        /// <summary>
        /// True when this component's layout should be stored.
        /// </summary>
        bool IsStore { get; }
    }

    public interface IClosingHandler : ICommand
    {
        bool Cancel { get; }
    }

    /// <summary>
    /// XmlSerializer needs the public parameterless constructor and public settable properties
    /// here.
    /// </summary>
    [XmlRoot("Layout")]
    public class ToolbarLayoutItem
    {
        public string Id { get; set; }
        public double Width { get; set; }
        public int Band { get; set; }
        public int BandIndex { get; set; }
    }

    [XmlRoot("ToolbarLayoutData")]
    public class ToolbarLayoutData
    {
        [XmlArray]
        public System.Collections.Generic.List<ToolbarLayoutItem> Layouts { get; set; }

        /// <summary>
        /// Layouts has no initializer, so a plain new ToolbarLayoutData leaves it null; this
        /// factory starts with an empty list.
        /// </summary>
        public static ToolbarLayoutData New()
        {
            return new ToolbarLayoutData
            {
                Layouts = new System.Collections.Generic.List<ToolbarLayoutItem>()
            };
        }
    }
}
