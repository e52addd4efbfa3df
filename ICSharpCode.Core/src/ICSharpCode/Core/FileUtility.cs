using System.IO;

namespace ICSharpCode.Core
{
    public static class FileUtility
    {
        /// <summary>
        /// The folder above the one the program's assemblies run from.
        /// </summary>
        public static string ApplicationRootPath
        {
            get
            {
                return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(FileUtility).Assembly.Location), ".."));
            }
        }
    }
}
