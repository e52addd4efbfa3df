using System;
using System.IO;
using ICSharpCode.NRefactory.CSharp.TypeSystem;

namespace Examples.NRefactoryLogger
{
    /// <summary>
    /// Writes each command-line argument to the log, then prints the log file's name and content.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            var logger = Logger.getInstance();
            foreach (var text in args)
                logger.log(text);

            Console.WriteLine(logger.getFileName());
            Console.Write(File.ReadAllText(logger.getFileName()));
        }
    }
}
