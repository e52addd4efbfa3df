using System.Windows.Documents;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Utils;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Vi
{
    public static class CaretMoveActions
    {
        internal static void Left(TextArea textArea)
        {
            Left(textArea, 1);
        }

        internal static void Left(TextArea textArea, int times)
        {
            // Clamped to the start of the caret's line, so moving left never wraps; e.g. 3
            // characters in with times 5 lands on the line start.
            int offset = textArea.Caret.Offset - times;
            var line = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
            if (offset < line.Offset) offset = line.Offset;
            textArea.Caret.Offset = offset;
            textArea.Caret.BringCaretToView();

        }

        internal static void Right(TextArea textArea)
        {
            Right(textArea, 1);
        }

        internal static void Right(TextArea textArea, int times)
        {
            int offset = textArea.Caret.Offset + times;
            var line = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
            // Clamped to EndOffset, which excludes the delimiter, so the caret stops before the
            // line break instead of wrapping.
            if (offset > line.EndOffset) offset = line.EndOffset;
            textArea.Caret.Offset = offset;
            textArea.Caret.BringCaretToView();
        }

        internal static void Up(TextArea textArea)
        {
            Up(textArea, 1);
        }

        internal static void Up(TextArea textArea, int times)
        {
            int line = textArea.Caret.Line - times;
            if (line < 0) line = 0;
            textArea.Caret.Line = line;
            textArea.Caret.BringCaretToView();
        }

        internal static void Down(TextArea textArea)
        {
            Down(textArea, 1);
        }

        internal static void Down(TextArea textArea, int times)
        {
            int line = textArea.Caret.Line + times;
            // A count past the last line stops on the last line rather than failing.
            if (textArea.Document.LineCount < line)
                line = textArea.Document.LineCount;
            textArea.Caret.Line = line;
            textArea.Caret.BringCaretToView();
        }

        internal static void LineHome(TextArea textArea)
        {
            // Sent through the WPF editing command with the text area as target, so its own
            // command binding performs the move.
            EditingCommands.MoveToLineStart.Execute(null, textArea);
        }

        internal static void LineEnd(TextArea textArea)
        {
            EditingCommands.MoveToLineEnd.Execute(null, textArea);
        }

        internal static void DocumentEnd(TextArea textArea)
        {
            EditingCommands.MoveToDocumentEnd.Execute(null, textArea);
        }

        internal static void Jump(TextArea textArea, int lineNumber)
        {
            // A null text area is ignored rather than throwing.
            if (textArea == null) return;
            textArea.Caret.Location = new TextLocation(lineNumber, 0);
        }
    }
}
