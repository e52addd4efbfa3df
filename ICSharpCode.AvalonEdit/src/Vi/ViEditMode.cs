using ICSharpCode.AvalonEdit.Editing;
using SpecDesignerCommon;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Timers;

namespace ICSharpCode.AvalonEdit.Vi
{
    /// <summary>
    ///  Modern Editor Mode (Visual)
    /// </summary>
    public class ViEditMode : INotifyPropertyChanged
    {
        /// <summary>
        /// Fields for one editor's vi mode. Message doubles as the status text and as the input
        /// buffer for the "/", "?" and ":" prompts.
        /// </summary>
        private TextArea _textArea;
        private PackageKey _programKey;
        /// <summary>
        /// Order matters: on each Normal-state key the commands are asked in list order, and the
        /// loop stops at the first one that returns Ok.
        /// </summary>
        private List<IViCommand> _viCommands = new List<IViCommand>();
        /// <summary>
        /// After 500 ms without a key, all partly typed command sequences are dropped
        /// (ResetCommands). System.Timers.Timer raises Elapsed on a thread-pool thread, not the UI
        /// thread.
        /// </summary>
        private Timer _typingTimer;
        private string _message = string.Empty;

        private IViCommand _lastCommand;
        private State _curState;
        //Searching
        private string _searchKey = string.Empty;

        /// <summary>
        /// _textArea is still null here, so the Reset call skips clearing the selection.
        /// </summary>
        private ViEditMode()
        {
            _typingTimer = new Timer(500);
            _typingTimer.Elapsed += new ElapsedEventHandler(TypingTimer_Elapsed);
            Reset(string.Empty);
        }

        void TypingTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            _typingTimer.Stop();
            var area = _textArea;
            if (area != null)
            {
                area.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (!_typingTimer.Enabled)
                        ResetCommands();
                }));
            }
        }
        
        public ViEditMode(TextArea area, PackageKey key): this() 
        {
            _textArea = area;
            _programKey = key;
            _viCommands.Clear();
            _searchKey = string.Empty;
            var firstLine = _textArea.Document.GetLineByOffset(0);
            // Selects the first character so the caret shows as a block. On an empty first line
            // the selection is an empty range at its start.
            _textArea.Selection = Selection.Create(_textArea, _textArea.Document.GetLineByOffset(0).Offset, firstLine.Length == 0 ? firstLine.Offset : firstLine.Offset + 1);
            CharCommandForTimes charCommandForTimes;

            // The counted forms are registered before the single-key CharCommands for the same
            // keys, so they are asked first.
            charCommandForTimes = new CharCommandForTimes(_textArea, CaretMoveActions.Left);
            charCommandForTimes.AddKey('h');
            _viCommands.Add(charCommandForTimes);
            charCommandForTimes = new CharCommandForTimes(_textArea, CaretMoveActions.Right);
            charCommandForTimes.AddKey('l');
            _viCommands.Add(charCommandForTimes);
            charCommandForTimes = new CharCommandForTimes(_textArea, CaretMoveActions.Up);
            charCommandForTimes.AddKey('k');
            _viCommands.Add(charCommandForTimes);
            charCommandForTimes = new CharCommandForTimes(_textArea, CaretMoveActions.Down);
            charCommandForTimes.AddKey('j');
            _viCommands.Add(charCommandForTimes);
            charCommandForTimes = new CharCommandForTimes(_textArea, ViActions.RemoveLine);
            charCommandForTimes.AddKey('d');
            charCommandForTimes.AddKey('d');
            _viCommands.Add(charCommandForTimes);
            charCommandForTimes = new CharCommandForTimes(_textArea, ViActions.CopyLines);
            charCommandForTimes.AddKey('y');
            charCommandForTimes.AddKey('y');
            _viCommands.Add(charCommandForTimes);
            charCommandForTimes = new CharCommandForTimes(_textArea, ViActions.GoTo);
            charCommandForTimes.AddKey('G');
            _viCommands.Add(charCommandForTimes);

            CharCommand charCommand;
            charCommand = new CharCommand(_textArea, 'd', ViActions.RemoveLine);
            charCommand.AddKey('d');
            _viCommands.Add(charCommand);
            charCommand = new CharCommand(_textArea, 'y', ViActions.CopyLine);
            charCommand.AddKey('y');
            _viCommands.Add(charCommand);
            _viCommands.Add(new CharCommand(_textArea, 'D', ViActions.RemoveLine));
            _viCommands.Add(new CharCommand(_textArea, 'h', CaretMoveActions.Left));
            _viCommands.Add(new CharCommand(_textArea, 'k', CaretMoveActions.Up));
            _viCommands.Add(new CharCommand(_textArea, 'j', CaretMoveActions.Down));
            _viCommands.Add(new CharCommand(_textArea, 'l', CaretMoveActions.Right));
            _viCommands.Add(new CharCommand(_textArea, '0', CaretMoveActions.LineHome));
            _viCommands.Add(new CharCommand(_textArea, '$', CaretMoveActions.LineEnd));
            _viCommands.Add(new CharCommand(_textArea, 'G', CaretMoveActions.DocumentEnd));
            _viCommands.Add(new CharCommand(_textArea, 'o', ViActions.NewLineBelow));
            _viCommands.Add(new CharCommand(_textArea, 'O', ViActions.NewLineAbove));
            _viCommands.Add(new CharCommand(_textArea, 'x', ViActions.RemoveChar));
            _viCommands.Add(new CharCommand(_textArea, 'X', ViActions.RemovePreviosChar));
            _viCommands.Add(new CharCommand(_textArea, 'u', ViActions.Undo));
            _viCommands.Add(new CharCommand(_textArea, 'p', ViActions.PasteAfter));
            _viCommands.Add(new CharCommand(_textArea, 'P', ViActions.PasteBefore));

            //KeyPress
            _textArea.PreviewKeyDown += HandleKeyPress;
        }

        /// <summary>
        /// Raises PropertyChanged on every set, even when the value does not change.
        /// </summary>
        public string Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;
                OnPropertyChanged("Message");
            }
        }

        #region KeyHandling

        /// <summary>
        /// Handle the keys when we are in ViMode.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void HandleKeyPress(object sender, KeyEventArgs e)
        {
            // With vi mode off, the key is left unhandled and AvalonEdit processes it normally.
            if (!_textArea.Options.EnableViMode)
                return;

            // Every key is swallowed by default. Branches that should let the editor type set
            // Handled back to false. Because this is PreviewKeyDown, the text area never sees a
            // handled key.
            e.Handled = true;
			
			//Enable pasting in command state
            if (_curState == State.Command && Keyboard.IsKeyDown(Key.LeftShift) && Keyboard.IsKeyDown(Key.Insert))
            {
                // Insert Key Preseed
                IDataObject data;
                // GetDataObject throws ExternalException while another process holds the
                // clipboard. The key is then dropped.
                try
                {
                    data = Clipboard.GetDataObject();
                }
                catch (ExternalException)
                {
                    return;
                }

                if (data != null)
                {
                    // GetData(...) as string gives null for non-string data, and string.Format
                    // renders null as empty.
                    if (data.GetDataPresent(typeof(string)))
                    {
                        Message = string.Format("{0}{1}", Message, data.GetData(DataFormats.Text) as string);  
                    }
                }
                return;
            }


            //Handle some ViKey combinations
            switch (e.Key)
            {
                // Escape works from every state. It returns to Normal and clears the message,
                // pending command keys and the selection.
                case Key.Escape:
                    Reset(string.Empty);
                    return;
                // The Ctrl combinations here are checked before the state switch, so they also act
                // in Insert, Command and GoTo states.
                case Key.F:
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        ViActions.PageDown(_textArea);
                        return;
                    }
                    break;
                case Key.B:
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        ViActions.PageUp(_textArea);
                        return;
                    }
                    break;
                case Key.V:
                    if (_curState != State.BlockSelection && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        //Block Selection Mode
                        Reset("-- VISUAL BLOCK --");
                        // The state is set after Reset, because Reset always forces Normal. The
                        // same order applies wherever Reset is followed by a state change.
                        _curState = State.BlockSelection;
                        ViActions.BoxSelect(_textArea, ViActions.CaretMovementType.CharRight);
                        return;
                    }
                    else if (_curState != State.LineSelection && (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    {
                        //Line Selection Mode
                        _curState = State.LineSelection;
                        // Unlike block selection, no Reset is done here, so the message and
                        // pending keys are kept.
                        ViActions.LineSelect(_textArea, ViActions.CaretMovementType.LineEnd);
                        return;
                    }
                    break;
                case Key.R:
                    if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
                    {
                        ViActions.Redo(_textArea);
                        return;
                    }
                    break;
            }

            // A value of 0 means the key produced no character. Arrows are then recognised through
            // e.Key.
            char keyCode = KeyboardHelper.GetAsciiCharacter(e);
            _typingTimer.Stop();
            // The timer restarts on every key, so the 500 ms window counts from the last key,
            // including keys typed in Insert.
            _typingTimer.Start();
            switch (_curState)
            {
                case State.Insert:
                    // In Insert the key goes to AvalonEdit. Only Escape and the Ctrl combinations
                    // above are intercepted.
                    e.Handled = false;
                    break;
                case State.Command:
                    //Comamnd State (/ or ?)
                    switch (keyCode)
                    {
                        case (char)0:
                            e.Handled = false;
                            return;
                        case (char)8:
                            // If the leading "/" or "?" is erased, the state stays Command. The
                            // next character typed becomes the first one, and Enter reads that
                            // character as the direction.
                            if (this.Message.Length > 0)
                                this.Message = this.Message.Remove(this.Message.Length - 1, 1);
                            else
                                return;
                            break;
                        case (char)13:
                            //Enter
                            if (this.Message.Length < 2) //Only the initial character "/" | "?"
                                return;
                            // Only a leading "?" searches backward; anything else searches
                            // forward. Example: "/abc" gives key "abc", forward.
                            bool isFindNext = (Message.Substring(0, 1) == "?" ? false : true);
                            string key = this.Message.Substring(1);
                            if (string.IsNullOrWhiteSpace(key))
                                return;
                            // Kept for n, N and later prompts.
                            _searchKey = key;
                            ViActions.Search(_programKey, key, isFindNext);
                            // The state goes back to Normal, but Message keeps showing the query.
                            _curState = State.Normal;
                            break;
                        default:
                            this.Message = string.Format("{0}{1}", this.Message, keyCode);
                            break;
                    }
                    break;
                case State.Normal:
                    switch (keyCode)
                    {
                        // Keys listed here are handled directly and never reach the _viCommands
                        // loop below, even where a command is registered for them.
                        case ':'://Goto command
                        case 'i':
                        case 'A':
                        case 'I':
                        case 'a':
                        case 'o':
                        case 'O':
                        case 'R':
                        case 'N':
                        case 'D':
                        case '.':
                        case '/':
                        case '?':
                        case '*':
                        case 'n':
                            switch (keyCode)
                            {
                                case '.':
                                    if (null != _lastCommand)
                                    {
                                        _lastCommand.Execute();
                                    }
                                    break;
                                case ':':
                                    _curState = State.GoTo;
                                    // Message starts with ":", which the Enter handling strips
                                    // with Substring(1).
                                    Message = keyCode.ToString();
                                    break;
                                case 'a':
                                    CaretMoveActions.Right(_textArea);
                                    // 'a', 'A', 'I', 'o' and 'O' move the caret or open a line,
                                    // then share 'i''s switch to Insert.
                                    goto case 'i';
                                case 'i':
                                    _curState = State.Insert;
                                    Message = "-- INSERT --";
                                    break;
                                case 'A':
                                    CaretMoveActions.LineEnd(_textArea);
                                    goto case 'i';
                                case 'I':
                                    CaretMoveActions.LineHome(_textArea);
                                    goto case 'i';
                                case 'O':
                                    ViActions.NewLineAbove(_textArea);
                                    goto case 'i';
                                case 'o':
                                    ViActions.NewLineBelow(_textArea);
                                    goto case 'i';
                                case '/':
                                    _curState = State.Command;
                                    Message = "/";
                                    break;
                                case '?':
                                    _curState = State.Command;
                                    Message = "?";
                                    break;
                                case 'R':
                                    Reset("-- REPLACE --");
                                    _curState = State.Replace;
                                    break;
                                case 'n':
                                    ViActions.Search(_programKey, _searchKey, true);
                                    // Reset clears the selection only for an empty message, so
                                    // whatever Search leaves selected stays. The "/" prefix is
                                    // shown for both directions.
                                    Reset("/" + _searchKey);
                                    break;
                                case 'N':
                                    ViActions.Search(_programKey, _searchKey, false);
                                    Reset("/" + _searchKey);
                                    break;
                                case 'D':
                                    if ((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                                    {
                                        ViActions.RemoveLine(_textArea, true);
                                    }
                                    break;
                                case '*':
                                    _searchKey = ViActions.SearchCurrentWord(_programKey, _textArea);
                                    break;
                            }
                            break;
                        default:
                            // Arrows are mapped to hjkl so they go through the same registered
                            // commands.
                            if (keyCode == 0 && e.Key == Key.Left)
                            {
                                keyCode = 'h';
                            }
                            else if (keyCode == 0 && e.Key == Key.Up)
                            {
                                keyCode = 'k';
                            }
                            else if (keyCode == 0 && e.Key == Key.Down)
                            {
                                keyCode = 'j';
                            }
                            else if (keyCode == 0 && e.Key == Key.Right)
                            {
                                keyCode = 'l';
                            }

                            if (keyCode == 0)
                            {
                                return;
                            }

                            var status = CmdStatus.NotAcceptable;
                            foreach (var vm in _viCommands)
                            {
                                status = vm.IsAcceptable(keyCode);
                                if (CmdStatus.Executed == status)
                                {
                                    // After a completed command, every command's partial state and
                                    // the selection are cleared.
                                    Reset(string.Empty);
                                    break;
                                }
                            }
                            break;
                    }
                    break;
                case State.GoTo:
                    switch (keyCode)
                    {
                        case (char)0:
                            // Non-character keys are ignored but stay handled, so the editor does
                            // not act on them.
                            break;
                        case (char)8:
                            // Backspace on an empty prompt leaves GoTo. Erasing just the ":"
                            // leaves the state in GoTo with an empty Message.
                            if (Message.Length == 0)
                            {
                                _curState = State.Normal;
                                return;
                            }
                            Message = Message.Substring(0, Message.Length - 1);
                            break;
                        case (char)13://Enter
                            // Enter always ends the prompt, whatever the command turns out to be.
                            _curState = State.Normal;
                            if (Message == ":w")
                            {
                                ViActions.Save(_textArea);
                                Message = string.Empty;
                                return;
                            }

                            // Text after ":" is split on commas. Without a comma the whole text is
                            // a go-to target, e.g. ":25" passes "25".
                            if (Message.Length == 0)
                            {
                                return;
                            }
                            string[] _splitGotoCommand = Message.Substring(1).Split(',');
                            if (_splitGotoCommand.Length == 1)
                            {
                                ViActions.GoTo(_textArea, Message.Substring(1));
                                Message = string.Empty;
                                return;
                            }

                            int _start = 0, _end = 0;
                            // Example: ":1,$s/foo/bar/g" gives ["1", "$s/foo/bar/g"], then ["$s",
                            // "foo", "bar", "g"]: start 1, end LineCount, pieces "bar" and "foo".
                            // ":3,10/a/b/g" gives end 10.
                            var _splitReplaceCommand = _splitGotoCommand[1].Split('/');
                            // Only the form with "g" as the fourth piece runs. Any other comma
                            // form just clears the prompt.
                            if (_splitReplaceCommand.Length > 3 && _splitReplaceCommand[3] == "g")
                            {
                                //如果起始位置小于0或为0则将首行行号赋予起始位置，否则将获取的内容转化为整数
                                if (!int.TryParse(_splitGotoCommand[0], out _start))
                                {
                                    Message = string.Empty;
                                    return;
                                }
                                if (_start <= 0)
                                {
                                    _start = 1;
                                }
                                else
                                {
                                    _start = int.Parse(_splitGotoCommand[0]);
                                }

                                // "$s" stands for the last line. Any other end must be a bare
                                // integer.
                                if (_splitReplaceCommand[0] == "$s")
                                {
                                    _end = _textArea.Document.LineCount;
                                }
                                else
                                {
                                    if (!int.TryParse(_splitReplaceCommand[0], out _end))
                                    {
                                        Message = string.Empty;
                                        return;
                                    }
                                }

                                // Segment 2 is passed before segment 1, in this order.
                                ViActions.ReplaceAll(_textArea, _programKey, _splitReplaceCommand[2], _splitReplaceCommand[1], _start, _end);
                            }

                            Message = string.Empty;
                            return;
                        default:
                            Message = string.Format("{0}{1}", Message, keyCode);
                            break;
                    }
                    break;
                case State.BlockSelection:
                    // In block selection, hjkl or arrows extend the box. Keys not listed are
                    // swallowed and the mode stays.
                    if ((keyCode == 0 && e.Key == Key.Left) || keyCode == 'h')
                    {
                        ViActions.BoxSelect(_textArea, ViActions.CaretMovementType.CharLeft);
                        return;
                    }
                    else if ((keyCode == 0 && e.Key == Key.Up) || keyCode == 'k')
                    {
                        ViActions.BoxSelect(_textArea, ViActions.CaretMovementType.CharUp);
                        return;
                    }
                    else if ((keyCode == 0 && e.Key == Key.Down) || keyCode == 'j')
                    {
                        ViActions.BoxSelect(_textArea, ViActions.CaretMovementType.CharDown);
                        return;
                    }
                    else if ((keyCode == 0 && e.Key == Key.Right) || keyCode == 'l')
                    {
                        ViActions.BoxSelect(_textArea, ViActions.CaretMovementType.CharRight);
                        return;
                    }
                    else if (keyCode == 'y')
                    {
                        // Reset runs before the copy with a non-empty message, so the selection
                        // survives to be copied.
                        Reset("block yanked");
                        ViActions.CopySelection(_textArea);
                        return;
                    }
                    else if (keyCode == 'x')
                    {
                        // Removal must come before Reset(string.Empty), which empties the
                        // selection.
                        ViActions.RemoveSeletion(_textArea);
                        Reset(string.Empty);
                        return;
                    }
                    else if (keyCode == 'I')
                    {
                        Reset("-- INSERT --");
                        _curState = State.Insert;
                        // The non-empty message keeps the box selection alive for
                        // MoveBoxSelection.
                        ViActions.MoveBoxSelection(_textArea, true);
                        return;
                    }
                    else if (keyCode == 'A')
                    {
                        Reset("-- INSERT --");
                        _curState = State.Insert;
                        ViActions.MoveBoxSelection(_textArea, false);
                        return;
                    }
                    else if (keyCode == 's')
                    {
                        // The box is replaced before Reset, while the selection still exists.
                        ViActions.ReplaceBoxSelection(_textArea);
                        Reset("-- INSERT --");
                        _curState = State.Insert;
                        return;
                    }
                    break;
                case State.LineSelection:
                    // Line selection only grows or shrinks by whole lines, so only up and down are
                    // handled.
                    if ((keyCode == 0 && e.Key == Key.Up) || keyCode == 'k')
                    {
                        ViActions.LineSelect(_textArea, ViActions.CaretMovementType.CharUp);
                        return;
                    }
                    else if ((keyCode == 0 && e.Key == Key.Down) || keyCode == 'j')
                    {
                        ViActions.LineSelect(_textArea, ViActions.CaretMovementType.CharDown);
                        return;
                    }
                    else if (keyCode == 'y')
                    {
                        // A non-empty message keeps the selection for CopySelection.
                        Reset("line yanked");
                        ViActions.CopySelection(_textArea);
                        return;
                    }
                    else if (keyCode == 'd')
                    {
                        ViActions.CopySelection(_textArea);
                        ViActions.RemoveSeletion(_textArea);
                        Reset(string.Empty);
                        return;
                    }
                    break;
                case State.Replace:
                    if (keyCode == 0)
                    {
                        // Arrows, Home and End move the caret without replacing anything. Other
                        // non-character keys, including Shift, do nothing.
                        switch (e.Key)
                        {
                            case Key.LeftShift:
                            case Key.RightShift:
                                break;
                            case Key.Left:
                                CaretMoveActions.Left(_textArea);
                                return;

                            case Key.Up:
                                CaretMoveActions.Up(_textArea);
                                return;

                            case Key.Down:
                                CaretMoveActions.Down(_textArea);
                                return;

                            case Key.Right:
                                CaretMoveActions.Right(_textArea);
                                return;

                            case Key.Home:
                                CaretMoveActions.LineHome(_textArea);
                                return;

                            case Key.End:
                                CaretMoveActions.LineEnd(_textArea);
                                return;
                        }
                        return;
                    }
                    else if (keyCode == (char)8)//BackSpace
                    {
                        CaretMoveActions.Left(_textArea);
                        return;
                    }
                    // Every other character overwrites at the caret. Handled stays true, so the
                    // editor does not also insert it.
                    ViActions.Replace(_textArea, keyCode.ToString());
                    break;
            }
        }
        #endregion

        /// <summary>
        /// Always returns to Normal and drops pending command keys. The selection is cleared only
        /// when message is empty and a text area is attached. Callers that must keep a selection
        /// pass a non-empty message.
        /// </summary>
        private void Reset(string message)
        {
            if (_typingTimer.Enabled)
            {
                _typingTimer.Stop();
            }

            _curState = State.Normal;
            this.Message = message;
            ResetCommands();
            if (null != _textArea && message.Length == 0)
            {
                _textArea.Selection = new EmptySelection(_textArea);
            }
        }

        private void ResetCommands()
        {
            foreach (var command in _viCommands)
            {
                command.Reset();
            }
        }

        /// <summary>
        /// Detach the TextArea
        /// </summary>
        public void Remove()
        {
            // Afterwards, Reset skips clearing the selection because of the null check.
            _textArea = null;//_typingTimer.Elapsed may still be triggered after removal
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
