using System.Collections.Generic;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Folding
{
    /// <summary>
    /// Interface for the folding startegies.
    /// </summary>
    public interface IFoldingStrategy
    {
        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document and updates the folding manager
        /// with them.
        /// </summary>
        void UpdateFoldings(FoldingManager manager, TextDocument document);

        /// <summary>
        /// Create <see cref="NewFolding"/>s for the specified document.
        /// </summary>
        IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset);
    }
}
