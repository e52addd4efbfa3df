using ICSharpCode.SharpZipLib.Tar;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// Strategy that delegates to the first inner strategy able to read an entry.
    /// </summary>
    public class AggregatingTarFileReadStrategy : ITarEntryReadStrategy
    {
        /// <summary>
        /// Inner strategies are consulted in array order, so when several can handle one entry the
        /// earliest one wins.
        /// </summary>
        private readonly ITarEntryReadStrategy[] _innerStrategies;

        /// <summary>
        /// Strategy constructor.
        /// </summary>        
        /// <param name="innerStrategies">Collection of strategies to use.</param>
        public AggregatingTarFileReadStrategy(params ITarEntryReadStrategy[] innerStrategies)
        {
            _innerStrategies = innerStrategies;
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Entry to try to read.</param>
        /// <returns>True if current read strategy can read the specified entry.</returns>
        public bool CanHandle(TarEntry tarEntry)
        {
            // An empty array handles nothing, so this returns false, as the null strategy does.
            foreach (ITarEntryReadStrategy readStrategy in this._innerStrategies)
            {
                if (readStrategy.CanHandle(tarEntry))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Interface method.
        /// </summary>
        /// <param name="tarEntry">Tar entry to read (should be something for wich CanHandle returned True.)</param>
        /// <returns>Byte array of the entry contents.</returns>
        public byte[] Read(TarEntry tarEntry)
        {
            // Uses the same first-match order as CanHandle, so Read picks the strategy that made
            // CanHandle return true.
            foreach (ITarEntryReadStrategy readStrategy in this._innerStrategies)
            {
                if (readStrategy.CanHandle(tarEntry))
                    return readStrategy.Read(tarEntry);
            }

            // Only reached when no inner strategy can handle the entry, so callers must check
            // CanHandle first.
            throw new System.InvalidOperationException();
        }
    }
}
