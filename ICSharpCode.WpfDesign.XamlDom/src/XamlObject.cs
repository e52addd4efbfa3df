namespace ICSharpCode.WpfDesign.XamlDom
{
    /// <summary>
    /// An object element of a XAML document.
    /// </summary>
    public class XamlObject
    {
    }
}
