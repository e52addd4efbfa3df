/*
 * Adds a string Replace overload that takes a StringComparison, so matches can be found
 * case-insensitively.
 */
using System;
using System.Text;

namespace ICSharpCode.SharpDevelop.Project
{
    public static class StringExtensions
    {
        /// <summary>
        /// Replaces every occurrence of oldValue, found with the given comparison, by newValue.
        /// </summary>
        public static string Replace(this string text, string oldValue, string newValue, StringComparison comparisonType)
        {
            StringBuilder result = new StringBuilder();
            int start = 0;
            int index;
            while ((index = text.IndexOf(oldValue, start, comparisonType)) >= 0)
            {
                result.Append(text, start, index - start).Append(newValue);
                // The search resumes after the match, so replaced text is never searched again;
                // replacing "x" by "xx" in "ax" gives "axx".
                start = index + oldValue.Length;
            }
            return result.Append(text, start, text.Length - start).ToString();
        }
    }
}
