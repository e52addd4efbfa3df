using System.IO;

namespace ZALVAFEN.Public
{
    public static class FileOperation
    {
        /// <summary>
        /// Reads the stream from its current position to the end and closes it.
        /// </summary>
        public static byte[] SafeReadStream(FileStream stream)
        {
            using (stream)
            using (MemoryStream buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }
    }
}
