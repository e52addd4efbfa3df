using System;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
	public abstract class AbstractCompletionWindow
	{
		const int CS_DROPSHADOW = 0x00020000;
		
		/// <summary>
		/// Asks Windows (XP and later) to draw a drop shadow under the popup window.
		/// </summary>
		public static void AddShadowToWindow(CreateParams createParams)
		{
			if (Environment.OSVersion.Platform == PlatformID.Win32NT && Environment.OSVersion.Version >= new Version(5, 1)) {
				createParams.ClassStyle |= CS_DROPSHADOW;
			}
		}
	}
}
