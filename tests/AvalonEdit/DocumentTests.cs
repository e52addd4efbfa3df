/*
 * Tests the editor's text model: byte counts of text with wide characters, the peeker that copies
 * a chunk while measuring it, bookmarks and breakpoints that move with edits to their lines, and
 * undo of a group of edits.
 */
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using Xunit;

namespace Tests.AvalonEdit
{
    public class DocumentTests
    {
        [Fact]
        public void ByteCountsTreatWideCharactersAsTwoBytes()
        {
            TextByteCount.SetByteCount("a\u00e9\u4e2db");
            // Region 1..2 covers é and 中, counted 1 and 2, giving 3; the region -5..99 reaches
            // past both ends and gives the whole string's 1 + 1 + 2 + 1 = 5.
            Assert.Equal(3, TextByteCount.GetRegionByteCount(1, 2));
            Assert.Equal(5, TextByteCount.GetRegionByteCount(-5, 99));
            Assert.Equal(2, TextByteCount.GetByteCount(2));
        }

        [Fact]
        public void PeekerCopiesUpToTheLimitButMeasuresAll()
        {
            char[] chunk = "h\u00e9llo".ToCharArray();
            var state = new TextDocumentPeekers.MeasureCopyState { TextBuffer = new char[10], MaxCopyLength = 3 };
            // Only three characters fit under MaxCopyLength, but all five are measured: h, l, l
            // and o at one byte and é at two make 6.
            TextDocumentPeekers.MeasureAndCopy(chunk, 0, chunk.Length, state);
            Assert.Equal("h\u00e9l", new string(state.TextBuffer.Span.Slice(0, state.TextOffset).ToArray()));
            Assert.Equal(6, state.ByteLength);
        }

        [Fact]
        public void BookmarkAndBreakpointFollowTheirLine()
        {
            var document = new TextDocument("one\r\n    two = 2\r\nthree");
            var bookmark = new Bookmark(document.GetLineByNumber(3), 0);
            var breakpoint = new Breakpoint(document.GetLineByNumber(2));
            // The line has four leading spaces, and the expected column 5 falls just after them.
            Assert.Equal(5, breakpoint.Character);

            document.Insert(0, "zero\n");
            document.Insert(document.GetLineByNumber(4).EndOffset, "!");
            Assert.Equal(4, bookmark.LineNumber);
            Assert.Equal("three!", bookmark.Text);
            Assert.Equal(3, breakpoint.LineNumber);

            // Removing a line with the break before it, as vi's dd does, deletes that line.
            int start = document.GetLineByNumber(2).EndOffset;
            document.Remove(start, document.GetLineByNumber(3).EndOffset - start);
            // With its line gone the breakpoint reports line -1, yet it keeps the text it was set
            // on.
            Assert.Equal(-1, breakpoint.LineNumber);
            Assert.Equal("    two = 2", breakpoint.Text);
        }

        [Fact]
        public void UndoRevertsAGroupOfEdits()
        {
            var document = new TextDocument("ab\ncd");
            document.UndoStack.StartUndoGroup();
            // The insert makes "ab\nxy\ncd" (three lines) and the remove "b\nxy\ncd"; the single
            // Undo below must revert both because they share a group.
            document.Insert(2, "\nxy");
            document.Remove(0, 1);
            document.UndoStack.EndUndoGroup();
            Assert.Equal(3, document.LineCount);
            document.UndoStack.Undo();
            Assert.Equal("ab\ncd", document.Text);
            Assert.Equal(2, document.LineCount);
        }
    }
}
