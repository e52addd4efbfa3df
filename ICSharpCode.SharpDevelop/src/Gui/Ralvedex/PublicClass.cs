using System.Windows.Forms;
namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public static class PublicClass
	{
		/// <summary>
		/// Shared across the whole application; holds "0001" until code assigns the signed-in user.
		/// </summary>
		public static string LoginUser="0001";
	}
}
