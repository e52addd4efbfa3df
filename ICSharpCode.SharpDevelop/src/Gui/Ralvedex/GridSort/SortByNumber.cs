using System;
using System.Collections;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex.GridSort
{
    public class SortByNumber : IComparer
    {

        public int Compare(Object x, Object y)
        {

            // Both values are parsed as Int32 from their text. Anything non-integer throws
            // FormatException.
            return (Int32.Parse(x.ToString()).CompareTo(Int32.Parse(y.ToString())));

        }

    }
}
