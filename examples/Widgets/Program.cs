/*
 * Parses each command-line argument as a stored shortcut and prints the resulting Keys value and
 * its display text. It then prints the background of a new SideBarColor, whether IsDark rates it
 * dark, and the border and gradient colours of each tab and item state.
 */
using System;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Widgets;
using ICSharpCode.SharpDevelop.Widgets.SideBar;

namespace Widgets
{
	class Program
	{
		static void Main(string[] args)
		{
			// Each argument is a stored shortcut such as "Control|Shift|S".
			foreach (string shortcutString in args)
			{
				Keys shortcut = ShortcutKeyStringHelper.ParseShortcut(shortcutString);
				Console.WriteLine(shortcutString + " -> Keys " + shortcut + " -> shown as \"" + ShortcutKeyStringHelper.MakeShortcutText(shortcut) + "\"");
			}

			SideBarColor colors = new SideBarColor();
			Console.WriteLine("Background " + colors.Background.Name + (colors.IsDark(colors.Background) ? " (dark)" : " (light)"));
			Print("Tab normal", colors.TabNormalColor);
			Print("Tab selected", colors.TabSelectedColor);
			Print("Tab dragged", colors.TabDraggedColor);
			Print("Item normal", colors.TabItemNormalColor);
			Print("Item selected", colors.TabItemSelectedColor);
			Print("Item chosen", colors.TabItemChoosedColor);
			Print("Item dragged", colors.TabItemDragColor);
		}

		/// <summary>
		/// Prints one state's border and the two ends of its gradient by colour name.
		/// </summary>
		static void Print(string name, SideBarColor.ItemColor color)
		{
			Console.WriteLine(name + ": border " + color.Border.Name + ", gradient " + color.GradientBegin.Name + " -> " + color.GradientEnd.Name);
		}
	}
}
