/*
 * Tests the folding strategies by the text each folding covers: brace blocks, FUNCTION and MAIN
 * blocks, and a folding that survives an edit and a second update.
 */
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Folding;
using Xunit;

namespace Tests.AvalonEdit
{
    public class FoldingTests
    {
        /// <summary>
        /// Runs one update on a new manager and returns the text under each folding, in the order
        /// AllFoldings gives them.
        /// </summary>
        static string[] Foldings(AbstractFoldingStrategy strategy, TextDocument document)
        {
            var manager = new FoldingManager(document);
            strategy.UpdateFoldings(manager, document);
            return manager.AllFoldings.Select(f => document.GetText(f.StartOffset, f.EndOffset - f.StartOffset)).ToArray();
        }

        [Fact]
        public void BraceBlocksSpanningLinesFold()
        {
            var document = new TextDocument("a {\n  b {\n  }\n}\nc { }");
            // The outer block is listed before the inner one, and "c { }", which opens and closes
            // on one line, gives no folding.
            Assert.Equal(new[] { "{\n  b {\n  }\n}", "{\n  }" }, Foldings(new BraceFoldingStrategy(), document));
        }

        [Fact]
        public void FunctionAndMainBlocksFoldInOrder()
        {
            // The commented "# FUNCTION x" line gives no folding; the MAIN fold starts right after
            // the word MAIN and the function fold right after FUNCTION.
            var document = new TextDocument("MAIN\n FUNCTION f\n END FUNCTION\nEND MAIN\n# FUNCTION x\n");
            Assert.Equal(new[] { "\n FUNCTION f\n END FUNCTION\nEND MAIN", " f\n END FUNCTION" },
                         Foldings(new FunctionFoldingStrategy(), document));
        }

        [Fact]
        public void FoldsFollowEditsAndKeepTheirState()
        {
            var document = new TextDocument("x {\n}\n");
            var manager = new FoldingManager(document);
            var strategy = new BraceFoldingStrategy();
            strategy.UpdateFoldings(manager, document);
            manager.AllFoldings.Single().IsFolded = true;
            // The inserted line is 8 characters, moving the brace from offset 2 to 10; the second
            // update keeps the existing folding and its folded state.
            document.Insert(0, "// head\n");
            strategy.UpdateFoldings(manager, document);
            var folding = manager.AllFoldings.Single();
            Assert.True(folding.IsFolded);
            Assert.Equal(10, folding.StartOffset);
        }
    }
}
