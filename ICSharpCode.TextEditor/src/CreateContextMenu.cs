using System;
using System.Windows.Forms;
using System.IO;
using ICSharpCode.TextEditor.Document;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using System.Collections;

namespace ICSharpCode.TextEditor
{
	public class CreateContextMenu 
	{
		private TextEditorControl textEditorControlObj = null;
		private ContextMenu menu = null;

		public CreateContextMenu(TextEditorControl textEditorControlObj)
		{
			this.textEditorControlObj = textEditorControlObj;
			this.Create();
		}

		public ContextMenu ContextMenuObj{
			get {return menu;}
		}

		private void Create()
		{
			menu = new ContextMenu();

			ExMenuItem menuItem = null;
			ExMenuItem subMenuItem = null;

			//------------------------------------------------------------------
			menuItem = CreateMenuItem("Format","Format");

			menu.MenuItems.Add(menuItem);

			subMenuItem = CreateMenuItem("ShowLineNumbers","ShowLineNumbers",textEditorControlObj.ShowLineNumbers);

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("ShowEOLMarkers","ShowEOLMarkers",textEditorControlObj.ShowEOLMarkers);

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("ShowSpaces","ShowSpaces",textEditorControlObj.ShowSpaces);

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("ShowTabs","ShowTabs",textEditorControlObj.ShowTabs);

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("ShowVRuler","ShowVRuler",textEditorControlObj.ShowVRuler);

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("ShowInvalidLines","ShowInvalidLines",textEditorControlObj.ShowInvalidLines);

			menuItem.MenuItems.Add(subMenuItem);

			//------------------------------------------------------------------

			menuItem = CreateMenuItem("Code Select","CodeSelect");

			menu.MenuItems.Add(menuItem);

			subMenuItem = CreateMenuItem("C#","CSharp","C#");

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("C++","CJJ","C++.NET");

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("VB.NET","VBNET","VBNET");

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("XML","XML","XML");

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("HTML","HTML","HTML");

			menuItem.MenuItems.Add(subMenuItem);

			subMenuItem = CreateMenuItem("JAVA","JAVA","Java");

			menuItem.MenuItems.Add(subMenuItem);
            

			subMenuItem = CreateMenuItem("T-SQL","TSQL","TSQL");

			menuItem.MenuItems.Add(subMenuItem);

			//------------------------------------------------------------------

			menuItem = CreateMenuItem("Load File","LoadFile");

			menu.MenuItems.Add(menuItem);

			menuItem = CreateMenuItem("Save File","SaveFile");

			menu.MenuItems.Add(menuItem);
			//------------------------------------------------------------------
		}

		/// <summary>
		/// The item is unchecked. Clicks go through item_Click, which dispatches on the tag.
		/// </summary>
		private ExMenuItem CreateMenuItem(string text, string tag)
		{
			ExMenuItem menuItem = new ExMenuItem();
			menuItem.Text = text;
			menuItem.Tag = tag;
			menuItem.Click += new EventHandler(item_Click);

			return menuItem;
		}

		/// <summary>
		/// The initial check state comes from the caller, normally the current value of the
		/// matching editor setting.
		/// </summary>
		private ExMenuItem CreateMenuItem(string text, string tag, bool checkeds)
		{
			ExMenuItem menuItem = new ExMenuItem();
			menuItem.Text = text;
			menuItem.Tag = tag;
			menuItem.Checked = checkeds; 

			menuItem.Click += new EventHandler(item_Click);

			return menuItem;
		}

		private ExMenuItem CreateMenuItem(string text, string tag, string name)
		{
			ExMenuItem menuItem = new ExMenuItem();
			menuItem.Text = text;
			menuItem.Tag = tag;

			// The third argument is the highlighting strategy name, which differs from the tag.
			// For example, "C++.NET" goes with tag "CJJ". The item starts checked only when it
			// names the strategy currently in use.
			menuItem.Checked = (name == textEditorControlObj.Document.HighlightingStrategy.Name) ? true : false;

			menuItem.Click += new EventHandler(item_Click);

			return menuItem;
		}

		private void item_Click(object sender, EventArgs e)
		{
			// Every tag given in Create must have a key here. A tag with no key makes dispc[obj]
			// null, so the click does nothing. The numbers only select a case below.
			Hashtable dispc = new Hashtable(30,0.5f);
			dispc.Add("ShowLineNumbers",0);
			dispc.Add("ShowEOLMarkers",1);
			dispc.Add("ShowSpaces",2);
			dispc.Add("ShowTabs",3);
			dispc.Add("ShowVRuler",4);
			dispc.Add("ShowInvalidLines",5);
			dispc.Add("CSharp",6);
			dispc.Add("CJJ",7);
			dispc.Add("VBNET",8);
			dispc.Add("XML",9);
			dispc.Add("HTML",10);
			dispc.Add("JAVA",11);
			dispc.Add("TSQL",12);
			dispc.Add("LoadFile",13);
			dispc.Add("SaveFile",14);

			ExMenuItem item = (ExMenuItem)sender;

			bool flg = false;

			object obj = item.Tag;

			// Hashtable lookup on the boxed string uses string equality, so any string instance
			// with the same text matches.
			if ( obj != null && dispc[obj] != null )
			{
				switch ((int)dispc[obj])
				{

					// Each display toggle reads the editor's current value, writes its inverse,
					// and mirrors it in the check mark, so menu and editor stay in step.
					case 0:
						flg = textEditorControlObj.ShowLineNumbers;
						textEditorControlObj.ShowLineNumbers = !flg;
						item.Checked = !flg;
						break;
					case 1:
						flg = textEditorControlObj.ShowEOLMarkers ;
						textEditorControlObj.ShowEOLMarkers  = !flg;
						item.Checked = !flg;
						break;
					case 2:
						flg = textEditorControlObj.ShowSpaces ;
						textEditorControlObj.ShowSpaces  = !flg;
						item.Checked = !flg;
						break;
					case 3:
						flg = textEditorControlObj.ShowTabs ;
						textEditorControlObj.ShowTabs  = !flg;
						item.Checked = !flg;
						break;
					case 4:
						flg = textEditorControlObj.ShowVRuler ;
						textEditorControlObj.ShowVRuler  = !flg;
						item.Checked = !flg;
						break;
					case 5:
						flg = textEditorControlObj.ShowInvalidLines ;
						textEditorControlObj.ShowInvalidLines  = !flg;
						item.Checked = !flg;
						break;
					// Language choices change only CodeSelect here. Their check marks are not
					// updated in this method.
					case 6:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.CSharp;
						break;
					case 7:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.CJJ;
						break;
					case 8:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.VBNET;
						break;
					case 9:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.XML;
						break;
					case 10:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.HTML;
						break;
					case 11:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.JAVA;
						break;
					case 12:
						textEditorControlObj.CodeSelect = TextEditorControl.CodeType.TSQL;
						break;

					case 13:
						OpenFileDialog fd = new OpenFileDialog();
						// Entries alternate description and pattern, and ';' separates several
						// patterns in one entry. "All Files" comes first, so it is filter index 1,
						// the dialog default.
						fd.Filter = "All Files (*.*)|*.*"+
							"|CSharp Files (*.cs)|*.cs"+
							"|VB Files (*.vb;*.vbs)|*.vb;*.vbs"+
							"|TSQL Files (*.sql)|*.sql"+
							"|XML Files (*.xml;*.xsd;*.xsl;*.manifest)|*.xml;*.xsd;*.xsl;*.manifest"+
							"|HTML Files(*.html;*.htm;*.asp;*.aspx)|*.html;*.htm;*.asp;*.aspx"+
							"|Java Files (*.java;*.jav)|*.java;*.jav"+
							"|C++ Files (*.cpp;*.h;*.c;*.hpp;*.inl)|*.cpp;*.h;*.c;*.hpp;*.inl";
						if (fd.ShowDialog()==DialogResult.OK)
						{
							// This runs only when the dialog is confirmed, and InitConextMenu
							// follows LoadFile. Cancelling leaves the editor unchanged.
							textEditorControlObj.LoadFile(fd.FileName);
							textEditorControlObj.InitConextMenu();
						}
						break;

					case 14:
						SaveFileDialog sfd = new SaveFileDialog();
						sfd.Filter = "All Files (*.*)|*.*"+
							"|CSharp Files (*.cs)|*.cs"+
							"|VB Files (*.vb;*.vbs)|*.vb;*.vbs"+
							"|TSQL Files (*.sql)|*.sql"+
							"|XML Files (*.xml;*.xsd;*.xsl;*.manifest)|*.xml;*.xsd;*.xsl;*.manifest"+
							"|HTML Files(*.html;*.htm;*.asp;*.aspx)|*.html;*.htm;*.asp;*.aspx"+
							"|Java Files (*.java;*.jav)|*.java;*.jav"+
							"|C++ Files (*.cpp;*.h;*.c;*.hpp;*.inl)|*.cpp;*.h;*.c;*.hpp;*.inl";

						if (sfd.ShowDialog()==DialogResult.OK)
						{
							textEditorControlObj.SaveFile(sfd.FileName);
						}
						break;

					default:
						break;

				}
			}
		}

		internal void SetMenuItemCheckedByTag(string tag,bool checkeds)
		{
			// Index 1 is the "Code Select" menu only because Create adds it second. Reordering the
			// top-level items in Create makes this touch the wrong submenu.
			ExMenuItem codeSelectMenu = (ExMenuItem)menu.MenuItems[1];

			foreach (ExMenuItem item in codeSelectMenu.MenuItems)
			{
				// Tag is the string property declared on ExMenuItem, so == compares text here
				// rather than object identity. Exactly one item, the one with the matching tag,
				// ends up checked.
				if (item.Tag == tag)
				{
					item.Checked = true;
				}
				else
				{
					item.Checked = false;
				}
			}
		}

		/// <summary>
		/// Depth-first search that tests each item before its children and returns the first match,
		/// or null when nothing in the subtree matches.
		/// </summary>
		private ExMenuItem FindMenuItemByTag(string tag, ExMenuItem parentMenuItem)
		{
			foreach (ExMenuItem menuItem in parentMenuItem.MenuItems)
			{
				if (menuItem.Tag == tag)
				{
					return menuItem;
				}

				ExMenuItem found = FindMenuItemByTag(tag,menuItem);
				if (found != null)
				{
					return found;
				}
			}

			return null;
		}
	}

	
	public class ExMenuItem:MenuItem
	{
		private string tag = "";

		public ExMenuItem() : base()
		{

		}

		/// <summary>
		/// This hides MenuItem.Tag with a string-typed property that starts as "" and never null.
		/// Code that reaches the item through a MenuItem reference sees the base Tag instead.
		/// </summary>
		public string Tag{
			get {return tag;}
			set {tag = value;}
		}
	}
}	
