using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// Receives dialog requests but never displays anything.
	/// </summary>
	class OutputHandler
	{
		/// <summary>
		/// All arguments are ignored; the method returns without any effect.
		/// </summary>
		internal void Show(
			string text, 
			string caption, 
			MessageBoxButtons buttons, 
			MessageBoxIcon icon)
		{
		}
	}
}
