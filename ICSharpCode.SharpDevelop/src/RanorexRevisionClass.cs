internal static class RanorexRevisionClass
{
	public const string Major = "1";
	public const string Minor = "5";
	public const string Build = "0";
	public const string Revision = "3287";
	
	/// <summary>
	/// Concatenating constants keeps this a compile-time constant, e.g. "1.5.0".
	/// </summary>
	public const string MainVersion = Major + "." + Minor + "." + Build;
	/// <summary>
	/// Gives "1.5.0.3287".
	/// </summary>
	public const string FullVersion = MainVersion + "." + Revision;
}
