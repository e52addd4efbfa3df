using System;

namespace ICSharpCode.SharpZipLib.Src.Core {
    /// <summary>
    /// Handler receives the scanner that found the match and the matched item.
    /// </summary>
    public delegate void MatchHandler(IScanner scanner, Object instance);

    public interface IScanner {
        /// <summary>
        /// Starts the search; each match raises Match.
        /// </summary>
        void Scan();

        event MatchHandler Match;
    }
}
