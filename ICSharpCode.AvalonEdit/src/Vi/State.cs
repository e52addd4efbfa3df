namespace ICSharpCode.AvalonEdit.Vi
{
	/// <summary>
	/// The valid modes of operation for vi
	/// </summary>
	enum State
	{
		/// <summary>
		/// Zero, so a default or unset State value is Normal.
		/// </summary>
		Normal = 0,
		Insert = 1,
		Command = 2,
		GoTo = 3,
		BlockSelection = 4,
		LineSelection = 5,
		Replace = 6
	}
}
