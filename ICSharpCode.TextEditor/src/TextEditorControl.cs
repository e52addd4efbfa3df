using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Actions;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Src.Actions;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// The editor control: a document shown in a TextArea with a vertical scroll bar and the editor's
	/// context menu (CreateContextMenu).
	/// </summary>
	public class TextEditorControl : UserControl
	{
		/// <summary>
		/// The languages of the "Code Select" menu; the names are the menu items' tags.
		/// </summary>
		public enum CodeType
		{
			CSharp, CJJ, VBNET, XML, HTML, JAVA, TSQL
		}
		
		/// <summary>
		/// Highlighting-strategy name of each CodeType, in the enum's order.
		/// </summary>
		static readonly string[] highlightingNames = { "C#", "C++.NET", "VBNET", "XML", "HTML", "Java", "TSQL" };
		
		IDocument document = new DefaultDocument();
		TextArea textArea;
		VScrollBar vScrollBar = new VScrollBar();
		Dictionary<Keys, AbstractEditAction> editActions = new Dictionary<Keys, AbstractEditAction>();
		CreateContextMenu contextMenuCreator;
		bool showLineNumbers = true;
		bool showEOLMarkers, showSpaces, showTabs, showVRuler, showInvalidLines;
		
		public TextEditorControl()
		{
			Font = new Font("Courier New", 10f);
			editActions[Keys.Tab] = new Tab();
			// There is no overwrite mode, so the Insert key is bound to the action that does nothing.
			editActions[Keys.Insert] = new NoneAction();
			
			textArea = new TextArea(this);
			textArea.Dock = DockStyle.Fill;
			vScrollBar.Dock = DockStyle.Right;
			vScrollBar.ValueChanged += delegate { textArea.VirtualTop = new Point(0, vScrollBar.Value * textArea.TextView.FontHeight); };
			Controls.Add(textArea);
			Controls.Add(vScrollBar);
			textArea.Resize += delegate { UpdateScrollBar(); };
			document.DocumentChanged += delegate { UpdateScrollBar(); };
			InitConextMenu();
		}
		
		public IDocument Document {
			get { return document; }
		}
		
		public TextArea TextArea {
			get { return textArea; }
		}
		
		/// <summary>
		/// The key bindings the text area runs before its built-in keys (Tab and Insert by default).
		/// </summary>
		public Dictionary<Keys, AbstractEditAction> EditActions {
			get { return editActions; }
		}
		
		public bool ShowLineNumbers {
			get { return showLineNumbers; }
			set { showLineNumbers = value; textArea.Invalidate(); }
		}
		
		public bool ShowEOLMarkers {
			get { return showEOLMarkers; }
			set { showEOLMarkers = value; textArea.Invalidate(); }
		}
		
		public bool ShowSpaces {
			get { return showSpaces; }
			set { showSpaces = value; textArea.Invalidate(); }
		}
		
		public bool ShowTabs {
			get { return showTabs; }
			set { showTabs = value; textArea.Invalidate(); }
		}
		
		public bool ShowVRuler {
			get { return showVRuler; }
			set { showVRuler = value; textArea.Invalidate(); }
		}
		
		public bool ShowInvalidLines {
			get { return showInvalidLines; }
			set { showInvalidLines = value; textArea.Invalidate(); }
		}
		
		/// <summary>
		/// Switches the highlighting to the language and moves the "Code Select" check mark to it.
		/// </summary>
		public CodeType CodeSelect {
			set {
				document.HighlightingStrategy = new DefaultHighlightingStrategy(highlightingNames[(int)value]);
				contextMenuCreator.SetMenuItemCheckedByTag(value.ToString(), true);
				textArea.Invalidate();
			}
		}
		
		/// <summary>
		/// (Re)builds the context menu from the editor's current settings.
		/// </summary>
		public void InitConextMenu()
		{
			contextMenuCreator = new CreateContextMenu(this);
			textArea.ContextMenu = contextMenuCreator.ContextMenuObj;
		}
		
		/// <summary>
		/// Reads the file (UTF-8 unless it has another byte-order mark) and picks the highlighting from its extension.
		/// </summary>
		public void LoadFile(string fileName)
		{
			using (StreamReader reader = new StreamReader(fileName, Encoding.UTF8, true)) {
				document.TextContent = reader.ReadToEnd();
			}
			document.HighlightingStrategy = new DefaultHighlightingStrategy(GetHighlightingName(Path.GetExtension(fileName)));
			textArea.SelectionManager.ClearSelection();
			textArea.Caret.Offset = 0;
		}
		
		public void SaveFile(string fileName)
		{
			File.WriteAllText(fileName, document.TextContent);
		}
		
		/// <summary>
		/// The extensions are those of the Load File dialog's filters.
		/// </summary>
		static string GetHighlightingName(string extension)
		{
			switch (extension.ToLowerInvariant()) {
				case ".cs":
					return "C#";
				case ".vb": case ".vbs":
					return "VBNET";
				case ".sql":
					return "TSQL";
				case ".xml": case ".xsd": case ".xsl": case ".manifest":
					return "XML";
				case ".html": case ".htm": case ".asp": case ".aspx":
					return "HTML";
				case ".java": case ".jav":
					return "Java";
				case ".cpp": case ".h": case ".c": case ".hpp": case ".inl":
					return "C++.NET";
				default:
					return "Default";
			}
		}
		
		internal void SetFirstVisibleLine(int line)
		{
			vScrollBar.Value = Math.Max(0, Math.Min(line, vScrollBar.Maximum - vScrollBar.LargeChange + 1));
		}
		
		void UpdateScrollBar()
		{
			vScrollBar.Maximum = Math.Max(0, document.TotalNumberOfLines - 1);
			vScrollBar.LargeChange = Math.Max(1, textArea.ClientSize.Height / textArea.TextView.FontHeight);
			SetFirstVisibleLine(vScrollBar.Value);
		}
	}
}
