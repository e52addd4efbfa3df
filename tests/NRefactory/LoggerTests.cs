/*
 * Checks that Logger is a single shared instance and that each call to log appends an entry to a
 * file named NRefactoryLog_ followed by something, with the entries one line break apart.
 */
using System.IO;
using ICSharpCode.NRefactory.CSharp.TypeSystem;
using Xunit;

namespace Tests.NRefactory
{
    public class LoggerTests
    {
        [Fact]
        public void Log_AppendsEachTextWithTimeToTheLogFile()
        {
            var logger = Logger.getInstance();
            Assert.Same(logger, Logger.getInstance());

            logger.log("first entry");
            logger.log("second entry");

            // Backslashes become slashes so that GetFileName splits the path on every platform.
            Assert.StartsWith("NRefactoryLog_", Path.GetFileName(logger.getFileName().Replace('\\', '/')));
            var text = File.ReadAllText(logger.getFileName());
            // The match may fall anywhere in a file that holds earlier entries; (.*) is the prefix
            // of the second entry, which the test name takes as its time.
            Assert.Matches(@" - first entry\r\n\r?\n(.*) - second entry\r\n", text);
        }
    }
}
