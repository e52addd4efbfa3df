using DiffMatchPatch;

namespace AlbeTix.DiffMatchPatchText
{
    /// <summary>
    /// One character-level difference inside a compared line.
    /// </summary>
    public class TxtDiff : Diff
    {
        public TxtDiff(Operation operation, string text)
            : base(operation, text)
        {
        }
    }
}

namespace AlbeTix.APLEditor
{
    // Namespace named by the compare editor's usings.
    internal static class APLEditorNamespace { }
}

namespace AlbeTix.AplKeyboardTools
{
    // Namespace named by the compare editor's usings.
    internal static class AplKeyboardToolsNamespace { }
}
