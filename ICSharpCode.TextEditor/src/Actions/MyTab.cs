using System;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Src.Document.CodeSnippets;

namespace ICSharpCode.TextEditor.Actions
{
	/// <summary>
	/// Tab action that expands the word before the caret into a matching snippet, or else indents.
	/// </summary>
	public class MyTab : Tab 
	{
        private readonly IEnumerable<CodeSnippet> _codeSnippets;

        public MyTab(IEnumerable<CodeSnippet> codeSnippets)
        {
            _codeSnippets = codeSnippets;
        }

        /// <summary>
        /// Collects letters, digits and underscores left of the caret; empty at the start of the
        /// document or after other characters.
        /// </summary>
        private static string GetWord(TextArea area)
        {
            var pos = area.Caret.Offset - 1;
		    var s = "";
            if (pos >= 0)
            {
                var document = area.Document;
                while (pos >= 0 && IdLetter(document.GetCharAt(pos)))
                {
                    s = document.GetCharAt(pos--) + s;
                }
            }
            return s;
        }

        private static bool IdLetter(char p)
        {
            return TextUtilities.IsLetterDigitOrUnderscore(p);
        }

        public override void Execute(TextArea textArea)
        {
            if (textArea.Document.ReadOnly)
            {
                return;
            }

            // The whole action undoes as one step.
            textArea.Document.UndoStack.StartUndoGroup();
		
		    if (textArea.SelectionManager.HasSomethingSelected) {
			    foreach (ISelection selection in textArea.SelectionManager.SelectionCollection) {
				    int startLine = selection.StartPosition.Y;
				    int endLine   = selection.EndPosition.Y;

				    // A single-line selection inserts one tab at the caret and ends the loop.
				    if (startLine != endLine) {
					    textArea.BeginUpdate();
					    InsertTabs(textArea.Document, selection, startLine, endLine);
					    textArea.Document.UpdateQueue.Clear();
					    textArea.Document.RequestUpdate(new TextAreaUpdate(TextAreaUpdateType.LinesBetween, startLine, endLine));
					    textArea.EndUpdate();
				    } else {
					    InsertTabAtCaretPosition(textArea);
                        break;
				    }
			    }
			    textArea.Document.CommitUpdate();
			    textArea.AutoClearSelection = false;
		    } else {
                // Keys match case-insensitively; the first match wins.
                var word = GetWord(textArea).ToLower();
                CodeSnippet cs = null;
                foreach (var codeSnippet in _codeSnippets)
                {
                    if (codeSnippet.Key.ToLower() != word) continue;
                    cs = codeSnippet;
                    break;
                }
                if (cs != null)
                {
                    var tabsString = "";
                    // Pads new snippet lines with spaces to the column where the word started,
                    // keeping the body aligned.
                    for (var i = 0; i < textArea.Caret.Column - word.Length; ++i)
                        tabsString += ' ';
                    var c = cs.Body.Replace("\n", "\n" + tabsString);
                    // Only the typed keyword is replaced, at the caret offset minus its length.
                    textArea.Document.Replace(textArea.Caret.Offset - word.Length, word.Length, c);
                    textArea.Refresh();
                }
                else
                    InsertTabAtCaretPosition(textArea);
		    }
		    textArea.Document.UndoStack.EndUndoGroup();
	    }

    }
}
