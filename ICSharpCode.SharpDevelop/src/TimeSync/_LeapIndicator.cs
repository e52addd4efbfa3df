namespace TimeSync
{
	/// <summary>
	/// This enumeration represents the possible values for the sntp leap indicator field.

	/// </summary>
	public enum _LeapIndicator
	{
		/// <summary>
		/// no warning
		/// </summary>
		NoWarning =0,
		/// <summary>
		/// last minute has 61 seconds
		/// </summary>
		LastMinute61=1,
		/// <summary>
		/// last minute has 59 seconds
		/// </summary>
		LastMinute59=2,
		/// <summary>
		/// unknown (clock not synchronized) 
		/// </summary>
		Alarm=3
	};

}
