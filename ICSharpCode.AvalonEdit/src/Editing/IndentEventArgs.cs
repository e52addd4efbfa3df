using System;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// Carries the first and last rows touched by one indent operation; values are fixed at
	/// construction and never validated.
	/// </summary>
	[Serializable]
	public class IndentEventArgs : EventArgs
	{
		private int _startRow, _endRow;

		/// <summary>
		/// Gets the startRow of the indent operation.
		/// </summary>
		public int StartRow {
			get { return _startRow; }
		}

		/// <summary>
		/// Gets the endRow of the indent operation.
		/// </summary>
		public int EndRow {
			get { return _endRow; }
		}

		public IndentEventArgs(int startRow, int endRow)
		{
			_startRow = startRow;
			_endRow = endRow;
		}
	}
}
