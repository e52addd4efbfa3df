using System.Drawing;
using System.IO;

namespace JsmResources
{
    /// <summary>
    /// The images built into the program, by name (the embedded "JsmResources.&lt;name&gt;.png").
    /// </summary>
    public static class ResourceManage
    {
        /// <summary>
        /// The image of that name, or null when there is none.
        /// </summary>
        public static object GetImage(string name)
        {
            Stream stream = typeof(ResourceManage).Assembly.GetManifestResourceStream("JsmResources." + name + ".png");
            if (stream == null)
            {
                return null;
            }
            using (stream)
            {
                return new Bitmap(Image.FromStream(stream));
            }
        }
    }
}
