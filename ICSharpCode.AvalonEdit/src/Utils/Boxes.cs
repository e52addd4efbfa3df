namespace ICSharpCode.AvalonEdit.Utils
{
	/// <summary>
	/// Box hands out these shared instances, so it allocates nothing.
	/// </summary>
	internal static class Boxes
	{
		public static readonly object True = true;
		public static readonly object False = false;

		/// <summary>
		/// Efficient alternative to the "<c>?:</c>"-operator.
		/// </summary>
		public static object Box(bool value)
		{
			return value ? True : False;
		}
	}
}
