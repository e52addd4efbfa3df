using System.IO;


namespace ICSharpCode.AvalonEdit.Highlighting
{
    public class Open_Xshd
    {
        /// <summary>
        /// Passes name unchanged to Resources.OpenStream; caller disposes the returned stream.
        /// </summary>
        public static Stream OpenStream(string name)
        {
            return Resources.OpenStream(name);
        }
    }
}
