using System.Collections.Generic;
using ICSharpCode.AvalonEdit.Editing;
using System;

namespace ICSharpCode.AvalonEdit.Vi
{
	/// <summary>
	/// Command made of a fixed key sequence; the action runs once when the last key is accepted.
	/// </summary>
	public class CharCommand : IViCommand
	{
		private TextArea _textArea;

		private int _currentIndex;

		private Action<TextArea> _act;

		/// <summary>
		/// 当前步骤
		/// </summary>
		CharCommandStatus current {
			get {
				if (_currentIndex < 0 || _currentIndex >= _keyList.Count) {
					return null;
				}
				return _keyList[_currentIndex];
			}
		}

		private List<CharCommandStatus> _keyList = new List<CharCommandStatus>();

		public CharCommand ()
		{
		}

		public CharCommand (TextArea textArea, char key, Action<TextArea> act) : this ()
		{
			this._textArea = textArea;
			this._act = act;
			this._currentIndex = 0;
			this._keyList.Add (new CharCommandStatus (key));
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

			//按键不可接受
			if (!this.current.IsAcceptable (key)) {
				// An index of -1 makes current null, so every later key is refused until Reset.
				_currentIndex = -1;
				return CmdStatus.NotAcceptable;
			} else {
				_currentIndex++;
				//已经到步骤末尾
				if (this.current == null) {
					// Execute does not reset here; the index stays past the end and further keys
					// are refused until Reset is called.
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
			_currentIndex = 0;
		}

		#region 执行

		/// <summary>
		/// 执行
		/// </summary>
		public void Execute ()
		{
			this._act (_textArea);
		}
		#endregion
	}
}
