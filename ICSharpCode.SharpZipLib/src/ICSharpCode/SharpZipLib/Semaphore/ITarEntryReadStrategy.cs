using ICSharpCode.SharpZipLib.Tar;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// General interface (short for strategy pattern) for reading a specific file from an archive,
    /// while copying the whole thing.
    /// Used to replace a file during the copy.
    /// </summary>
    public interface ITarEntryReadStrategy
    {
        /// <summary>
        /// Checks if the object can read the given entry.
        /// </summary>
        /// <param name="tarEntry">Entry to try to read.</param>
        /// <returns>True if current read strategy can read the specified entry.</returns>
        bool CanHandle(TarEntry tarEntry);
        
        /// <summary>
        /// Reads the content of the entry.
        /// </summary>
        /// <param name="tarEntry">Tar entry to read (should be something for wich CanHandle returned True.)</param>
        /// <returns>Byte array of the entry contents.</returns>
        byte[] Read(TarEntry tarEntry);
    }
}
