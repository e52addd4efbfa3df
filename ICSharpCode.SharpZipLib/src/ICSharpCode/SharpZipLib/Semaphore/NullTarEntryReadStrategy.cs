using System;
using ICSharpCode.SharpZipLib.Tar;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// Strategy that handles no entries.
    /// </summary>
    public class NullTarEntryReadStrategy : ITarEntryReadStrategy
    {
        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Entry to try to read.</param>
        /// <returns>True if current read strategy can read the specified entry.</returns>
        public bool CanHandle(TarEntry tarEntry)
        {
            // Handles no entries, so copying with this strategy reproduces every entry unchanged.
            return false;
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Tar entry to read (should be something for wich CanHandle returned True.)</param>
        /// <returns>Byte array of the entry contents.</returns>
        public byte[] Read(TarEntry tarEntry)
        {
            // Never valid to call, because CanHandle never returns true.
            throw new InvalidOperationException();
        }
    }
}
