using System;
using System.Linq;

namespace ICSharpCode.SharpZipLib
{
    static class CTool
    {
        /// <summary>
        /// Returns a new array, so writes to the result never touch the segment's backing array.
        /// </summary>
        public static T[] GetByteArray<T>(this ArraySegment<T> pArraySegment)
        {
            T[] copy = new T[pArraySegment.Count];
            // An empty segment yields an empty array; a default segment has a null Array and
            // throws.
            Array.Copy(pArraySegment.Array, pArraySegment.Offset, copy, 0, pArraySegment.Count);
            return copy;
        }
    }
}
