using System;

namespace Quoll.Utilities.Logging
{
    /// <summary>
    /// A named logger; children carry their parent's name as a prefix.
    /// </summary>
    public interface ILogger
    {
        void ErrorException(string message, Exception ex);

        ILogger GetChild(string name);

        void Trace(string format, params object[] args);
    }
}
