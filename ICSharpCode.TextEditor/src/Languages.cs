using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// Values are implicit, so inserting a member renumbers later ones.
	/// </summary>
	public enum Languages
	{
		SQL, VBNET, CSHARP, HTML, ASPX, CPP, Java, JavaScript, XML, ILASM, PHP, CoCo, Bat
	}
}
