using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Highlighting;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Effects;
using System.Windows.Threading;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Call-tip popup for a function signature. The bold argument follows the comma count between
    /// StartOffset and EndOffset.
    /// </summary>
    public class FuntionTipWindow : CompletionWindowBase
    {
        private TextEditor textEditor;

        private int totalCommaCount = 0;
        /// <summary>
        /// Index 0 is the text before the highlighted argument, index 1 is that argument, and index
        /// 2 is the rest from its comma or closing parenthesis.
        /// </summary>
        private string[] tipParts = new string[3];

        private string tipText = "";

        private FunctionTipControl functionTip = new FunctionTipControl("", "", "", "", "", "");

        //for inteliSense window summary
        private Summary summary;

        public string TipText { get { return tipText; } }

        public FuntionTipWindow(TextEditor textEditor, string tipText, int highlightIndex, Summary summary)
            : base(textEditor.TextArea, null)
        {
            this.textEditor = textEditor;
            // A borderless, transparent window that sizes itself to the tip control.
            this.SizeToContent = SizeToContent.WidthAndHeight;
            this.WindowStyle = System.Windows.WindowStyle.None;
            this.AllowsTransparency = true;

            this.tipText = tipText;

            this.Content = functionTip;

            this.summary = summary;
            totalCommaCount = GetCommaCount(tipText);

            tipPartProc(highlightIndex);
            AttachEvents();
        }

        public void SetHightLightIndex(int index)
        {
            tipPartProc(index);
        }

        private void AttachEvents()
        {
            TextArea.Document.Changed += Document_Changed;
            TextArea.Caret.PositionChanged += CaretPositionChanged;
        }

        protected override void DetachEvents()
        {
            TextArea.Document.Changed -= Document_Changed;
            TextArea.Caret.PositionChanged -= CaretPositionChanged;

            base.DetachEvents();
        }

        private void CaretPositionChanged(object sender, EventArgs e)
        {
            int offset = TextArea.Caret.Offset;

            // Both ends are inclusive, so a caret just after the last typed character keeps the
            // tip open.
            if (offset < this.StartOffset || offset > this.EndOffset)
            {
                Close();
            }
        }

        private void Document_Changed(object sender, DocumentChangeEventArgs e)
        {
            // AfterInsertion moves EndOffset past text typed exactly at it, so typing at the end
            // grows the watched range.
            EndOffset = e.GetNewOffset(EndOffset, AnchorMovementType.AfterInsertion);

            if( StartOffset <= EndOffset)
            {
                // Only an insertion that is exactly ")" closes the tip. A pasted block that merely
                // contains one does not.
                if (e.InsertedText == ")")
                {
                    Close();
                }

                string curStr = TextArea.Document.GetText(StartOffset, EndOffset - StartOffset);

                int commaCount = GetCommaCount(curStr);

                if (commaCount > totalCommaCount)
                    return;
                else
                    tipPartProc(commaCount);
            }
            else
            {
                Close();
            }
        }

        /// <summary>
        /// Counts commas. For "a, b, c" it returns 2, the zero-based index of the argument being
        /// typed. Commas inside strings or nested calls count too.
        /// </summary>
        private int GetCommaCount(string msg)
        {
            int tempIndex;

            int count = 0;

            while (!((tempIndex = msg.IndexOf(",")) < 0))
            {
                msg = msg.Remove(0, tempIndex + 1);

                count++;
            }

            return count;
        }
          
        private void tipPartChange(int startOffset , int length , int curOffset)
        {
            TextArea.Document.GetTextbyTwowardUntilStopChar(curOffset);

            int tmpOffset = startOffset;

            int count = 0;

            int tmpIndex = 0;

            string str = TextArea.Document.GetText(StartOffset , length);

            while (!((tmpIndex = str.IndexOf(",")) < 0))
            {
                tmpOffset = tmpOffset + tmpIndex;
                str = str.Remove(0, tmpIndex + 1);

                // Only commas whose highlighting brush is black are counted.
                if (GetBrush(tmpOffset).GetColor(null) == Colors.Black)
                {
                    count++;
                }
            }

            if (GetBrush(curOffset).GetColor(null) == Colors.Black && TextArea.Document.GetText(curOffset, 1) == ",")
                tipPartProc(count);
        }

        /// <summary>
        /// Returns the foreground brush of the highlighted section containing offset, with the
        /// section end exclusive. Black is the result when no section covers it.
        /// </summary>
        private ICSharpCode.AvalonEdit.Highlighting.HighlightingBrush GetBrush(int offset)
        {
            HighlightingBrush foregroundBrush = new SimpleHighlightingBrush(Colors.Black);

            int lineNum = TextArea.TextView.Document.GetLineByOffset(offset).LineNumber;

            IHighlightingDefinition CurrentST = textEditor.SyntaxHighlighting;
            IHighlighter m_highlighter = TextArea.TextView.Services.GetService(
                typeof(DocumentHighlighter)) as IHighlighter; 

            HighlightedLine hl = m_highlighter.HighlightLine(lineNum);

            foreach (HighlightedSection section in hl.Sections)
            {
                string str = TextArea.TextView.Document.GetText(section.Offset, section.Length);

                if (offset >= section.Offset && offset < (section.Offset + section.Length))
                {
                    foregroundBrush = section.Color.Foreground;

                    break;
                }                
            }

            return foregroundBrush;
        }
         
        /// <summary>
        /// For "F(a, b, c)" and index 1 this gives "F(a,", then " b" in bold, then ", c)". An index
        /// past the last argument leaves nothing bold. Text without both parentheses is shown
        /// plainly.
        /// </summary>
        private void tipPartProc(int index)
        {
            int tempIndex;

            string text = tipText;

            if ((tipText.IndexOf("(") >= 0) && !(tipText.IndexOf(")") < 0))
            {
                if (tipText != "" || tipText != null)
                {
                    //the function
                    tipParts[0] = "";

                    //the highlight argument
                    tipParts[1] = "";

                    //other arguments
                    tipParts[2] = "";


                    //for function part
                    tempIndex = tipText.IndexOf("(");
                    tipParts[0] = tipText.Substring(0, tempIndex + 1);

                    text = tipText.Remove(0, tempIndex + 1);


                    //for the front other arguments
                    for (int i = 0; i <= index; i++)
                    {
                        if (i > 0)
                        {
                            tempIndex = text.IndexOf(",");
                            tipParts[0] += tipParts[1] + text.Substring(0, tempIndex + 1);

                            text = text.Remove(0, tempIndex + 1);
                        }

                        tempIndex = text.IndexOf(",");

                        if (!(tempIndex < 0))
                        {
                            tipParts[1] = text.Substring(0, tempIndex);

                            text = text.Remove(0, tempIndex);
                        }
                        else
                        {
                            tempIndex = text.IndexOf(")");

                            tipParts[1] = text.Substring(0, tempIndex);

                            text = text.Remove(0, tempIndex);
                        }

                        // A "..." argument absorbs all later commas, so it stays highlighted for
                        // any higher index.
                        if (tipParts[1].Trim() == "...")
                        {
                            break;
                        }
                    }


                    //for the back other arguments
                    tipParts[2] = text;

                    //highlight the argument the function type tip
                    functionTip.TipPart1 = tipParts[0];
                    functionTip.TipPart2 = tipParts[1];
                    functionTip.TipPart3 = tipParts[2];
                }
            }
            else
            {
                functionTip.TipPart1 = text;
                functionTip.TipPart2 = "";
                functionTip.TipPart3 = "";
            }

            if (summary != null)
            {
                functionTip.Description = summary.Description;

                if (summary.Arguments.Count > 0)
                {
                    // Descriptions are looked up by position, so the order of argument elements in
                    // the doc comment must match the signature.
                    if (index < summary.Arguments.Count)
                    {
                        functionTip.ArgumentName = summary.Arguments.Keys[index];
                        // Repeated names share one key. The first value stored under it is the one
                        // shown.
                        functionTip.ArgumentDescription = summary.Arguments.GetValues(index)[0];
                    }
                    else
                    {
                         // Past the end, only a "..." highlight reuses the last argument's
                         // description. Otherwise the argument line keeps what it showed before.
                         if (tipParts[1].Trim() == "...")
                         {
                             functionTip.ArgumentName = summary.Arguments.Keys[summary.Arguments.Count - 1];
                             functionTip.ArgumentDescription = summary.Arguments.GetValues(summary.Arguments.Count - 1)[0];
                         }
                    }
                }
            }
        }
    }
}
