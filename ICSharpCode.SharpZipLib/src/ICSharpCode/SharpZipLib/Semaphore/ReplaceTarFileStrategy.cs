using System;
using ICSharpCode.SharpZipLib.Tar;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// Strategy for replacing the contents of a single file in a tar.
    /// </summary>
    public class ReplaceTarFileStrategy : ITarEntryReadStrategy
    {
        /// <summary>
        /// The same array is returned for every matching entry.
        /// </summary>
        private readonly byte[] _newContent;
        private readonly string _tarFileName;

        /// <summary>
        /// Strategy constructor.
        /// </summary>
        /// <param name="tarFileName">File name to be replaced.</param>
        /// <param name="newContent">New file contents.</param>
        public ReplaceTarFileStrategy(string tarFileName, byte[] newContent)
        {
            _tarFileName = tarFileName;
            _newContent = newContent;
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Entry to try to read.</param>
        /// <returns>True if current read strategy can read the specified entry.</returns>
        public bool CanHandle(TarEntry tarEntry)
        {
            // Exact, case-sensitive match on the full entry name; directory entries are never
            // replaced.
            return !tarEntry.IsDirectory && _tarFileName.Equals(tarEntry.Name, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Tar entry to read (should be something for wich CanHandle returned True.)</param>
        /// <returns>Byte array of the entry contents.</returns>
        public byte[] Read(TarEntry tarEntry)
        {
            // The entry's original bytes are not consumed here, and the copier sets the entry size
            // from this array's length.
            return _newContent;
        }
    }
}
