/*
 * Formats each call as a local timestamp, a level word and the message, adds the exception on the
 * next line when one is given, and writes the result to standard error.
 */
using System;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Writes the program's log lines to the standard error stream.
    /// </summary>
    public static class LoggingService
    {
        public static void Debug(object message)
        {
            Write("DEBUG", message, null);
        }

        public static void Info(object message)
        {
            Write("INFO", message, null);
        }

        public static void Warn(object message)
        {
            Write("WARN", message, null);
        }

        public static void Error(object message)
        {
            Write("ERROR", message, null);
        }

        public static void Error(object message, Exception exception)
        {
            Write("ERROR", message, exception);
        }

        static void Write(string level, object message, Exception exception)
        {
            // Concatenation turns a null message into nothing; a given exception is appended
            // through its ToString, which includes its stack trace.
            Console.Error.WriteLine(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") + " " + level + " " + message
                + (exception == null ? "" : Environment.NewLine + exception));
        }
    }
}
