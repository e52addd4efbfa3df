using System;

namespace Quoll.Utilities.Logging
{
    /// <summary>
    /// Hands out loggers that write errors to standard error and trace lines to System.Diagnostics.Trace.
    /// </summary>
    public static class CseLogger
    {
        public static ILogger GetRootLogger(string name)
        {
            return new NamedLogger(name);
        }

        private class NamedLogger : ILogger
        {
            private readonly string name;

            public NamedLogger(string name)
            {
                this.name = name;
            }

            public void ErrorException(string message, Exception ex)
            {
                Console.Error.WriteLine("{0:yyyy-MM-dd HH:mm:ss} ERROR {1} - {2}{3}{4}", DateTime.Now, name, message, Environment.NewLine, ex);
            }

            public ILogger GetChild(string name)
            {
                return new NamedLogger(this.name + "." + name);
            }

            public void Trace(string format, params object[] args)
            {
                System.Diagnostics.Trace.WriteLine(string.Format("{0:yyyy-MM-dd HH:mm:ss} TRACE {1} - {2}", DateTime.Now, name, string.Format(format, args)));
            }
        }
    }
}
