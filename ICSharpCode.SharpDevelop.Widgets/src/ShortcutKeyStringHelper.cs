using System;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Widgets
{
	/// <summary>
	/// 快捷键字符串转换帮助类
	/// </summary>
	public class ShortcutKeyStringHelper
	{
		/// <summary>
		/// 把快捷键字符串转换成Keys
		/// </summary>
		/// <param name="shortcutString"></param>
		/// <returns></returns>
		public static Keys ParseShortcut(string shortcutString)
		{
			// Result starts at None so empty, null or all-blank input returns Keys.None.
			Keys shortcut = Keys.None;;
			if (!string.IsNullOrEmpty(shortcutString) && shortcutString.Trim().Length > 0)
			{
				try
				{
					shortcutString = shortcutString.Trim();
					// Parts are '|'-separated key names, e.g. "Control|C" gives Keys.Control |
					// Keys.C. Any unknown name makes the whole result None, never a partial value.
					foreach (string s in shortcutString.Split('|'))
					{
						shortcut |= (Keys)Enum.Parse(typeof(Keys), s);
					}
				}
				catch
				{
					return Keys.None;
				}
			}
			return shortcut;
		}
		
		/// <summary>
		/// 快捷键转换成字符串
		/// </summary>
		/// <param name="shortcut"></param>
		/// <returns></returns>
		public static string MakeShortcutText(Keys shortcut)
		{
			// Keys.ToString on a combined value lists names comma-separated, e.g. Control|C gives
			// "C, Control", which the string overload splits on ','.
			return MakeShortcutText(shortcut.ToString());
		}
		
		/// <summary>
		/// 快捷键字符串转换成文本显示,如:Control|C
		/// </summary>
		/// <param name="shortcutString"></param>
		/// <returns></returns>
		public static string MakeShortcutText(string shortcutString)
		{
			Keys shortcut = Keys.None;
			string shortcutText = "";
			string shortcutTextHead = "";
			if (!string.IsNullOrEmpty(shortcutString) && shortcutString.Trim().Length > 0)
			{
				try
				{
					shortcutString = shortcutString.Trim();
					// Enum.Parse ignores the space after each comma, so "C, Control" yields "C"
					// and "Control". The display text becomes "Control|C", with modifiers moved
					// ahead of the key.
					foreach (string s in shortcutString.Split(','))
					{
						shortcut = (Keys)Enum.Parse(typeof(Keys), s);
						// Only the single modifier flags go to the head; any other value is
						// treated as a key name.
						if (shortcut == Keys.Alt || shortcut == Keys.Shift || shortcut == Keys.Control)
						{
							if (!string.IsNullOrEmpty(shortcutTextHead))
							{
								shortcutTextHead += "|";
							}
							shortcutTextHead += shortcut.ToString();
						}
						else
						{
							if (!string.IsNullOrEmpty(shortcutText))
							{
								shortcutText += "|";
							}
							shortcutText += shortcut.ToString();
						}
					}
					// Modifiers are prefixed only when a non-modifier key exists. A string holding
					// only modifiers returns empty text.
					if (!string.IsNullOrEmpty(shortcutText) && !string.IsNullOrEmpty(shortcutTextHead))
					{
						shortcutText = shortcutTextHead + "|" + shortcutText;
					}
				}
				catch
				{
					shortcut = Keys.None;
					shortcutText = "";
				}
			}
			return shortcutText;
		}
	}
}
