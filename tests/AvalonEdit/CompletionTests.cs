/*
 * Checks that Summary splits a doc-comment string into its description and its named arguments,
 * keeping the arguments in the order they are written.
 */
using ICSharpCode.AvalonEdit.CodeCompletion;
using Xunit;

namespace Tests.AvalonEdit
{
    public class CompletionTests
    {
        [Fact]
        public void SummaryGivesDescriptionAndArgumentsInOrder()
        {
            var summary = new Summary("--- <summary>Adds two numbers</summary><argument name=\"a\">first</argument><argument name=\"b\">second</argument>");
            Assert.Equal("Adds two numbers", summary.Description);
            Assert.Equal(new[] { "a", "b" }, summary.Arguments.AllKeys);
            Assert.Equal("second", summary.Arguments.GetValues(1)[0]);
        }
    }
}
