/*
 * Replaces each ${res:key} tag in a text with ResourceService.GetString(key), copying all other
 * text and tags unchanged; null input gives null.
 */
using System.Text;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Expands the ${res:key} tags of a text from the string table; other tags stay as written.
    /// </summary>
    public static class StringParser
    {
        public static string Parse(string input)
        {
            if (input == null)
            {
                return null;
            }
            StringBuilder output = new StringBuilder();
            int pos = 0;
            while (true)
            {
                int start = input.IndexOf("${", pos);
                // An opening "${" with no later '}' ends parsing, and the rest of the input is
                // copied as written.
                int end = start < 0 ? -1 : input.IndexOf('}', start + 2);
                if (end < 0)
                {
                    output.Append(input, pos, input.Length - pos);
                    return output.ToString();
                }
                output.Append(input, pos, start - pos);
                // The tag runs to the first '}'. So "${a${res:b}}" yields the tag "a${res:b",
                // which is not a res: tag and is copied verbatim; the last loop pass then appends
                // the final "}".
                string tag = input.Substring(start + 2, end - start - 2);
                if (tag.StartsWith("res:"))
                {
                    // The looked-up string is not parsed again, so any tags inside table values
                    // stay as written.
                    output.Append(ResourceService.GetString(tag.Substring(4)));
                }
                else
                {
                    output.Append(input, start, end - start + 1);
                }
                pos = end + 1;
            }
        }
    }
}
