using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Quoll.Utilities.Logging;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// Copies a tar or tgz archive entry by entry into a new in-memory tgz, letting a strategy
    /// supply the content of chosen entries.
    /// </summary>
    public class TgzCopier
    {
        private readonly ITarEntryReadStrategy _entryReadStrategy;
        private readonly ILogger _logger;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="entryReadStrategy">File reader implementation for individual entries within an archive.</param>
        /// <param name="logger">Logger to be used.</param>
        public TgzCopier(ITarEntryReadStrategy entryReadStrategy, ILogger logger)
        {
            _entryReadStrategy = entryReadStrategy;
            _logger = logger.GetChild("TGZ");
        }

        /// <summary>
        /// Copies all entries from source tar to destination.        
        /// </summary>
        /// <returns>An in-memory tgz file.</returns>
        /// <param name="srcStream">Stream of the tar to read from.</param>
        public Stream CopyFromTar(Stream srcStream)
        {
            // A TarInputStream is read as it is, so a strategy holding it reads the entry being copied.
            var inArchive = srcStream as TarInputStream ?? new TarInputStream(srcStream);
            return Copy(inArchive);
        }

        /// <summary>
        /// Copies all entries from source tgz to destination.        
        /// </summary>
        /// <returns>An in-memory tgz file.</returns>
        /// <param name="srcStream">Stream of the tgz to read from.</param>
        public Stream CopyFromTgz(Stream srcStream)
        {
            GZipInputStream inputStream = new GZipInputStream(srcStream);
            var inArchive = new TarInputStream(inputStream);
            return Copy(inArchive);
        }

        private Stream Copy(TarInputStream inArchive)
        {
            MemoryStream memoryStream = new MemoryStream();
            // Neither wrapper owns the memory stream, so it stays open and is returned after the
            // gzip stream is closed.
            var gzoStream = new GZipOutputStream(memoryStream) {IsStreamOwner = false};
            using (var outArchive = new TarOutputStream(gzoStream) {IsStreamOwner = false})
            using (TarArchive archive = TarArchive.CreateOutputTarArchive(outArchive))
            {
                for (TarEntry entry = inArchive.GetNextEntry(); entry != null; entry = inArchive.GetNextEntry())
                {
                    _logger.Trace("Reading entry '{0}'", entry.Name);

                    using (var entryContent = new MemoryStream())
                    {
                        // The clone keeps the original header, and only its size is changed before
                        // it is written.
                        var tarEntry = (TarEntry) entry.Clone();
                        // When the strategy handles an entry, the entry's original data is not
                        // copied and the input stream skips it when it moves to the next entry.
                        if (_entryReadStrategy.CanHandle(entry))
                        {
                            var fileContent = _entryReadStrategy.Read(entry);
                            entryContent.Write(fileContent, 0, fileContent.Length);
                            tarEntry.Size = fileContent.Length;
                        }
                        else
                            inArchive.CopyEntryContents(entryContent);

                        var buffer = new byte[entryContent.Length];
                        entryContent.Position = 0;
                        entryContent.Read(buffer, 0, buffer.Length);
                        // The size is set from the bytes actually buffered, because the tar header
                        // must state the exact length written.
                        tarEntry.Size = buffer.Length;
                        outArchive.PutNextEntry(tarEntry);
                        outArchive.Write(buffer, 0, buffer.Length);
                        outArchive.CloseEntry();
                    }
                }
                archive.Close();
            }
            inArchive.Close();
            // Closing the gzip stream writes its trailer; without it the returned archive would be
            // truncated.
            gzoStream.Close();

            // The returned stream is positioned at its end, so callers must rewind it before
            // reading.
            return memoryStream;
        }
    }
}
