namespace TimeSync
{
	/// <summary>
	/// This enumeration represents the strata for the sntp data packet.
	/// </summary>
	public enum _Stratum
    {
		/// <summary>
		/// Explicit values let a raw stratum number convert by cast.
		/// </summary>
		Unspecified=0,
		PrimaryReference=1,
		SecondaryReference=2,
		Reserved=3
	};

}
