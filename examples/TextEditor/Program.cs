using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using ICSharpCode.TextEditor;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using ICSharpCode.TextEditor.Src.Document.CodeSnippets;

namespace Examples.TextEditor
{
	/// <summary>
	/// A form with the editor: Tab expands the snippets of the file given as argument (default snippets.xml
	/// beside the program; written with two snippets when missing), Ctrl+K/Ctrl+U comment and uncomment,
	/// F12 names the object under the caret, "(" and "," show argument help, "@" system-variable help, F1
	/// standard help, Esc closes it; the smart tag sits on line 2 (click it); the right mouse button opens
	/// the editor's menu.
	/// </summary>
	static class Program
	{
		[STAThread]
		static void Main(string[] args)
		{
			string snippetFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "snippets.xml");
			if (!File.Exists(snippetFile)) {
				CodeSnippet.SaveCodeSnippetsInFile(new[] {
					new CodeSnippet("sel", "SELECT *\nFROM "),
					new CodeSnippet("upd", "UPDATE  SET a = 1\nWHERE b < 2 AND c > 3")
				}, snippetFile);
			}

			Form form = new Form { Text = "Text editor", ClientSize = new Size(640, 400) };
			TextEditorControl editor = new TextEditorControl { Dock = DockStyle.Fill };
			form.Controls.Add(editor);
			TextArea textArea = editor.TextArea;
			editor.EditActions[Keys.Tab] = new MyTab(CodeSnippet.LoadFromXmlFile(snippetFile));
			editor.EditActions[Keys.Control | Keys.K] = new Annotation();
			editor.EditActions[Keys.Control | Keys.U] = new CancelAnnotation();
			editor.CodeSelect = TextEditorControl.CodeType.TSQL;
			editor.Document.TextContent = "SELECT name\r\nFROM dbo.Orders\r\nWHERE id = 1\r\n";

			Bitmap icon = new Bitmap(16, 16);
			using (Graphics g = Graphics.FromImage(icon)) {
				g.FillEllipse(Brushes.Gold, 1, 1, 14, 14);
				g.DrawEllipse(Pens.DarkOrange, 1, 1, 14, 14);
			}
			SmartTagMargin smartTag = new SmartTagMargin(textArea) { Image = icon };
			textArea.InsertLeftMargin(1, smartTag);
			textArea.Caret.Position = new TextLocation(0, 1);
			smartTag.LineRecognized = true;
			smartTag.SmartTagClick += delegate { form.Text = "Smart tag clicked on line " + (smartTag.TagLine + 1); };

			OpenObject openObject = new OpenObject();
			MyDeclarationViewWindow help = null;
			int argument = 0;
			// The popup is made when needed (closing disposes it) and shown before it is filled, as Mono's
			// RichTextBox keeps bold runs only while shown; Mono activates it, so the editor takes the focus back.
			Func<MyDeclarationViewWindow> popup = delegate {
				if (help == null || help.IsDisposed) {
					help = new MyDeclarationViewWindow(form);
				}
				TextLocation caret = textArea.Caret.Position;
				int x = textArea.TextView.DrawingPosition.X + (int)(textArea.TextView.GetVisualColumn(caret.Y, caret.X) * textArea.TextView.WidthOfChar);
				int y = (caret.Y + 1) * textArea.TextView.FontHeight - textArea.VirtualTop.Y;
				help.Location = textArea.PointToScreen(new Point(x, y));
				help.ShowDeclarationViewWindow();
				return help;
			};
			Action keepFocus = delegate {
				form.Activate();
				textArea.Focus();
			};
			textArea.KeyDown += delegate(object sender, KeyEventArgs e) {
				if (e.KeyCode == Keys.F12) {
					form.Text = "Open object: " + openObject.findObjectName(textArea);
				} else if (e.KeyCode == Keys.F1) {
					popup().Description = "Tab: snippets sel, upd   Ctrl+K/Ctrl+U: comment/uncomment   F12: open object";
					keepFocus();
				} else if (e.KeyCode == Keys.Escape && help != null && !help.IsDisposed) {
					help.CloseDeclarationViewWindow();
				}
			};
			textArea.KeyInput += delegate(char ch, int offset) {
				if (ch == '(' || ch == ',') {
					argument = ch == '(' ? 0 : argument + 1;
					popup().ShowArgsHelpWindow("SUBSTRING(expression, start, length)", "SUBSTRING:returns part of a string",
						"expression, start (from 1) and length of the part", argument);
					keepFocus();
				} else if (ch == '@') {
					MyDeclarationViewWindow window = popup();
					window.Description = "System variable";
					window.ShowSystemVarInfoWindow("\n", "@@ROWCOUNT", " int", "rows affected by the last statement");
					keepFocus();
				} else if (ch == ')' && help != null && !help.IsDisposed) {
					help.Hide();
				}
			};
			Application.Run(form);
		}
	}
}
