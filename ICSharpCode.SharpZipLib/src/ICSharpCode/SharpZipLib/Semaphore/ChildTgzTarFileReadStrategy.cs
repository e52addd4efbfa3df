using System;
using System.IO;
using ICSharpCode.SharpZipLib.Tar;
using Quoll.Utilities.Logging;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// Strategy for rewriting a nested tgz entry of a tar using an inner strategy.
    /// </summary>
    public class ChildTgzTarFileReadStrategy : ITarEntryReadStrategy
    {
        private readonly TarInputStream _archive;
        private readonly string _filename;
        private readonly ILogger _logger;
        private readonly ITarEntryReadStrategy _readStrategy;

        /// <summary>
        /// Strategy constructor.
        /// </summary>
        /// <param name="archive">Archive to read from.</param>
        /// <param name="filename">Filename within the archive to copy contents from.</param>
        /// <param name="readStrategy">Strategy to be used to read files withing child archive.</param>
        /// <param name="logger">Logger to be used.</param>
        public ChildTgzTarFileReadStrategy(TarInputStream archive, string filename, ITarEntryReadStrategy readStrategy,
            ILogger logger)
        {
            _archive = archive;
            _filename = filename;
            _readStrategy = readStrategy;
            _logger = logger;
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Entry to try to read.</param>
        /// <returns>True if current read strategy can read the specified entry.</returns>
        public bool CanHandle(TarEntry tarEntry)
        {
            // The name must match exactly, case included, and directory entries never match.
            return !tarEntry.IsDirectory && _filename.Equals(tarEntry.Name, StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Tar entry to read (should be something for wich CanHandle returned True.)</param>
        /// <returns>Byte array of the entry contents.</returns>
        public byte[] Read(TarEntry tarEntry)
        {
            // The copied bytes are the current entry of the shared outer archive, so this must run
            // while that stream is positioned on the matching entry and before it advances.
            var memoryStream = new MemoryStream();
            _archive.CopyEntryContents(memoryStream);
            // The stream is rewound so the nested copier reads the child archive from its first
            // byte.
            memoryStream.Position = 0;

            // The nested archive is rewritten with the inner strategy, so replacements can reach
            // entries at any nesting depth.
            var tgzCopier = new TgzCopier(_readStrategy, _logger);
            var stream = tgzCopier.CopyFromTgz(memoryStream);
            // The rewritten child archive is held in memory, and its length sets the size the
            // outer entry gets.
            var destination = new byte[stream.Length];
            stream.Position = 0;
            stream.Read(destination, 0, destination.Length);

            return destination;
        }
    }
}
