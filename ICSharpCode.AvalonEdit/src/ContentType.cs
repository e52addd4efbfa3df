using System;

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// Content type
    /// </summary>
    [Flags]
    public enum ContentType
    {
        /// <summary>
        /// A address operation
        /// </summary>
        ADP = 1,
        /// <summary>
        /// A secure operation
        /// </summary>
        SEC = 2,
        /// <summary>
        /// A read only operation
        /// </summary>
        READONLY = 4,
        /// <summary>
        /// A open operation
        /// </summary>
        OPEN = 8
    }
}
