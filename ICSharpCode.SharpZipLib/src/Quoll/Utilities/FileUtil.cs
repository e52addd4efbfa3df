using System.IO;

namespace Quoll.Utilities
{
    public static class FileUtil
    {
        /// <summary>
        /// Removes every file and subfolder of the folder, creating the folder if it does not exist.
        /// </summary>
        public static void EmptyFolder(string path)
        {
            DirectoryInfo folder = Directory.CreateDirectory(path);
            foreach (FileInfo file in folder.GetFiles())
            {
                file.Delete();
            }
            foreach (DirectoryInfo subFolder in folder.GetDirectories())
            {
                subFolder.Delete(true);
            }
        }
    }
}
