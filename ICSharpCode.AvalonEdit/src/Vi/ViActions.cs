using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Document;
using SpecDesignerCommon;
using Microsoft.Practices.Prism.Events;
using SpecDesignerCommon.Events;

namespace ICSharpCode.AvalonEdit.Vi
{
    /// <summary>
    /// Static Vi command helpers for an AvalonEdit TextArea; most return early on a null text area,
    /// but several methods dereference it without that check.
    /// </summary>
    public static class ViActions
    {
        /// <summary>
        /// Caret type change
        /// </summary>
        internal static void SetCaretType(TextArea textArea, bool isEnableViMode)
        {
            // Entering vi mode starts a one-character box selection so the caret is drawn as a
            // block over the current character.
            if (isEnableViMode)
            {
                ViActions.BoxSelect(textArea, ViActions.CaretMovementType.CharRight);
            }
            else
            {
                textArea.Selection = new ICSharpCode.AvalonEdit.Editing.EmptySelection(textArea);
                // 選択モードからnormalモードに遷移した時、誤操作防止のためselectionをemptyとする
            }
        }

        /// <summary>
        /// Opens an empty line below the current one and leaves the caret at its start, as with vi
        /// "o".
        /// </summary>
        internal static void NewLineBelow(TextArea textArea)
        {
            textArea.ClearSelection();
            DocumentLine oCurrentLine = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
            TextLocation oCurrentLineEndPosition = textArea.Document.GetLocation(oCurrentLine.EndOffset);
            // The caret is moved to the end offset, which excludes the line delimiter, so the
            // newline is inserted before the existing break and the rest of the line is untouched.
            textArea.Caret.Location = oCurrentLineEndPosition;
            textArea.ReplaceSelectionWithText("\n");
            // Column 0 is passed as given; the new line is the current line number plus one
            // because the newline was just inserted after this line.
            textArea.Caret.Location = new TextLocation(oCurrentLine.LineNumber + 1, 0);

        }

        /// <summary>
        /// Opens an empty line above, as with vi "O"; inserting at the line start pushes the
        /// current text down one line.
        /// </summary>
        internal static void NewLineAbove(TextArea textArea)
        {
            textArea.ClearSelection();
            DocumentLine oCurrentLine = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
            TextLocation oCurrentLineStartPosition = textArea.Document.GetLocation(oCurrentLine.Offset);

            textArea.Caret.Location = oCurrentLineStartPosition;
            // The caret is moved back afterwards, so it ends up at the start of the new empty
            // line.
            textArea.ReplaceSelectionWithText("\n");
            textArea.Caret.Location = oCurrentLineStartPosition;
        }

        /// <summary>
        /// Deletes the character under the caret, as with vi "x"; a non-empty selection is removed
        /// instead.
        /// </summary>
        internal static void RemoveChar(TextArea textArea)
        {
            //  選択文字があった場合
            if(!textArea.Selection.IsEmpty)
            {
                RemoveSeletion(textArea);
                return;
            }
           
            TextLocation oCurrentLocation = textArea.Caret.Position.Location;
            int iCurrentOffset = textArea.Document.GetOffset(oCurrentLocation);
            // The location is captured before the deletion so the caret can be put back in the
            // same column afterwards.
            TextLocation oCurrentPosition = textArea.Document.GetLocation(iCurrentOffset);

            DocumentLine oCurrentLine = textArea.Document.GetLineByOffset(iCurrentOffset);
            // The end is clamped to the line's EndOffset, so on an empty line or at the end of a
            // line nothing is deleted and the line break is never joined. For example, caret 10
            // with line end 10 gives the range 10..10.
            int iEndOffset = (iCurrentOffset + 1) > oCurrentLine.EndOffset? oCurrentLine.EndOffset : iCurrentOffset + 1;

            textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, iCurrentOffset,iEndOffset);
            textArea.RemoveSelectedText();
            textArea.Caret.Position = new TextViewPosition(oCurrentPosition);
        }

        /// <summary>
        /// Moves the caret left and then deletes under it, as with vi "X"; at the start of a line
        /// the result depends on CaretMoveActions.Left.
        /// </summary>
        internal static void RemovePreviosChar(TextArea textArea)
        {
            CaretMoveActions.Left(textArea);
            RemoveChar(textArea);
        }

        internal static void RemoveLine(TextArea textArea)
        {
            RemoveLine(textArea, false);
        }

        /// <summary>
        /// With isKeepLine the text from the caret to the end of the line is cut, as with vi "D",
        /// and the line itself stays. Otherwise the whole line and one adjacent line break are cut,
        /// as with vi "dd".
        /// </summary>
        internal static void RemoveLine(TextArea textArea,bool isKeepLine)
        {
            DocumentLine oCurrentLine = textArea.Document.GetLineByNumber(textArea.Caret.Line);
            int iOffset = oCurrentLine.Offset;

            // A line counts as first, or final, when the section provider forbids inserting just
            // before it, or just after it, as well as when it is really the first or last line.
            // This keeps deletions inside the editable section.
            bool isFirstLine = 1 == oCurrentLine.LineNumber || (!textArea.Document.SectionProvider.CanInsert(oCurrentLine.Offset - 1));
            bool isFinalLine = textArea.Document.LineCount == oCurrentLine.LineNumber || !textArea.Document.SectionProvider.CanInsert(oCurrentLine.EndOffset + 1);

            // A first line takes its own trailing break (after EndOffset). Any later line takes the
            // preceding break (before Offset), so no empty line is left behind. When the line is both
            // first and final, only its text is removed.
            if (isFirstLine && !isFinalLine)
            {
                textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, isKeepLine? textArea.Caret.Offset : oCurrentLine.Offset, isKeepLine? oCurrentLine.EndOffset : oCurrentLine.EndOffset + oCurrentLine.DelimiterLength);
            }
            else if (isFirstLine && isFinalLine)
            {
                textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, isKeepLine? textArea.Caret.Offset : oCurrentLine.Offset, isKeepLine? oCurrentLine.EndOffset : oCurrentLine.EndOffset);
            }
            else if (!isFirstLine)
            {
                textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, isKeepLine?textArea.Caret.Offset : oCurrentLine.Offset - oCurrentLine.PreviousLine.DelimiterLength, isKeepLine?oCurrentLine.EndOffset : oCurrentLine.EndOffset);
            }

            // copy to clipboard
            string szText = textArea.Selection.GetText();
            // Stored as Text, while CopyLine stores UnicodeText; a later paste reads whichever
            // format is present.
            Clipboard.SetData(DataFormats.Text, szText);

            textArea.RemoveSelectedText();
            // After the line is removed, its old start offset is the start of the next line. For a
            // final line, it is just past the previous line.
            textArea.Caret.Offset = iOffset;
        }

        /// <summary>
        /// 指定行数を削除する
        /// </summary>
        internal static void RemoveLine(TextArea textArea,int times)
        {
            if (textArea == null)
            {
                return ;
            }

            textArea.Document.UndoStack.StartUndoGroup();
            string szRemovedText = string.Empty;
            for (int i = 0; i < times; i++)
            {
                RemoveLine(textArea);
                szRemovedText += Clipboard.GetText();
                Clipboard.SetData(DataFormats.Text, szRemovedText);
            }
            textArea.Document.UndoStack.EndUndoGroup();
        }

        /// <summary>
        /// Deletes the selection and puts the caret at the smaller visual column of the first
        /// segment, plus one, which turns the 0-based visual column into a 1-based one. This
        /// assumes at least one segment whose runtime type is SelectionSegment.
        /// </summary>
        internal static void RemoveSeletion(TextArea textArea)
        {
            if (textArea == null)
            {
                return;
            }
            // 行の削除範囲(行をまたぐ場合あり)
            IEnumerable<ISegment> iter = textArea.Selection.Segments.Cast<ISegment>();
            ICSharpCode.AvalonEdit.Editing.SelectionSegment oSegement = iter.ElementAt(0) as ICSharpCode.AvalonEdit.Editing.SelectionSegment;
            DocumentLine oLine = textArea.Document.GetLineByOffset(oSegement.StartOffset);
            textArea.RemoveSelectedText();
            // empty 
            textArea.Selection = new ICSharpCode.AvalonEdit.Editing.EmptySelection(textArea);
            // caret設定            
            textArea.Caret.Position = new TextViewPosition(oLine.LineNumber, ((oSegement.EndVisualColumn > oSegement.StartVisualColumn)? oSegement.StartVisualColumn : oSegement.EndVisualColumn) + 1 );
        }

        /// <summary>
        /// Pastes on a new line below the current one, as with vi "p". The inserted newline and the
        /// paste are grouped, so a single undo reverts both.
        /// </summary>
        internal static void PasteAfter(TextArea textArea)
        {
            // create undo group
            textArea.Document.UndoStack.StartUndoGroup();
            DocumentLine oCurrentLine = textArea.Document.GetLineByNumber(textArea.Caret.Line);
            textArea.Caret.Offset = oCurrentLine.EndOffset;
            textArea.ReplaceSelectionWithText("\n");
            // paste 
            ApplicationCommands.Paste.Execute(null, textArea);
            // end undo group
            textArea.Document.UndoStack.EndUndoGroup();
        }

        /// <summary>
        /// Pastes at the start of the current line and then inserts a newline, as with vi "P", so
        /// the pasted text ends up on its own line above. Both steps are grouped for undo.
        /// </summary>
        internal static void PasteBefore(TextArea textArea)
        {
            // create undo group
            textArea.Document.UndoStack.StartUndoGroup();
            DocumentLine oCurrentLine = textArea.Document.GetLineByNumber(textArea.Caret.Line);
            textArea.Caret.Offset = oCurrentLine.Offset;
            // paste
            ApplicationCommands.Paste.Execute(null, textArea);
            textArea.ReplaceSelectionWithText("\n");
            // end undo group
            textArea.Document.UndoStack.EndUndoGroup();
        }

        /// <summary>
        /// Undo and redo can leave the restored text selected; the selection is dropped so a
        /// following vi command does not act on it.
        /// </summary>
        internal static void Undo(TextArea textArea)
        {
            ApplicationCommands.Undo.Execute(null, textArea);
            if(textArea.Selection.Length > 0)
            {
                textArea.Selection = new ICSharpCode.AvalonEdit.Editing.EmptySelection(textArea);
            }
        }

        internal static void Redo(TextArea textArea)
        {
            ApplicationCommands.Redo.Execute(null, textArea);
            if (textArea.Selection.Length > 0)
            {
                textArea.Selection = new ICSharpCode.AvalonEdit.Editing.EmptySelection(textArea);
            }
        }

        internal static void CopyLine(TextArea textArea)
        {
            if (textArea == null)
            {
                return;
            }

            DocumentLine oCurrentLine = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
            ICSharpCode.AvalonEdit.Editing.Selection selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, oCurrentLine.Offset, oCurrentLine.EndOffset);
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.UnicodeText, selection.GetText());
        }

        /// <summary>
        /// Yanks times lines starting at the caret line. The line after the last one must exist:
        /// GetLineByNumber throws when the current line number plus times minus one is past
        /// LineCount or below 1.
        /// </summary>
        internal static void CopyLines(TextArea textArea ,int times)
        {
            if (textArea == null)
            {
                return;
            }

            DocumentLine oCurrentLine = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
            DocumentLine oLastLine = textArea.Document.GetLineByNumber(oCurrentLine.LineNumber + times - 1);
            ICSharpCode.AvalonEdit.Editing.Selection selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, oCurrentLine.Offset, oLastLine.EndOffset);
            Clipboard.Clear();
            Clipboard.SetData(DataFormats.Text, selection.GetText());
        }

        internal static void CopySelection(TextArea textArea)
        {
            if (textArea == null)
            {
                return;
            }

            Clipboard.Clear();

            // copy to clipboard
            Clipboard.SetData(DataFormats.Text, textArea.Selection.GetText());

            //  empty selection 
            textArea.ClearSelection();
        }

        internal static void Save(TextArea textArea)
        {
            if (textArea == null)
            {
                return;
            }

            ApplicationCommands.Save.Execute(null,textArea);
        }

        /// <summary>
        /// Tokens whose presence marks a search string as a regular expression. Any one of them,
        /// anywhere in the string, switches the search to regex mode. For example, "a.b" counts as
        /// a regex.
        /// </summary>
        private static readonly string[] RegularPattern = new string[] { "^", "$", ".", "*","\\+","\\=","\\?" };
        private static bool SearchTargetIsRegularExpression(string target)
        {
            bool isRegular=false;
            for(int i=0;i<RegularPattern.Length;i++)
            {
                if(target.Contains(RegularPattern[i]))
                {
                    isRegular = true;
                    break;
                }
            }
            return isRegular;
        }

        /// <summary>
        /// SearchFromCaret
        /// </summary>
        internal static void Search(PackageKey key, string target, bool isForward)
        {
            if (string.IsNullOrWhiteSpace(target))
            {
                return;
            }

            SearchKeywordEventArgs searchKeywordEventArgs = new SearchKeywordEventArgs(key, target, true);
            searchKeywordEventArgs.IsSearchFromCaret = true;
            searchKeywordEventArgs.Direction = isForward ? SearchDirection.Forward : SearchDirection.Backward;
            searchKeywordEventArgs.IsLoop = true;
            searchKeywordEventArgs.IsRegExMode = SearchTargetIsRegularExpression(target);
            EventAggregatorManager.Global.GetEvent<SearchFromCaret>().Publish(searchKeywordEventArgs);
        }

        internal static void SearchWithRegularExpression(PackageKey key, string target, bool isForward)
        {
            if (string.IsNullOrWhiteSpace(target))
            {
                return;
            }

            SearchKeywordEventArgs searchKeywordEventArgs = new SearchKeywordEventArgs(key, target, true);
            searchKeywordEventArgs.IsSearchFromCaret = true;
            searchKeywordEventArgs.Direction = isForward ? SearchDirection.Forward : SearchDirection.Backward;
            searchKeywordEventArgs.IsLoop = true;
            searchKeywordEventArgs.IsRegExMode = true;
            EventAggregatorManager.Global.GetEvent<SearchFromCaret>().Publish(searchKeywordEventArgs);
        }

        /// <summary>
        /// Selects the word to the left of the caret and searches forward for it, as with vi "*".
        /// The selection is left in place, and the trimmed word is returned.
        /// </summary>
        internal static string SearchCurrentWord(PackageKey key, TextArea textArea)
        {
            string kewWord = String.Empty;
            EditingCommands.SelectLeftByWord.Execute(null, textArea);
            kewWord = textArea.Selection.GetText().Trim();
            Search(key, kewWord, true);

            return kewWord;
        }

        internal static void PageUp(TextArea textArea)
        {
            if (textArea == null)
            {
                return;
            }

            EditingCommands.MoveUpByPage.Execute(null, textArea);
        }

        internal static void PageDown(TextArea textArea)
        {
            if (textArea == null)
            {
                return;
            }

            EditingCommands.MoveDownByPage.Execute(null, textArea);
        }

        /// <summary>
        /// Handles ":N" and ":$". Zero is treated as line 1. Numbers that are negative or past the
        /// last line, and any other text, are ignored.
        /// </summary>
        internal static void GoTo(TextArea textArea, string command)
        {
            if (textArea == null)
            {
                return;
            }

            int destLineNumber=0;
            if (int.TryParse(command, out destLineNumber))
            {
                if (destLineNumber == 0)
                {
                    destLineNumber = 1;
                }

                if (destLineNumber > 0 && destLineNumber <= textArea.Document.LineCount)
                {
                    DocumentLine oLine = textArea.Document.GetLineByNumber(destLineNumber);
                    textArea.Caret.Offset = oLine.Offset;
                    textArea.ScrollTo(oLine.LineNumber);
                }
            }
            else if (command == "$")
            {
                DocumentLine oLine = textArea.Document.GetLineByNumber(textArea.Document.LineCount);
                textArea.Caret.Offset = oLine.Offset;
                textArea.ScrollTo(oLine.LineNumber);
            }
        }

        internal static void GoTo(TextArea textArea, int lineNumber)
        {
            if (textArea == null)
            {
                return;
            }

            if (lineNumber > 0 && lineNumber <= textArea.Document.LineCount)
            {
                DocumentLine oLine = textArea.Document.GetLineByNumber(lineNumber);
                textArea.Caret.Offset = oLine.Offset;
                textArea.ScrollTo(oLine.LineNumber);
            }
        }

        public enum CaretMovementType
        {
            CharLeft,
            CharRight,
            CharDown,
            CharUp,
            WordLeft,
            WordRight,
            LineUp,
            LineDown,
            PageUp,
            PageDown,
            LineStart,
            LineEnd,
            DocumentStart,
            DocumentEnd,
        }

        internal static void BoxSelect(TextArea textArea, CaretMovementType movement)
        {
            if (textArea == null)
            {
                return;
            }

            switch (movement)
            {
                case CaretMovementType.CharDown:
                case CaretMovementType.LineDown:
                    ICSharpCode.AvalonEdit.Editing.RectangleSelection.BoxSelectDownByLine.Execute(null, textArea);
                    break;
                case CaretMovementType.CharRight:
                    ICSharpCode.AvalonEdit.Editing.RectangleSelection.BoxSelectRightByCharacter.Execute(null, textArea);
                    break;
                case CaretMovementType.CharLeft:
                    ICSharpCode.AvalonEdit.Editing.RectangleSelection.BoxSelectLeftByCharacter.Execute(null, textArea);
                    break;
                case CaretMovementType.CharUp:
                case CaretMovementType.LineUp:
                    ICSharpCode.AvalonEdit.Editing.RectangleSelection.BoxSelectUpByLine.Execute(null, textArea);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Moves the caret to the top line of a box selection, at its left edge (forward) or one
        /// column past its right edge (backward). A multi-line selection is then rebuilt as a
        /// zero-width box from that column down.
        /// </summary>
        internal static void MoveBoxSelection(TextArea textArea, bool isForward)
        {
            // caret移動用の座標
            TextViewPosition start = textArea.Selection.StartPosition;
            TextViewPosition end = textArea.Selection.EndPosition;
            // start.lineが小さくなるようにする
            if (start.Line > end.Line)
            {
                TextViewPosition tmp = start;
                start = end;
                end = tmp;
            }
            // start.lineからend.lineまでの行数=回数
            int times = end.Line - start.Line;
            if (isForward)
            {
                // The caret is positioned explicitly so that typing after a drag selection does
                // not jump back to where the caret was before the drag.
                textArea.Caret.Position = new TextViewPosition(start.Location, start.VisualColumn);  // 一回線dragすると範囲指定完了し、キーボード入力開始時に範囲指定前のcaretの座標に戻る不具合用
            }
            else
            {
                IEnumerable<ISegment> iter = textArea.Selection.Segments.Cast<ISegment>();
                ICSharpCode.AvalonEdit.Editing.SelectionSegment oSegement = iter.ElementAt(0) as ICSharpCode.AvalonEdit.Editing.SelectionSegment;
                textArea.Caret.Position = new TextViewPosition(start.Line, ((oSegement.EndVisualColumn > oSegement.StartVisualColumn) ? oSegement.EndVisualColumn : oSegement.StartVisualColumn) + 1);
            }
            // Clearing DesiredXPos makes later vertical moves use the new column instead of an
            // older remembered x position.
            textArea.Caret.DesiredXPos = Double.NaN;
            // 始まりと終わりの座標が同じ場合（一行のみの選択場合）、リストの最初の1要素目内の選択範囲を消すため
            if (start.Line == end.Line)
            {
                textArea.Selection = new ICSharpCode.AvalonEdit.Editing.EmptySelection(textArea);
                return;
            }

            textArea.Selection = new ICSharpCode.AvalonEdit.Editing.SimpleSelection(textArea, textArea.Caret.Position, textArea.Caret.Position);
            // One BoxSelectDownByLine per line in the original span rebuilds a box of the same
            // height.
            for (int i = 0; i < times; i++)
            {
                BoxSelect(textArea, CaretMovementType.LineDown);
            }
        }

        /// <summary>
        /// Removes the box contents and replaces them with a zero-width box of the same line count
        /// at the caret, so typed text goes on every line. It assumes all segments are
        /// SelectionSegment.
        /// </summary>
        internal static void ReplaceBoxSelection(TextArea textArea)
        {
            IEnumerable<ISegment> iter = textArea.Selection.Segments.Cast<ISegment>();
            ICSharpCode.AvalonEdit.Editing.SelectionSegment oSegement = iter.ElementAt(0) as ICSharpCode.AvalonEdit.Editing.SelectionSegment;
            ICSharpCode.AvalonEdit.Editing.SelectionSegment oLast = iter.ElementAt(iter.Count() - 1) as ICSharpCode.AvalonEdit.Editing.SelectionSegment;
            DocumentLine firstLine = textArea.Document.GetLineByOffset(oSegement.StartOffset);
            DocumentLine lastLine = textArea.Document.GetLineByOffset(oLast.StartOffset);
            int offsetLine = lastLine.LineNumber - firstLine.LineNumber;
            RemoveSeletion(textArea);
            textArea.Selection = new ICSharpCode.AvalonEdit.Editing.SimpleSelection(textArea, textArea.Caret.Position, textArea.Caret.Position);
            for (int i = 0; i < offsetLine; i++)
            {
                ViActions.BoxSelect(textArea, ViActions.CaretMovementType.LineDown);
            }
        }

        internal static void BringCaretToView(TextArea textArea)
        {
            // The caret is not scrolled into view while the document is in an update, since layout
            // is not settled until the update ends.
            if (!textArea.Document.IsInUpdate)
            {
                textArea.Caret.BringCaretToView();
            }
        }

        /// <summary>
        /// Vi line-wise selection. LineEnd selects the caret line. CharDown and CharUp grow or
        /// shrink the selection at whichever end holds the caret, and stop at the first or last
        /// line of the document.
        /// </summary>
        internal static void LineSelect(TextArea textArea, CaretMovementType movement)
        {
            if (textArea == null)
            {
                return;
            }
            if (CaretMovementType.LineEnd == movement)
            {
                // 現在選択している行の範囲を取得して、範囲選択
                DocumentLine oCurrentLine = textArea.Document.GetLineByOffset(textArea.Caret.Offset);
                textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, oCurrentLine.Offset, oCurrentLine.EndOffset);
            }
            else
            {
                ICSharpCode.AvalonEdit.Editing.Selection selection = textArea.Selection;
                int currentLineNumber = textArea.Caret.Line;
                DocumentLine startLine = textArea.Document.GetLineByNumber(selection.StartPosition.Line);
                int startLineNumber = startLine.LineNumber;
                DocumentLine endLine = textArea.Document.GetLineByNumber(selection.EndPosition.Line);
                int endLineNumber = endLine.LineNumber;
                switch (movement)
                {
                    case CaretMovementType.CharDown:
                        if (selection.IsMultiline && currentLineNumber == startLineNumber)//行選択で開始行=カーソル現在行の場合
                        {
                            if (textArea.Document.LineCount == currentLineNumber)
                            {
                                break;
                            }
                            DocumentLine lowerLine = textArea.Document.GetLineByNumber(currentLineNumber + 1);
                            textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, lowerLine.Offset, endLine.EndOffset);
                            textArea.Caret.Line = lowerLine.LineNumber;
                            BringCaretToView(textArea);
                        }
                        else if (currentLineNumber == startLineNumber)//行選択が一行のみの場合
                        {
                            if (textArea.Document.LineCount == currentLineNumber)
                            {
                                break;
                            }
                            DocumentLine lowerLine = textArea.Document.GetLineByNumber(currentLineNumber + 1);
                            textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, startLine.Offset, lowerLine.EndOffset);
                            textArea.Caret.Line = lowerLine.LineNumber;
                            BringCaretToView(textArea);
                        }
                        else if(currentLineNumber == endLineNumber)//行選択で終了行＝カーソル現在行の場合
                        {
                            if (textArea.Document.LineCount == currentLineNumber)
                            {
                                break;
                            }
                            DocumentLine lowerLine = textArea.Document.GetLineByNumber(currentLineNumber + 1);
                            textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, startLine.Offset, lowerLine.EndOffset);
                            textArea.Caret.Line = lowerLine.LineNumber;
                            BringCaretToView(textArea);
                        }
                        break;
                    case CaretMovementType.CharUp:
                        if (currentLineNumber == startLineNumber)//行選択で開始行=カーソル現在行の場合
                        {
                            if (1 == currentLineNumber)
                            {
                                break;
                            }
                            DocumentLine upperLine = textArea.Document.GetLineByNumber(currentLineNumber - 1);
                            textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, upperLine.Offset, endLine.EndOffset);
                            textArea.Caret.Line = upperLine.LineNumber;
                            BringCaretToView(textArea);
                        }
                        else if(currentLineNumber == endLineNumber)
                        {
                            if (1 == currentLineNumber)
                            {
                                break;
                            }
                            DocumentLine upperLine = textArea.Document.GetLineByNumber(currentLineNumber - 1);
                            textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, startLine.Offset, upperLine.EndOffset);
                            textArea.Caret.Line = upperLine.LineNumber;
                            BringCaretToView(textArea);
                        }
                        break;
                    default:
                        break;
                }        
            }
        }
        /// <summary>
        /// Publishes a replace-all of oldStr with newStr limited to lines start to end. The
        /// textArea argument is not used here.
        /// </summary>
        internal static void ReplaceAll(TextArea textArea,PackageKey key,string newStr, string oldStr,int start,int end)
        {
            SearchResultInfo searchResultInfo = new SearchResultInfo();
            searchResultInfo.Key = oldStr;
            searchResultInfo.Keyword = oldStr;
            searchResultInfo.ProgramKey = key;
            searchResultInfo.SourceType = key.PackType;
            searchResultInfo.Direction = SearchDirection.All;

            ReplaceResultInfo replaceResultInfo = new ReplaceResultInfo(searchResultInfo);
            replaceResultInfo.ReplaceAs = newStr;
            replaceResultInfo.SearchInformation = searchResultInfo;
            //置換範囲行数取得
            replaceResultInfo.startLine = start;
            replaceResultInfo.endLine = end;
            EventAggregatorManager.Global.GetEvent<ReplaceAllFromCaret>().Publish(replaceResultInfo);
        }

        /// <summary>
        /// Replaces the character under the caret, as with vi "r". At the end of a line, target is
        /// inserted instead, so the line break is never overwritten.
        /// </summary>
        internal static void Replace(TextArea textArea, string target)
        {
            DocumentLine oCurrentLine = textArea.Document.GetLineByNumber(textArea.Caret.Line);
            if (textArea.Caret.Offset == oCurrentLine.EndOffset)
            {
                textArea.Document.Insert(textArea.Caret.Offset, target);
            }
            else
            {
                textArea.Selection = ICSharpCode.AvalonEdit.Editing.Selection.Create(textArea, textArea.Caret.Offset, textArea.Caret.Offset + 1);
                textArea.ReplaceSelectionWithText(target);
            }
        }
    }
}
