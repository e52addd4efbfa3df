using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Widgets;
using ICSharpCode.SharpDevelop.Widgets.SideBar;
using Xunit;

namespace Tests.Widgets
{
	public class ShortcutKeyStringHelperTests
	{
		[Fact]
		public void ShortcutStringToKeysAndBack()
		{
			Keys shortcut = ShortcutKeyStringHelper.ParseShortcut(" Control|C ");

			Assert.Equal(Keys.Control | Keys.C, shortcut);
			Assert.Equal("Control|C", ShortcutKeyStringHelper.MakeShortcutText(shortcut));
		}

		[Fact]
		public void UnknownOrEmptyNames()
		{
			Assert.Equal(Keys.None, ShortcutKeyStringHelper.ParseShortcut("Control|Nothing"));
			Assert.Equal(Keys.None, ShortcutKeyStringHelper.ParseShortcut("  "));
			Assert.Equal("", ShortcutKeyStringHelper.MakeShortcutText("Control, Shift"));
			Assert.Equal("", ShortcutKeyStringHelper.MakeShortcutText("C, Control, Nothing"));
		}
	}

	public class SideBarColorTests
	{
		[Fact]
		public void ColoursFollowTheToolStripRenderer()
		{
			ToolStripRenderer renderer = ToolStripManager.Renderer;
			try
			{
				ToolStripManager.Renderer = new ToolStripProfessionalRenderer();
				SideBarColor professional = new SideBarColor();
				ProfessionalColorTable table = ((ToolStripProfessionalRenderer)ToolStripManager.Renderer).ColorTable;
				Assert.Equal(SystemColors.Window, professional.Background);
				Assert.Equal(table.ToolStripBorder, professional.TabNormalColor.Border);
				Assert.Equal(SystemColors.Window, professional.TabItemNormalColor.GradientEnd);

				ToolStripManager.Renderer = new ToolStripSystemRenderer();
				SideBarColor system = new SideBarColor();
				Assert.Equal(SystemColors.Menu, system.Background);
				Assert.Equal(SystemColors.Menu, system.TabItemNormalColor.Border);
				Assert.Equal(SystemColors.ControlDarkDark, system.TabNormalColor.Border);
			}
			finally
			{
				ToolStripManager.Renderer = renderer;
			}
		}

		[Fact]
		public void IsDark_UpToBrightness048()
		{
			SideBarColor colors = new SideBarColor();

			Assert.True(colors.IsDark(Color.FromArgb(122, 122, 122)));
			Assert.False(colors.IsDark(Color.FromArgb(123, 123, 123)));
		}
	}
}
