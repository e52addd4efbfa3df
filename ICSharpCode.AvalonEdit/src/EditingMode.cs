namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// Selects the keyboard input style of the editing component.
	/// </summary>
	public enum EditingMode
	{
		NormalMode,
		/// <summary>
		/// Vim-like modal style, as opposed to ordinary editing.
		/// </summary>
		VimMode
	}
}
