using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// Receives each typed character and its document offset.
	/// </summary>
	public delegate void KeyInputHandler(char ch,int Offset);
}
