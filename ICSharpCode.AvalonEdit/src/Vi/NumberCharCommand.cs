using System.Collections.Generic;
using System.Text;
using ICSharpCode.AvalonEdit.Editing;
using System;

namespace ICSharpCode.AvalonEdit.Vi
{
	/// <summary>
	/// Command made of a numeric count followed by the fixed keys added with AddKey; the action
	/// runs count times.
	/// </summary>
	public class NumberCharCommand : IViCommand
	{
		private TextArea _textArea;

		private int _currentIndex;

		private Action<TextArea> _executeAct;

		private StringBuilder _completeCmd = new StringBuilder ();

		/// <summary>
		/// 当前步骤
		/// </summary>
		internal ICommandStatus current {
			get {
				if (_currentIndex < 0 || _currentIndex >= _keyList.Count) {
					return null;
				}
				return _keyList[_currentIndex];
			}
		}

		private List<ICommandStatus> _keyList;

		public NumberCharCommand ()
		{
			_keyList = new List<ICommandStatus> ();
			this.Reset ();
		}

		public NumberCharCommand (TextArea textArea, Action<TextArea> act) : this ()
		{
			this._textArea = textArea;
			this._executeAct = act;
			this._keyList.Add (new NumCommandStatus ());
		}

		public void AddKey(char key){
			this._keyList.Add (new CharCommandStatus (key));
		}

		/// <summary>
		/// 按键是否可以接受
		/// </summary>
		public CmdStatus IsAcceptable (char key)
		{
			if (this.current == null) {
				return CmdStatus.NotAcceptable;
			}

			//当前步骤是数字
			if (this.current is NumCommandStatus) {
				//输入的不是数字 并且已经输入了数字,指预进入下一个步骤
				if (!char.IsNumber (key) && _completeCmd.Length > 0) {
					// The first non-digit after at least one digit moves to the next step and is
					// judged by that step in this same call.
					_currentIndex++;
				} else if (char.IsNumber (key)) {
					_completeCmd.Append (key);
					return CmdStatus.Acceptable;
				}
			}

			//按键不可接受
			if (!current.IsAcceptable (key)) {
				// An index of -1 makes current null, so every later key is refused until Reset.
				_currentIndex = -1;
				return CmdStatus.NotAcceptable;
			} else {
				_currentIndex++;
				//已经到步骤末尾
				if (this.current == null) {
					Execute ();
					return CmdStatus.Executed;
				} else {
					return CmdStatus.Acceptable;
				}
			}
		}

		/// <summary>
		/// 重置步骤
		/// </summary>
		public void Reset ()
		{
			this._currentIndex = 0;
			this._completeCmd.Clear ();
		}

		#region 执行

		/// <summary>
		/// 执行
		/// </summary>
		public void Execute ()
		{
			var num = 0;
			var cmd = _completeCmd.ToString ();
			// With no digits typed, or a number too large for int, parsing fails and the action
			// does not run; a count of 0 also runs nothing. "12" runs it 12 times.
			if (int.TryParse (cmd, out num)) {
				for (var i = 1; i <= num; i++) {
					_executeAct (_textArea);
				}
			}

			// Clears the typed digits so the next command starts a new count.
			Reset ();
		}

		#endregion
	}
}
