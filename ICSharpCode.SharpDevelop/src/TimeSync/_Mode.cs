namespace TimeSync
{
	/// <summary>
	/// This enumeration represents the possible values for the sntp mode field.

	/// </summary>
	public enum _Mode
	{
		/// <summary>
		/// Explicit values let a raw mode number convert by cast.
		/// </summary>
		SymmetricActive=0,
		SymmetricPassive=1,
		Client=2,
		Server=3,
		Broadcast=4,
		Unknown=5
	};

}
