namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    public enum CodeCompletionKeyPressResult
    {
        None,
        Completed,
        /// <summary>
        /// The key is inserted as typed after the completion.
        /// </summary>
        CompletedIncludeKeyInCompletion,	// complete the selected item, but do not eat the key (causing the key to also be added to the text editor)
        EatKey
    }

    public enum CompletionItemListKeyResult
    {
        NormalKey,
        InsertionKey,
        BeforeStartKey,
        Cancel
    }

    public interface IInsightWindowHandler
    {
        void InitializeOpenedInsightWindow(TextEditor editor, DesignerInsightWindow insightWindow);
        /// <summary>
        /// Returns true when a comma should refresh the insight window, which is handed back
        /// through the out parameter.
        /// </summary>
        bool InsightRefreshOnComma(TextEditor editor, char ch, out DesignerInsightWindow insightWindow);

        void HighlightParameter(InsightWindow window, int index);
    }

    public interface ICodeCompletionBinding
    {
        CodeCompletionKeyPressResult HandleKeyPress(TextEditor editor, char ch);

        /// <summary>
        /// Called when Ctrl+Space is pressed.
        /// </summary>
        /// <param name="editor">The code editor.</param>
        /// <returns>True if the key press was handled by displaying/updating the completion window; otherwise false.</returns>
        bool CtrlSpace(TextEditor editor);
    }
}
