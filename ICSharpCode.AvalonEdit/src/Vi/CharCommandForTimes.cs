using ICSharpCode.AvalonEdit.Editing;
using System.Collections.Generic;
using System.Text;

namespace ICSharpCode.AvalonEdit.Vi
{
    /// <summary>
    /// Collects a repeat count, then a terminating key, and calls the action with that count; e.g.
    /// "1", "2", then the added key run it with 12.
    /// </summary>
    public class CharCommandForTimes : IViCommand
    {
        TextArea _textArea;
        System.Action<TextArea, int> _act;

        public CharCommandForTimes() { }

        public CharCommandForTimes(TextArea textArea, System.Action<TextArea, int> act)
            : this()
        {
            _textArea = textArea;
            _act = act;
            _keyList.Add(new NumCommandStatus());
            current = _keyList[0];
        }

        internal ICommandStatus current { get; set; }

        public void AddKey(char key)
        {
            _keyList.Add(new CharCommandStatus(key));
        }

        List<ICommandStatus> _keyList = new List<ICommandStatus>();

        public CmdStatus IsAcceptable(char key)
        {
            // Only the parameterless constructor leaves no statuses, so such an instance accepts
            // nothing.
            if (current == null)
                return CmdStatus.NotAcceptable;

            if (char.IsNumber(key))
            {
                _completeCmd.Append(key);
                // A digit jumps straight to the last added key, so only that key can end the
                // command.
                current = _keyList[_keyList.Count - 1];
            }
            else if (current is CharCommandStatus)
            {
                if (current.IsAcceptable(key))
                    current = null;
                else
                {
                    Reset();
                    return CmdStatus.NotAcceptable;
                }
            }

            if (current == null)
            {
                Execute();
                return CmdStatus.Executed;
            }
            return CmdStatus.Acceptable;
        }

        public void Reset()
        {
            _completeCmd.Clear();
            current = _keyList[0];
        }

        StringBuilder _completeCmd = new StringBuilder();

        public void Execute()
        {
            int result = 0;
            string s = _completeCmd.ToString();

            // With no digits, or a count above int.MaxValue, parsing fails and the action is
            // skipped, but the state still resets.
            if (int.TryParse(s, out result))
            {
                _act(_textArea, result);
            }

            Reset();
        }
    }
}
