namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// A view (or its control) that the clipboard and layout commands act on. The commands reach
    /// its members by name (see AbstractClipboardCommand.GetModelValue), so it declares none.
    /// </summary>
    public interface IClipboardHandler
    {
    }
}
