using System.Collections.Generic;
using System.Text;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Folding
{
    /// <summary>
    /// Allows producing foldings from a document based on FUNCTION and MAIN blocks.
    /// </summary>
    public class FunctionFoldingStrategy : AbstractFoldingStrategy
    {
        /// <summary>
        /// Keywords are matched case-insensitively, by current culture, and only outside comments
        /// and braces.
        /// </summary>
        readonly string FunctionStart = "FUNCTION";
        readonly string FunctionEnd = "END FUNCTION";
        readonly string MainStart = "MAIN";
        readonly string MainEnd = "END MAIN";

        /// <summary>
        /// Creates a new FunctionFoldingStrategy.
        /// </summary>
        public FunctionFoldingStrategy()
        {
        }

        /// <summary>
        /// This strategy never reports errors, so firstErrorOffset is always -1.
        /// </summary>
        public override IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset)
        {
            firstErrorOffset = -1;
            return CreateNewFoldings(document);
        }

        /// <summary>
        /// Scans character by character and builds the current word in checkAvableWord. Starts are
        /// pushed on a stack so nested blocks pair with the nearest open keyword. An END with no
        /// open keyword is ignored.
        /// </summary>
        public IEnumerable<NewFolding> CreateNewFoldings(ITextSource document)
        {
            List<NewFolding> newFoldings = new List<NewFolding>();

            Stack<int> startOffsets = new Stack<int>();
            int lastNewLineOffset = 0;
            var checkAvableWord = new StringBuilder();
            bool isDocumented = false;
            bool isWordBlock = false;

            for (int i = 0; i < document.TextLength; i++)
            {
                char c = document.GetCharAt(i);
                // The word buffer is cleared as soon as it can no longer be a prefix of any
                // keyword, so the buffer always holds a possible keyword prefix.
                checkAvableWord.Append(c);

                switch (c)
                {
                    // A newline ends a line comment and the current word, and records where the
                    // current line starts.
                    case '\r':
                    case '\n':
                        {
                            isDocumented = false;
                            lastNewLineOffset = i + 1;
                            checkAvableWord.Clear();
                        }
                        break;
                    case '#':
                        {
                            checkAvableWord.Clear();
                            isDocumented = true;
                        }
                        break;
                    // Only "--" starts a comment. The second dash is skipped by ++i, and a single
                    // dash is treated as an ordinary character.
                    case '-':
                        {
                            if (i + 1 >= document.TextLength)
                            {
                                break;
                            }
                            var next = document.GetCharAt(i + 1);
                            if (next != c)
                            {
                                break;
                            }
                            ++i;
                            checkAvableWord.Clear();
                            isDocumented = true;
                        }
                        break;
                    // Braces are not counted. The first '}' ends the block even when the braces
                    // are nested.
                    case '{':
                        {
                            isWordBlock = true;
                        }
                        break;
                    case '}':
                        {
                            isWordBlock = false;
                        }
                        break;
                }
                if (!isDocumented && !isWordBlock)
                {
                    if (checkAvableWord.ToString().Equals(FunctionStart, System.StringComparison.CurrentCultureIgnoreCase) ||
                         checkAvableWord.ToString().Equals(MainStart, System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        checkAvableWord.Clear();
                        // The pushed offset is the keyword's last character, so the fold later
                        // starts just after the keyword at startOffset + 1.
                        startOffsets.Push(i);
                    }
                    else if (checkAvableWord.ToString().Equals(FunctionEnd, System.StringComparison.CurrentCultureIgnoreCase) ||
                        checkAvableWord.ToString().Equals(MainEnd, System.StringComparison.CurrentCultureIgnoreCase))
                    {
                        if (startOffsets.Count > 0)
                        {
                            checkAvableWord.Clear();
                            int startOffset = startOffsets.Pop();
                            // don't fold if opening keyword is on the same line
                            if (startOffset < lastNewLineOffset)
                            {
                                // The fold runs from just after the opening keyword through the
                                // last character of the END keyword.
                                newFoldings.Add(new NewFolding(startOffset + 1, i + 1));
                            }
                        }
                    }
                    else
                    {
                        if (!FunctionStart.StartsWith(checkAvableWord.ToString(), System.StringComparison.CurrentCultureIgnoreCase) &&
                            !MainStart.StartsWith(checkAvableWord.ToString(), System.StringComparison.CurrentCultureIgnoreCase)  &&
                            !FunctionEnd.StartsWith(checkAvableWord.ToString(), System.StringComparison.CurrentCultureIgnoreCase) &&
                            !MainEnd.StartsWith(checkAvableWord.ToString(), System.StringComparison.CurrentCultureIgnoreCase))
                        {
                            checkAvableWord.Clear();
                        }
                    }
                }
            }

            newFoldings.Sort((a, b) => a.StartOffset.CompareTo(b.StartOffset));
            return newFoldings;
        }
    }
}
