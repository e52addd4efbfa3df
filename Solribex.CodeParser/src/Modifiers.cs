using System;

namespace Solribex.CodeParser
{
    [Flags]
    public enum Modifiers
    {
        /// <summary>
        /// Any uses the sign bit, apart from every real modifier, so it can act as a wildcard
        /// without clashing with flag tests.
        /// </summary>
        Any = unchecked((int)0x80000000L),
        None = 0,

        // accessor mask
        Private = 1,
        Internal = 2,
        Protected = 4,
        Public = 8,
        /// <summary>
        /// Mask with VisibilityMask to isolate access bits; Protected | Internal together can
        /// express combined access.
        /// </summary>
        VisibilityMask = Private | Internal | Protected | Public,

        // normal modifier masks
        Abstract = 0x10,
        Virtual = 0x20,
        Sealed = 0x40,
        Static = 0x80,
        Override = 0x100,
        Readonly = 0x200,
        Const = 0x400,
        New = 0x800,
        Partial = 0x1000,

        // less common
        Extern = 0x2000,
        Volatile = 0x4000,
        Unsafe = 0x8000,
        Async = 0x10000,
    }

}
