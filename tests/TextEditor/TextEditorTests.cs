using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using ICSharpCode.TextEditor.Src.Document.CodeSnippets;
using Xunit;

namespace Tests.TextEditor
{
	public class TextEditorTests
	{
		static TextEditorControl Editor(string text, int caretOffset)
		{
			TextEditorControl editor = new TextEditorControl { Size = new Size(400, 300) };
			editor.Document.TextContent = text;
			editor.TextArea.Caret.Offset = caretOffset;
			return editor;
		}

		static MenuItem Item(TextEditorControl editor, int menu, string text)
		{
			return editor.TextArea.ContextMenu.MenuItems[menu].MenuItems.Cast<MenuItem>().First(i => i.Text == text);
		}

		[Fact]
		public void ContextMenuTogglesFormatSelectsCodeAndReloadsFile()
		{
			TextEditorControl editor = Editor("a b", 0);
			MenuItem eol = Item(editor, 0, "ShowEOLMarkers");
			eol.PerformClick();
			Assert.True(editor.ShowEOLMarkers && eol.Checked);
			eol.PerformClick();
			Assert.False(editor.ShowEOLMarkers || eol.Checked);

			Item(editor, 1, "T-SQL").PerformClick();
			Assert.Equal("TSQL", editor.Document.HighlightingStrategy.Name);
			Assert.Equal(new[] { "T-SQL" }, editor.TextArea.ContextMenu.MenuItems[1].MenuItems.Cast<MenuItem>().Where(i => i.Checked).Select(i => i.Text));

			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".cs");
			editor.Document.TextContent = "class 类\r\n{ }";
			editor.SaveFile(file);
			editor.Document.TextContent = "";
			editor.LoadFile(file);
			editor.InitConextMenu();
			File.Delete(file);
			Assert.Equal("class 类\r\n{ }", editor.Document.TextContent);
			Assert.True(Item(editor, 1, "C#").Checked);
		}

		[Fact]
		public void TabExpandsSnippetFromFileAsOneUndoStep()
		{
			string file = Path.GetTempFileName();
			CodeSnippet.SaveCodeSnippetsInFile(new[] { new CodeSnippet("sel", "SELECT 名 < 1 && x\nFROM ") }, file);
			var snippets = CodeSnippet.LoadFromXmlFile(file).ToList();
			File.Delete(file);
			Assert.Equal("SELECT 名 < 1 && x\nFROM ", snippets.Single().Body);

			TextEditorControl editor = Editor("  Sel", 5);
			editor.EditActions[Keys.Tab] = new MyTab(snippets);
			Assert.True(editor.TextArea.ExecuteDialogKey(Keys.Tab));
			Assert.Equal("  SELECT 名 < 1 && x\n  FROM ", editor.Document.TextContent);
			Assert.Equal(editor.Document.TextLength, editor.TextArea.Caret.Offset);
			editor.Document.UndoStack.Undo();
			Assert.Equal("  Sel", editor.Document.TextContent);
		}

		[Fact]
		public void TabIndentsSelectedLinesOrTypesATab()
		{
			TextEditorControl editor = Editor("a\r\nb\r\nc", 0);
			MyTab tab = new MyTab(new CodeSnippet[0]);
			editor.TextArea.SelectionManager.SetSelection(new TextLocation(0, 0), new TextLocation(0, 2));
			tab.Execute(editor.TextArea);
			Assert.Equal("\ta\r\n\tb\r\nc", editor.Document.TextContent);
			Assert.Empty(editor.Document.UpdateQueue);
			editor.Document.UndoStack.Undo();
			Assert.Equal("a\r\nb\r\nc", editor.Document.TextContent);

			editor.TextArea.SelectionManager.SetSelection(new TextLocation(0, 1), new TextLocation(1, 1));
			editor.TextArea.Caret.Position = new TextLocation(1, 1);
			tab.Execute(editor.TextArea);
			Assert.Equal("a\r\n\t\r\nc", editor.Document.TextContent);

			editor.TextArea.SelectionManager.ClearSelection();
			editor.TextArea.Caret.Offset = editor.Document.TextLength;
			tab.Execute(editor.TextArea);
			Assert.Equal("a\r\n\t\r\nc\t", editor.Document.TextContent);
		}

		[Fact]
		public void AnnotateCancelOpenObjectAndNoOpKey()
		{
			TextEditorControl editor = Editor("  select 1\r\nfrom dbo.Orders", 3);
			editor.CodeSelect = TextEditorControl.CodeType.TSQL;
			new Annotation().Execute(editor.TextArea);
			Assert.Equal("--  select 1\r\nfrom dbo.Orders", editor.Document.TextContent);
			new CancelAnnotation().Execute(editor.TextArea);
			Assert.Equal("  select 1\r\nfrom dbo.Orders", editor.Document.TextContent);

			editor.TextArea.Caret.Offset = editor.Document.TextLength - 3;
			Assert.Equal("dbo.Orders", new OpenObject().findObjectName(editor.TextArea));

			Assert.True(editor.TextArea.ExecuteDialogKey(Keys.Insert));
			editor.Document.ReadOnly = true;
			new Annotation().Execute(editor.TextArea);
			new MyTab(new CodeSnippet[0]).Execute(editor.TextArea);
			Assert.Equal("  select 1\r\nfrom dbo.Orders", editor.Document.TextContent);
		}

		[Fact]
		public void AnnotationUsesTheLanguagesCommentOnSelectedLines()
		{
			TextEditorControl editor = Editor("<a/>\r\n<b/>\r\n<c/>", 0);
			editor.CodeSelect = TextEditorControl.CodeType.XML;
			editor.TextArea.SelectionManager.SetSelection(new TextLocation(1, 0), new TextLocation(0, 2));
			editor.TextArea.Annotation();
			Assert.Equal("<!--<a/>-->\r\n<!--<b/>-->\r\n<c/>", editor.Document.TextContent);
			editor.TextArea.CancelAnnotation();
			Assert.Equal("<a/>\r\n<b/>\r\n<c/>", editor.Document.TextContent);
		}

		[Fact]
		public void SmartTagOnCaretLineDrawsAndRaisesClick()
		{
			TextEditorControl editor = Editor("a\r\nb\r\nc", 0);
			editor.TextArea.Caret.Position = new TextLocation(0, 1);
			SmartTagMargin margin = new SmartTagMargin(editor.TextArea) { Image = new Bitmap(16, 16) };
			using (Graphics g = Graphics.FromImage(margin.Image)) {
				g.Clear(Color.Red);
			}
			editor.TextArea.InsertLeftMargin(1, margin);
			margin.LineRecognized = true;
			Rectangle tag = margin.SmartTagRectangle;
			Assert.Equal(1, margin.TagLine);
			Assert.Equal(editor.TextArea.TextView.FontHeight, tag.Y);

			using (Bitmap bitmap = new Bitmap(400, 300))
			using (Graphics g = Graphics.FromImage(bitmap)) {
				margin.Paint(g, margin.DrawingPosition);
				Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(tag.X + 8, tag.Y + 8).ToArgb());
			}
			int clicks = 0;
			margin.SmartTagClick += delegate { clicks++; };
			margin.HandleMouseDown(new Point(tag.X + 8, tag.Y + 8), MouseButtons.Left);
			margin.HandleMouseDown(new Point(tag.X + 8, tag.Y + 40), MouseButtons.Left);
			Assert.Equal(1, clicks);
		}

		class Popup : MyDeclarationViewWindow
		{
			public Popup() : base(new Form())
			{
			}

			public RichTextBox Box {
				get { return (RichTextBox)Controls[0]; }
			}

			public void Press(Keys key)
			{
				OnKeyDown(new KeyEventArgs(key));
			}
		}

		[Fact]
		public void DeclarationPopupShowsHelpInBoldAndClosesOnEscape()
		{
			Popup popup = new Popup();
			// Mono's RichTextBox keeps the bold runs only while it is shown.
			popup.ShowDeclarationViewWindow();
			popup.ShowArgsHelpWindow("f(a, b)", "f:does", "desc", 1);
			Assert.Equal(new[] { "f(a, b)", "f :does", "desc" }, popup.Box.Lines);
			popup.Box.Select(5, 1);
			Assert.True(popup.Box.SelectionFont.Bold);
			popup.Box.Select(2, 1);
			Assert.False(popup.Box.SelectionFont.Bold);

			popup.ShowSystemVarInfoWindow("\n", "@@X", " int", "d");
			Assert.EndsWith("@@X int\nd", popup.Box.Text);
			popup.Description = "plain";
			Assert.Equal("plain", popup.Box.Text);
			popup.Description = null;
			Assert.False(popup.Visible);

			popup.Description = "again";
			popup.Press(Keys.Escape);
			Assert.True(popup.IsDisposed);
		}

		[Fact]
		public void ArgumentNumberPastTheLastIsClampedToTheLast()
		{
			Popup popup = new Popup();
			popup.ShowDeclarationViewWindow();
			popup.ShowArgsHelpWindow("f(a, b)", "f:does", "desc", 5);
			popup.Box.Select(5, 1);
			Assert.True(popup.Box.SelectionFont.Bold);
			popup.CloseDeclarationViewWindow();
		}

		[Fact]
		public void DocumentSplitsLinesOnEveryLineBreak()
		{
			TextEditorControl editor = Editor("a\r\nbc\nd\re", 0);
			Assert.Equal(4, editor.Document.TotalNumberOfLines);
			Assert.Equal(new TextLocation(1, 1), editor.Document.OffsetToPosition(4));
			Assert.Equal(9, editor.Document.PositionToOffset(new TextLocation(5, 3)));
		}
	}
}
