/*
 * Edits records of code, name and sort number stored through LibDal.Menu, showing the codes as a
 * tree beside a three-column grid. Selecting a tree node passes its code to Selects, which fills
 * the grid from GetTasteByIdLike and selects the first data row. GridRowUP then copies the
 * selected grid row into the three text fields. New and Update unlock the fields, disable the tree
 * and grid, and put the mode into Button_Save.Tag. Save validates the input, writes through
 * LibDal.Menu, refreshes the tree or grid, and then clicks Cancel to return to view mode; the data
 * field always refers to the view last passed to FillGrid.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.Core;
using SourceGrid;
using SourceGrid.Cells;
using ICSharpCode.SharpDevelop.Gui.Ralvedex;
using ICSharpCode.SharpDevelop.Gui.Ralvedex.GridSort;
using ColumnHeader = SourceGrid.Cells.ColumnHeader;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	public class MenuTaste : UserControl
	{
		bool NoSelect = false;
		/// <summary>
		/// The view last shown in the grid. Row i of its table is grid row i+1.
		/// </summary>
		DataView data;
		/// <summary>
		/// Holds ImageList1, which is created with it, and is disposed in Dispose when disposing is
		/// true.
		/// </summary>
		IContainer components;

		/// <summary>
		/// Shows the number of data rows, which Selects sets to the grid's row count minus the
		/// header.
		/// </summary>
		internal Label L_Count;
		internal ImageList ImageList1;
		/// <summary>
		/// The root node has no Tag, and every other node's Tag is its code, which FindTreeView
		/// matches against.
		/// </summary>
		internal TreeView TV1;
		internal Panel Panel2;
		RibbonStyle.RibbonPanel pButton;
		RibbonStyle.RibbonButton Button_Clear;
		RibbonStyle.RibbonButton Button_Cancel;
		RibbonStyle.RibbonButton Button_Del;
		/// <summary>
		/// Its Tag carries the edit mode: the SaveAdd string after New, SaveModify after Update,
		/// and the plain Save string after Cancel.
		/// </summary>
		RibbonStyle.RibbonButton Button_Save;
		RibbonStyle.RibbonButton Button_Update;
		RibbonStyle.RibbonButton Button_New;
		RibbonStyle.RibbonPanel pEdit;
		/// <summary>
		/// Row 0 is the header built in MenuTaste_Load, and FillGrid removes and re-adds every row
		/// below it.
		/// </summary>
		Grid grid;
		/// <summary>
		/// Code field of at most six characters. Save accepts only even lengths, so a code has 2, 4
		/// or 6 characters, one tree level for each two.
		/// </summary>
		internal TextBox T_Bh;
		internal Label Label1;
		internal Label Label2;
		internal TextBox T_Name;
		/// <summary>
		/// Sort number field of at most four characters. Save requires it to parse as an int, so
		/// "12" passes and "" or "1a" is rejected.
		/// </summary>
		internal TextBox T_XH;
		internal Label Label4;

		public MenuTaste()
		{
			InitializeComponent();
		}
		

		//新增记录
		void But_New_Click(object sender, System.EventArgs e)
		{
			// The grid and tree are disabled so the selected row cannot change during an edit.
			Button_New.Enabled = false;
			Button_Update.Enabled = false;
			Button_Save.Enabled = true;
			// Save compares this Tag with the SaveAdd string to choose the add path.
			Button_Save.Tag = ResourceService.GetString("Z.ElbeVio.Window.SaveAdd");
			Button_Del.Enabled = false;
			Button_Cancel.Enabled = true;
			grid.Enabled = false;

			TV1.Enabled = false;

		    T_Bh.Focus();
			T_Bh.SelectAll();

			// New does not clear the fields, so they still hold the last shown row until Clear is
			// pressed.
			TextRefresh(false);
		}

		//修改记录
		void But_Update_Click(object sender, System.EventArgs e)
		{
			// The fields are cleared and then refilled from the selected row. With no row selected
			// the code stays empty and edit mode is not entered.
			Clear();
			// GridRowUP returns without writing when no data row is selected, which leaves the
			// fields as Clear left them.
			GridRowUP();
			if (string.IsNullOrEmpty(T_Bh.Text.Trim()))return;

			Button_New.Enabled = false;
			Button_Update.Enabled = false;
			Button_Save.Enabled = true;
			Button_Save.Tag = ResourceService.GetString("Z.ElbeVio.Window.SaveModify");
			Button_Del.Enabled = false;
			Button_Cancel.Enabled = true;
			grid.Enabled = false;

			TV1.Enabled = false;
			// The code is the key passed to UpdateTaste, so it is locked while modifying.
			T_Bh.Enabled = false;

			T_Name.Focus();
			T_Name.SelectAll();

			// TextRefresh(false) opens all three fields and turns them white, so the code field is
			// made read-only and grey again after it.
			TextRefresh(false);
			T_Bh.ReadOnly = true;
			T_Bh.BackColor = Color.FromArgb(240, 240, 240);
		}

		//保存
		void But_Save_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			if(string.IsNullOrEmpty(T_Bh.Text.Trim())){
				MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip9"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				T_Bh.Focus();
				T_Bh.SelectAll();
				return;
			}
			
			// Codes must have an even length to fit the two-digit tree, so "010" is rejected.
			// MaxLength 6 allows at most three levels.
			if (T_Bh.Text.Length%2 > 0) {
				MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip9"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				T_Bh.Focus();
				T_Bh.SelectAll();
				return;
			}
			
			if (string.IsNullOrEmpty(T_Name.Text.Trim())){
				MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip1"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				T_Name.Focus();
				T_Name.SelectAll();
				return;
			}
			int i;
			if(!int.TryParse(T_XH.Text, out i)){
				MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip10"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}

			bool Bf = false;
			// Only AddTaste fills FailInfo, so a failed update always shows the generic Tooltip8
			// message.
			string FailInfo = "";

			// Button_Save.Tag holds the mode string set by New or Update; Save is disabled in any other.
			if (Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveAdd")) {
				DataSet dsCheck;
				// Duplicate codes are checked only when adding. When modifying, the code is locked
				// and already exists.
				dsCheck = LibDal.Menu.GetTasteById(T_Bh.Text);
				// A null DataSet or an empty first table counts as no existing record.
				if (dsCheck != null && dsCheck.Tables[0].Rows.Count > 0) {
					MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip4")+" '"+T_Bh.Text+"' "+ResourceService.GetString("Z.ElbeVio.Window.Tooltip11"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
					T_Bh.Focus();
					T_Bh.SelectAll();
					return;
				}
				
				// The sort number already passed TryParse above, so int.Parse here cannot fail.
				Bf = LibDal.Menu.AddTaste(T_Bh.Text,T_Name.Text,int.Parse(T_XH.Text),ref FailInfo);
			} else if (Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveModify")) {
				Bf = LibDal.Menu.UpdateTaste(T_Bh.Text,T_Name.Text,int.Parse(T_XH.Text));
			}

			if(Bf){
				
				int i1=0;
				int i2=0;
				DataSet ds = new DataSet();
				string sID = T_Bh.Text.Trim();


				// The rebuilt tree selects its root. FindTreeView then selects the new code's
				// node, and its AfterSelect refills the grid.
				if (Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveAdd")) {
					TreeRefresh();
					FindTreeView(TV1,sID);
				} else if (Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveModify")) {
					DataSet dsSelect = LibDal.Menu.GetTasteById(T_Bh.Text);
					if (dsSelect != null && dsSelect.Tables[0].Rows.Count > 0) {
						Cursor.Current = Cursors.WaitCursor;
						// The grid stays disabled during the edit, so this is still the row Update
						// copied into the fields.
						int[] sRows = grid.Selection.GetSelectionRegion().GetRowsIndex();
						if (sRows.Length == 0 || sRows[0] <= 0)return;

						// Grid row 0 is the header, so grid row n shows data row n-1.
						i2 = sRows[0]-1;
						// Every column of the looked-up row is copied over the selected table row,
						// by index from 0 to the last column of the grid's table.
						for (i1 = 0; i1 <= data.Table.Columns.Count - 1; i1++) {
							// Columns are copied by position, so the lookup must return columns in
							// the same order as the table behind the grid.
							data.Table.Rows[i2][i1] = dsSelect.Tables[0].Rows[0][i1];
						}

						DataTable dt = data.Table;

						// The tree shows names, so a changed name means the tree is rebuilt and
						// the edited code is selected again.
						if (dt.Rows[i2][1].ToString() != TV1.SelectedNode.Text) {
							NoSelect = true;
							TreeRefresh();
							NoSelect = true;
							FindTreeView(TV1,sID);
						}
						else
							Selects(sID);
					}
				}

			} else {
				// A failed add or update says so and stays in its mode, keeping the fields.
				MessageBox.Show (FailInfo != "" ? FailInfo : ResourceService.GetString("Z.ElbeVio.Window.Tooltip8"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				return;
			}
			// This is reached after a save, and returns the screen to view mode. The validation
			// and failure returns above skip it, so the user stays in edit mode to correct the input.
			Button_Cancel.PerformClick();
		}

		//删除记录
		void But_Del_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Only the root node has no Tag, so nothing is deleted while the root is selected.
			if (TV1.SelectedNode.Tag == null||string.IsNullOrEmpty(TV1.SelectedNode.Tag.ToString()))return;
			// The selected grid row is loaded into the fields first, because the delete and its
			// prompt use the field values.
			GridRowUP();
			// Answering No leaves the record and the fields as they are; the prompt shows the code
			// and name that GridRowUP loaded.
			if (MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip6")+" '"+T_Bh.Text.Trim()+" "+T_Name.Text.Trim()+"'。",ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.YesNo,MessageBoxIcon.Question)==DialogResult.No)return;
			
			// The trimmed code is the key sent to DeleteTaste.
			if (LibDal.Menu.DeleteTaste(T_Bh.Text.Trim())) {
				MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip7"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
				// TreeRefresh selects the root, whose AfterSelect does nothing, so Selects then
				// refills the grid with what GetTasteByIdLike returns for the deleted code.
				TreeRefresh();
				Selects(T_Bh.Text.Trim());
			} else {
				MessageBox.Show (ResourceService.GetString("Z.ElbeVio.Window.Tooltip8"),ResourceService.GetString("Z.ElbeVio.Window.Tooltip"),MessageBoxButtons.OK,MessageBoxIcon.Asterisk);
			}
		}

		//取消
		void But_Cancel_Click(object sender, System.EventArgs e)
		{
			Button_New.Enabled = true;
			Button_Update.Enabled = true;
			Button_Save.Enabled = false;
			// The Tag is reset so a stray Save matches neither mode.
			Button_Save.Tag = ResourceService.GetString("Z.ElbeVio.Window.Save");
			Button_Del.Enabled = true;
			Button_Cancel.Enabled = false;
			// Undoes the disable set by Update. The read-only and grey state is reapplied by
			// TextRefresh below.
			T_Bh.Enabled = true;
			grid.Enabled = true;
			TV1.Enabled = true;
			// The fields are reloaded from the selected row, discarding unsaved typing.
			GridRowUP();
			// True locks and greys all three fields, the same view-mode state the designer starts
			// them in.
			TextRefresh(true);
		}

		//清除
		void But_Clear_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			// Only the three fields are emptied. The mode, tree, grid and stored records are
			// untouched.
			Clear();
		}

		//查询记录
		void But_Select_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;

			System.Windows.Forms.MessageBox.Show("But_Select_Click");
			// The query uses all three field texts, and FillGrid replaces data with the result.
			DataView dataview = LibDal.Menu.GetTasteMultipe(T_Bh.Text, T_Name.Text, T_XH.Text).Tables[0].DefaultView;
			FillGrid(dataview);

		}
		
		//退出
		void But_Close_Click(object sender, System.EventArgs e)
		{
			//窗体Close  
			this.Dispose(true);
		}

		
		#region 文本输入控制
		//清除文本框中 元素
		public void Clear()
		{
			T_Bh.Text = "";
			T_Name.Text = "";
			T_XH.Text = "";
		}
		
		//单行文本输入框 回车键控制
		void TextBox_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			switch (sender.ToString()) {
				case "T_Bh":
					EnterKey(sender, T_XH, T_Name, e.KeyCode);
					break;
				case "T_Name":
					EnterKey(sender, T_Bh, T_XH, e.KeyCode);
					break;
				case "T_XH":
					EnterKey(sender, T_Name, T_Bh, e.KeyCode);
					break;
			}
		}
		
		#endregion

		#region Tab树
		//初始化树选择
		void TV1_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// Selecting the root leaves the grid as it is, since the root carries no code.
			if (TV1.SelectedNode.Tag == null)return;
			// The Tag holds the node's code, set in FillTreeView.
			Selects(TV1.SelectedNode.Tag.ToString());
		}
	
		//查询
		public void Selects(string id)
		{
			// FillGrid replaces both the grid rows and the data field before the first row is
			// selected.
			FillGrid(LibDal.Menu.GetTasteByIdLike(id).Tables[0].DefaultView);			
			// The node's own code is the first row: select it, so modify and delete act on it.
			if (grid.Rows.Count > 1)
				grid.Selection.SelectRow(1, true);
			// One is subtracted for the header row.
			L_Count.Text = ResourceService.GetString("Z.ElbeVio.Window.Record")+": " + System.Convert.ToString(grid.Rows.Count-1) + " " + ResourceService.GetString("Z.ElbeVio.Window.RecordNumber");
		}

		//显示选中行
		public void GridRowUP()
		{
			Cursor.Current = Cursors.WaitCursor;
			// Only the first selected row is read, and MenuTaste_Load turns multiselection off.
			int[] sRows = grid.Selection.GetSelectionRegion().GetRowsIndex();
			if (sRows.Length == 0 || sRows[0] <=0)return;
			
			// An empty table means there are no data rows to copy, even if a row index was
			// selected.
			if (data.Table.Rows.Count == 0)return;
			// Columns 0, 1 and 2 are code, name and sort number; the grid's cells follow a sort by a
			// column header, the data rows do not.
			T_Bh.Text = grid[sRows[0], 0].ToString();
			T_Name.Text = grid[sRows[0], 1].ToString();
			T_XH.Text = grid[sRows[0], 2].ToString();
			
		}

		//刷新编辑区
		public void TextRefresh(bool Bf)
		{
			// True locks the three fields and greys them. False unlocks them and turns them white.
			if (Bf) {
				T_Bh.ReadOnly = true;
					T_Name.ReadOnly = true;
T_XH.ReadOnly = true;
				T_Bh.BackColor = Color.FromArgb(240, 240, 240);
					T_Name.BackColor = Color.FromArgb(240, 240, 240);
T_XH.BackColor = Color.FromArgb(240, 240, 240);
			} else {
				T_Bh.ReadOnly = false;
					T_Name.ReadOnly = false;
T_XH.ReadOnly = false;
				T_Bh.BackColor = Color.White;
					T_Name.BackColor = Color.White;
T_XH.BackColor = Color.White;

			}
		}

		//选区
		void DG1_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
		}

		//树刷新
		public void TreeRefresh()
		{
			DataSet ds;
			// FillTreeView reads the code from column 0 and the name from column 1 of the first
			// table.
			ds = LibDal.Menu.GetTableDataTasteTree();
			FillTreeView(TV1, ds);
			// Selecting the root fires AfterSelect, which returns at once because the root has no
			// Tag.
			TV1.SelectedNode = TV1.Nodes[0];
		}
		#endregion

		//文本型数值控制
		void T_XH_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			TextDataTypeAsDouble(sender, T_XH.Text);
		}

		//窗体加载
		void MenuTaste_Load(object sender, System.EventArgs e)
		{
			// The tree is built first, so the root is selected and expanded before the grid header
			// is made.
			TreeRefresh();
			// Save opens with New or Update, which give it its mode.
			Button_Save.Enabled = false;
			
			//初始化网格
			grid.SelectionMode = GridSelectionMode.Row;



			DevAge.Drawing.RectangleBorder myBorder = ((SourceGrid.Selection.SelectionBase)grid.Selection).Border;
			myBorder.SetWidth(1);
			((SourceGrid.Selection.SelectionBase)grid.Selection).Border = myBorder;
			((SourceGrid.Selection.SelectionBase)grid.Selection).Border.SetWidth(1);
			
			// One fixed header row. Data rows start at grid row 1.
			grid.FixedRows = 1;
			// Turned off so that each handler reading GetRowsIndex()[0] sees the only selected
			// row.
			grid.Selection.EnableMultiSelection = false;
			// One header row and three columns, for the code, name and sort number that FillGrid
			// writes at indexes 0, 1 and 2.
			grid.Redim(1, 3);
			// Data rows added by FillGrid use the same height of 40.
			grid.Rows[0].Height = 40;
			grid[0,0] = new ColumnHeader("ID");
			((ColumnHeader)grid[0, 0]).SortComparer = new GridSort.SortByNumber();
			((ColumnHeader)grid[0, 0]).AutomaticSortEnabled = true;
			grid[0,0] = new ColumnHeader(ResourceService.GetString("Z.ElbeVio.Window.Identity"));
			((ColumnHeader)grid[0, 0]).AutomaticSortEnabled = true;
			grid[0,1] = new ColumnHeader(ResourceService.GetString("Z.ElbeVio.Window.Name2"));
			((ColumnHeader)grid[0, 1]).AutomaticSortEnabled = true;
			grid[0,2] = new ColumnHeader(ResourceService.GetString("Z.ElbeVio.Window.SortNumber"));
			((ColumnHeader)grid[0, 2]).AutomaticSortEnabled = true;
			((ColumnHeader)grid[0, 2]).SortComparer = new GridSort.SortByNumber();

			// Widths in pixels for the code, name and sort number columns.
			grid.Columns[0].Width = 100;
			grid.Columns[1].Width = 200;
			grid.Columns[2].Width = 100;

			((SourceGrid.Cells.Virtual.CellVirtual)((ColumnHeader)grid[0, 0])).View.BackColor = Color.SteelBlue;
			((SourceGrid.Cells.Virtual.CellVirtual)((ColumnHeader)grid[0, 0])).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			
		}
		
		#region 树处理函数

		/// <summary>
		/// TreeView刷新
		/// </summary>
		/// <param name="TreeView">需刷新的TreeView</param>
		/// <param name="ds">数据</param>
		/// <returns></returns>
		public void FillTreeView(TreeView TreeView, DataSet ds)
		{
			string RootName = ResourceService.GetString("Z.ElbeVio.Window.TreeAll");//树顶部节点名称
			// Fixed at false, so only the first level is expanded and nodes show the name alone.
			bool ExpandType = false;//树展开模式 false 一级  true 所有子节点
			bool TreeNodeType = false; //行名称模式 false 编号  true 编号.名称
			TreeNode TN = null;
			TreeNode tmpTN = new TreeNode();
			short i = 0;
			TreeView tmpTreeView = TreeView;
			// The tree is emptied each time, so the previous nodes and their selection are gone.
			tmpTreeView.Nodes.Clear();
			
			TN = new TreeNode();
			TN.Text = RootName;
			tmpTreeView.Nodes.Add(TN);
			// Maps each code to its node, so a child can find its parent in one lookup.
			Hashtable htTreeView = new Hashtable();

			// A parent must come before its children in the table. A child whose parent code has
			// not yet been seen, say "0102" before "01", is left out of the visible tree together
			// with any codes below it.
			for (i = 0; i <= ds.Tables[0].Rows.Count - 1; i++) {
				TN = new TreeNode();
				if (TreeNodeType == false) {
					TN.Text = ds.Tables[0].Rows[i][1].ToString();
				} else {
					// Text would read "0102 " followed by the name.
					TN.Text = ds.Tables[0].Rows[i][0] + " " + ds.Tables[0].Rows[i][1];
				}

				string TrNodes = ds.Tables[0].Rows[i][0].ToString();
				TN.Tag = TrNodes;
				// Codes grow in two-digit steps. A two-character code hangs under the root. A
				// longer code hangs under the code two characters shorter, so "0102" goes under
				// "01" and "010203" under "0102".
				if (TrNodes.Length == 2) {
					tmpTreeView.Nodes[0].Nodes.Add(TN);
				} else if (htTreeView.ContainsKey(TrNodes.Substring(0, TrNodes.Length - 2))) {
					TreeNode tmp = (TreeNode)(htTreeView[TrNodes.Substring(0, TrNodes.Length - 2)]);
					tmp.Nodes.Add(TN);
				}
				// Hashtable.Add throws on a duplicate code, so codes in the data must be unique.
				htTreeView.Add(TrNodes, TN);
			}

			if (ExpandType){
				tmpTreeView.Nodes[0].ExpandAll();
			} else {
				tmpTreeView.Nodes[0].Expand();
			}

		}
		/// <summary>
		/// 主窗体控件回车键或上下键控制
		/// </summary>
		/// <param name="Objects">当前Objects对象</param>
		/// <param name="FObjects">Up Objects对象</param>
		/// <param name="NObjects">Enter Objects对象</param>
		/// <returns></returns>
		public void EnterKey(Object Objects, Object FObjects, Object NObjects, Keys sKeyCode)
		{
			bool bSelectAll = true;
			bool bKeySend = false;
			short iSendKName = 1;

			// Only Enter moves to the next field and only Up moves to the previous one. Other keys
			// are ignored.
			if (sKeyCode != Keys.Return & sKeyCode != Keys.Up)return;
			// A disabled next field stops both moves, which includes the Up key.
			if (!((Control)NObjects).Enabled)return;		
			// Enter focuses the next control and, when that control is a plain TextBox, selects
			// its text so typing replaces it.
			if (sKeyCode == Keys.Return) {
				((Control)NObjects).Focus();
				if (bSelectAll) {
					// The type name must equal TextBox's exactly, so a subclass of TextBox gets
					// focus but its text is not selected.
					if ((NObjects.GetType().FullName == "System.Windows.Forms.TextBox")) {
						((TextBox)NObjects).SelectAll();
					}
				}
			} else if (sKeyCode == Keys.Up) {
				// Up is left to a ComboBox so it can change its own item.
				if ((Objects.GetType().FullName == "System.Windows.Forms.ComboBox"))return;
				((Control)FObjects).Focus();
				if (bSelectAll) {
                    if ((FObjects.GetType().FullName == "System.Windows.Forms.TextBox")) {
                        ((TextBox)FObjects).SelectAll();
                    }
				}
			}
			if (bKeySend) {
				short i = 0;
				for (i = 1; i <= iSendKName; i++) {
					SendKeys.Send("{RIGHT}");
				}
			}
		}

		/// <summary>
		/// 查找指定Tag的节点并弹出
		/// </summary>
		/// <param name="TreeView">当前TreeView对象</param>
		/// <param name="FindNodeTag">指定Tag</param>
		/// <returns></returns>
		public bool FindTreeView(TreeView TreeView, string FindNodeTag)
		{
			bool FindTree = false;
			// A placeholder with a null Tag, which FindTreeNode replaces only on a match.
			TreeNode NTreeView = new TreeNode();
			bool FindTreeNodes = false;
			FindTree = false;
			FindTreeNode(TreeView, FindNodeTag, ref NTreeView, out FindTreeNodes);
			if (FindTreeNodes) {
				FindTree = true;
				// Setting SelectedNode fires AfterSelect, which refills the grid for the found
				// code.
				TreeView.SelectedNode = NTreeView;
				// Focus moves to the tree, so keyboard input after a save or a grid click goes to
				// it.
				TreeView.Focus();
			}
			// On false, the current selection and the grid stay as they were.
			return FindTree;
	    }

		private void FindTreeNode(TreeView aTreeView, string NodeTag,ref TreeNode ValNode, out bool FindTreeNodes)
		{
			FindTreeNodes = false;
			FindTreeNodes = false;
			// The search starts at each top-level node. In this tree that is only the root, whose
			// own Tag is never compared.
			foreach (TreeNode tn in aTreeView.Nodes)
			{
				FindNodeRecursive(tn,  NodeTag , ref ValNode);
				// ValNode starts as an empty node with a null Tag, so the flag is set only once
				// the search has replaced it.
				if (ValNode.Tag != null && ValNode.Tag.ToString() == NodeTag.ToString())
					FindTreeNodes = true;
			}
		}
		#endregion
		
		
		/// <summary>
		/// 现实DataView数据到Grid控件
		/// </summary>
		/// <param name="dv">数据</param>
		/// <returns></returns>
		public bool FillGrid(DataView dv)
		{
			// Stored before the rows are built, so GridRowUP and Save read the same view the grid
			// shows.
			data = dv;
			short i1 = 0;
			//清除所有行
			if(grid.Rows.Count>1) grid.Rows.RemoveRange(1, grid.Rows.Count-1);
			
			// One view object of each kind is shared by all cells in its column style.
			SourceGrid.Cells.Views.Cell viewNumber = new SourceGrid.Cells.Views.Cell();
			viewNumber.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			
			SourceGrid.Cells.Views.Cell viewText = new SourceGrid.Cells.Views.Cell();
			viewText.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
			int i;
			// Rows come from the view's underlying table in table order, so a sort or filter set
			// on the view does not change what the grid lists.
			for (i1 = 0; i1 <= dv.Table.Rows.Count-1; i1++)
			{
				DataRow DataRows = dv.Table.Rows[i1];
				// The current row count is the next free index, so each record is appended; with
				// only the header present, the first record lands at row 1.
				i = grid.Rows.Count;
				grid.Rows.Insert(i);
				grid.Rows[i].Height = 40;
				// Values are shown as text from columns 0, 1 and 2, and any further columns of the
				// table are not shown.
				grid[i,0] = new Cell(DataRows[0].ToString());
						grid[i,0].View = viewNumber;
						grid[i,1] = new Cell(DataRows[1].ToString());
						grid[i,1].View = viewText;
						grid[i,2] = new Cell(DataRows[2].ToString());
						grid[i,2].View = viewNumber;
				
			}
			
			return true;
		}

		/// <summary>
		/// Depth-first search below n. It stops at the first match in a branch but does not compare
		/// n itself, so the root is never a match.
		/// </summary>
		private void FindNodeRecursive(TreeNode n, string NodeTag, ref TreeNode ValNode)
		{
			if (n.Nodes.Count > 0)
			{
				foreach (TreeNode tn in n.Nodes)
				{
					// FillTreeView gives every non-root node a Tag, so ToString is called only on
					// tagged nodes.
					if (tn.Tag.ToString() == NodeTag)
					{
						ValNode = tn;
						return;
					}
					else
						FindNodeRecursive(tn, NodeTag, ref ValNode);
				}
			}
		}

		/// <summary>
		/// 现实DataGrid数据字段具体ID号内容到Grid
		/// </summary>
		/// <param name="Grid">当前Grid对象</param>
		/// <param name="Cols">ID列</param>
		/// <param name="StartRow">开始行</param>
		/// <param name="EndRow">结束数</param>
		/// <returns></returns>
		
		public void FillGridToID(ref System.Windows.Forms.DataGrid Grid, short Cols, short StartRow, short EndRow)
		{

		}

		/// <summary>
		/// 输入文本控制
		/// </summary>
		/// <param name="Objects">当前Objects对象</param>
		/// <param name="sStrVal"></param>
		/// <returns></returns>
		public void TextDataTypeAsDouble(object sender, string sStrVal)
		{
			double AFieldValue = 0;
			if (!double.TryParse(sStrVal, out AFieldValue) & !((sStrVal.ToString() == ".")) & !(Encoding.ASCII.GetBytes(sStrVal)[0] == 8)) {
				return;
			}

			if (!double.TryParse(((Control)sender).Text + sStrVal, out AFieldValue) & ((Control)sender).Text != "") {
				return;
			}
			((Control)sender).Focus();
			SendKeys.SendWait(sStrVal.ToString());
		}

		//主DataGrid点击
		void grid_Click(object sender, System.EventArgs e)
		{
			Cursor.Current = Cursors.WaitCursor;
			int[] sRows = grid.Selection.GetSelectionRegion().GetRowsIndex();
			if (sRows.Length == 0 || sRows[0] <=0)return;
			// data is null until the first FillGrid, so a click before any fill does nothing.
			if ((data != null)) {
				NoSelect = true;
				// Selecting the matching tree node fires AfterSelect, which refills the grid with
				// that code's records and selects the first row.
				FindTreeView(TV1, grid[sRows[0], 0].ToString());
			} else {
				return;
			}
		}
		#region 自动生成代码

		protected override void Dispose(bool disposing)
		{
			// components is created in InitializeComponent, so it is null only if that method did
			// not run.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Builds the controls and wires the click, select and load handlers. The three fields
		/// start read-only and grey, matching TextRefresh(true).
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuTaste));
			this.L_Count = new System.Windows.Forms.Label();
			this.ImageList1 = new System.Windows.Forms.ImageList(this.components);
			this.TV1 = new System.Windows.Forms.TreeView();
			this.Panel2 = new System.Windows.Forms.Panel();
			this.grid = new SourceGrid.Grid();
			this.pEdit = new RibbonStyle.RibbonPanel();
			this.T_Bh = new System.Windows.Forms.TextBox();
			this.Label1 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.T_Name = new System.Windows.Forms.TextBox();
			this.T_XH = new System.Windows.Forms.TextBox();
			this.Label4 = new System.Windows.Forms.Label();
			this.pButton = new RibbonStyle.RibbonPanel();
			this.Button_Clear = new RibbonStyle.RibbonButton();
			this.Button_Cancel = new RibbonStyle.RibbonButton();
			this.Button_Del = new RibbonStyle.RibbonButton();
			this.Button_Save = new RibbonStyle.RibbonButton();
			this.Button_Update = new RibbonStyle.RibbonButton();
			this.Button_New = new RibbonStyle.RibbonButton();
			this.Panel2.SuspendLayout();
			this.pEdit.SuspendLayout();
			this.pButton.SuspendLayout();
			this.SuspendLayout();
			// 
			// L_Count
			// 
			this.L_Count.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.L_Count.AutoSize = true;
			this.L_Count.BackColor = System.Drawing.Color.Transparent;
			this.L_Count.Location = new System.Drawing.Point(3, 4);
			this.L_Count.Name = "L_Count";
			this.L_Count.Size = new System.Drawing.Size(65, 12);
			this.L_Count.TabIndex = 19;
			this.L_Count.Text = ResourceService.GetString("Z.ElbeVio.Window.Record")+": 0 " + ResourceService.GetString("Z.ElbeVio.Window.RecordNumber");
			// 
			// ImageList1
			// 
			this.ImageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImageList1.ImageStream")));
			this.ImageList1.TransparentColor = System.Drawing.Color.Transparent;
			this.ImageList1.Images.SetKeyName(0, "Blank.ico");
			this.ImageList1.Images.SetKeyName(1, "Blue Blank.ico");
			this.ImageList1.Images.SetKeyName(2, "");
			// 
			// TV1
			// 
			this.TV1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.TV1.ImageIndex = 0;
			this.TV1.ImageList = this.ImageList1;
			this.TV1.Location = new System.Drawing.Point(3, 53);
			this.TV1.Name = "TV1";
			this.TV1.SelectedImageIndex = 1;
			this.TV1.Size = new System.Drawing.Size(216, 484);
			this.TV1.TabIndex = 21;
			this.TV1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.TV1_AfterSelect);
			// 
			// Panel2
			// 
			this.Panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.Panel2.Controls.Add(this.L_Count);
			this.Panel2.Location = new System.Drawing.Point(225, 513);
			this.Panel2.Name = "Panel2";
			this.Panel2.Size = new System.Drawing.Size(274, 22);
			this.Panel2.TabIndex = 25;
			// 
			// grid
			// 
			this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grid.EnableSort = true;
			this.grid.Location = new System.Drawing.Point(225, 102);
			this.grid.Name = "grid";
			this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.grid.Size = new System.Drawing.Size(640, 405);
			this.grid.TabIndex = 38;
			this.grid.TabStop = true;
			this.grid.ToolTipText = "";
			this.grid.Click += new System.EventHandler(this.grid_Click);
			// 
			// pEdit
			// 
			this.pEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
			this.pEdit.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
			this.pEdit.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
			this.pEdit.Caption = "";
			this.pEdit.Controls.Add(this.T_Bh);
			this.pEdit.Controls.Add(this.Label1);
			this.pEdit.Controls.Add(this.Label2);
			this.pEdit.Controls.Add(this.T_Name);
			this.pEdit.Controls.Add(this.T_XH);
			this.pEdit.Controls.Add(this.Label4);
			this.pEdit.Location = new System.Drawing.Point(225, 57);
			this.pEdit.Name = "pEdit";
			this.pEdit.Opacity = 255;
			this.pEdit.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.pEdit.Size = new System.Drawing.Size(640, 39);
			this.pEdit.Speed = 8;
			this.pEdit.TabIndex = 39;
			// 
			// T_Bh
			// 
			this.T_Bh.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.T_Bh.Location = new System.Drawing.Point(45, 9);
			this.T_Bh.MaxLength = 6;
			this.T_Bh.Name = "T_Bh";
			this.T_Bh.ReadOnly = true;
			this.T_Bh.Size = new System.Drawing.Size(60, 21);
			this.T_Bh.TabIndex = 46;
			// 
			// Label1
			// 
			this.Label1.AutoSize = true;
			this.Label1.BackColor = System.Drawing.Color.Transparent;
			this.Label1.Location = new System.Drawing.Point(9, 14);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(29, 12);
			this.Label1.TabIndex = 44;
			this.Label1.Text = ResourceService.GetString("Z.ElbeVio.Window.Identity");
			// 
			// Label2
			// 
			this.Label2.AutoSize = true;
			this.Label2.BackColor = System.Drawing.Color.Transparent;
			this.Label2.Location = new System.Drawing.Point(106, 14);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(29, 12);
			this.Label2.TabIndex = 45;
			this.Label2.Text = ResourceService.GetString("Z.ElbeVio.Window.Name2");
			// 
			// T_Name
			// 
			this.T_Name.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.T_Name.Location = new System.Drawing.Point(142, 9);
			this.T_Name.MaxLength = 50;
			this.T_Name.Name = "T_Name";
			this.T_Name.ReadOnly = true;
			this.T_Name.Size = new System.Drawing.Size(197, 21);
			this.T_Name.TabIndex = 47;
			// 
			// T_XH
			// 
			this.T_XH.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.T_XH.Location = new System.Drawing.Point(406, 9);
			this.T_XH.MaxLength = 4;
			this.T_XH.Name = "T_XH";
			this.T_XH.ReadOnly = true;
			this.T_XH.Size = new System.Drawing.Size(60, 21);
			this.T_XH.TabIndex = 48;
			// 
			// Label4
			// 
			this.Label4.AutoSize = true;
			this.Label4.BackColor = System.Drawing.Color.Transparent;
			this.Label4.Location = new System.Drawing.Point(362, 14);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(41, 12);
			this.Label4.TabIndex = 43;
			this.Label4.Text = ResourceService.GetString("Z.ElbeVio.Window.SortNumber");
			// 
			// pButton
			// 
			this.pButton.BaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
			this.pButton.BaseColorOn = System.Drawing.Color.FromArgb(((int)(((byte)(215)))), ((int)(((byte)(227)))), ((int)(((byte)(242)))));
			this.pButton.Caption = "";
			this.pButton.Controls.Add(this.Button_Clear);
			this.pButton.Controls.Add(this.Button_Cancel);
			this.pButton.Controls.Add(this.Button_Del);
			this.pButton.Controls.Add(this.Button_Save);
			this.pButton.Controls.Add(this.Button_Update);
			this.pButton.Controls.Add(this.Button_New);
			this.pButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.pButton.Location = new System.Drawing.Point(0, 0);
			this.pButton.Name = "pButton";
			this.pButton.Opacity = 255;
			this.pButton.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.pButton.Size = new System.Drawing.Size(868, 55);
			this.pButton.Speed = 8;
			this.pButton.TabIndex = 27;
			// 
			// Button_Clear
			// 
			this.Button_Clear.BackColor = System.Drawing.Color.Transparent;
			this.Button_Clear.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_Clear.filename = null;
			this.Button_Clear.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Clear.FlatAppearance.BorderSize = 0;
			this.Button_Clear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Clear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Clear.folder = null;
			this.Button_Clear.Image = ((System.Drawing.Image)(resources.GetObject("Button_Clear.Image")));
			this.Button_Clear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Button_Clear.img = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img")));
			this.Button_Clear.img_back = null;
			this.Button_Clear.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img_click")));
			this.Button_Clear.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img_on")));
			this.Button_Clear.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.Button_Clear.InfoComment = "";
			this.Button_Clear.InfoImage = "";
			this.Button_Clear.InfoTitle = "";
			this.Button_Clear.Location = new System.Drawing.Point(198, -1);
			this.Button_Clear.Name = "Button_Clear";
			this.Button_Clear.Size = new System.Drawing.Size(36, 52);
			this.Button_Clear.TabIndex = 13;
			this.Button_Clear.Text = ResourceService.GetString("Z.ElbeVio.Window.Clear");
			this.Button_Clear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.Button_Clear.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Button_Clear.UseVisualStyleBackColor = true;
			this.Button_Clear.Click += new System.EventHandler(this.But_Clear_Click);
			// 
			// Button_Cancel
			// 
			this.Button_Cancel.BackColor = System.Drawing.Color.Transparent;
			this.Button_Cancel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_Cancel.filename = null;
			this.Button_Cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Cancel.FlatAppearance.BorderSize = 0;
			this.Button_Cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Cancel.folder = null;
			this.Button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.Image")));
			this.Button_Cancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Cancel.img = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img")));
			this.Button_Cancel.img_back = null;
			this.Button_Cancel.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img_click")));
			this.Button_Cancel.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img_on")));
			this.Button_Cancel.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.Button_Cancel.InfoComment = "";
			this.Button_Cancel.InfoImage = "";
			this.Button_Cancel.InfoTitle = "";
			this.Button_Cancel.Location = new System.Drawing.Point(159, -1);
			this.Button_Cancel.Name = "Button_Cancel";
			this.Button_Cancel.Size = new System.Drawing.Size(36, 52);
			this.Button_Cancel.TabIndex = 12;
			this.Button_Cancel.Text = ResourceService.GetString("Z.ElbeVio.Window.Cancel");
			this.Button_Cancel.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Button_Cancel.UseVisualStyleBackColor = true;
			this.Button_Cancel.Click += new System.EventHandler(this.But_Cancel_Click);
			// 
			// Button_Del
			// 
			this.Button_Del.BackColor = System.Drawing.Color.Transparent;
			this.Button_Del.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_Del.filename = null;
			this.Button_Del.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Del.FlatAppearance.BorderSize = 0;
			this.Button_Del.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Del.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Del.folder = null;
			this.Button_Del.Image = ((System.Drawing.Image)(resources.GetObject("Button_Del.Image")));
			this.Button_Del.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Del.img = ((System.Drawing.Image)(resources.GetObject("Button_Del.img")));
			this.Button_Del.img_back = null;
			this.Button_Del.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Del.img_click")));
			this.Button_Del.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Del.img_on")));
			this.Button_Del.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.Button_Del.InfoComment = "";
			this.Button_Del.InfoImage = "";
			this.Button_Del.InfoTitle = "";
			this.Button_Del.Location = new System.Drawing.Point(120, -1);
			this.Button_Del.Name = "Button_Del";
			this.Button_Del.Size = new System.Drawing.Size(36, 52);
			this.Button_Del.TabIndex = 11;
			this.Button_Del.Text = ResourceService.GetString("Z.ElbeVio.Window.Delete");
			this.Button_Del.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Button_Del.UseVisualStyleBackColor = true;
			this.Button_Del.Click += new System.EventHandler(this.But_Del_Click);
			// 
			// Button_Save
			// 
			this.Button_Save.BackColor = System.Drawing.Color.Transparent;
			this.Button_Save.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_Save.filename = null;
			this.Button_Save.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Save.FlatAppearance.BorderSize = 0;
			this.Button_Save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Save.folder = null;
			this.Button_Save.Image = ((System.Drawing.Image)(resources.GetObject("Button_Save.Image")));
			this.Button_Save.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Save.img = ((System.Drawing.Image)(resources.GetObject("Button_Save.img")));
			this.Button_Save.img_back = null;
			this.Button_Save.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Save.img_click")));
			this.Button_Save.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Save.img_on")));
			this.Button_Save.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.Button_Save.InfoComment = "";
			this.Button_Save.InfoImage = "";
			this.Button_Save.InfoTitle = "";
			this.Button_Save.Location = new System.Drawing.Point(81, -1);
			this.Button_Save.Name = "Button_Save";
			this.Button_Save.Size = new System.Drawing.Size(36, 52);
			this.Button_Save.TabIndex = 10;
			this.Button_Save.Text = ResourceService.GetString("Z.ElbeVio.Window.Save");
			this.Button_Save.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Button_Save.UseVisualStyleBackColor = true;
			this.Button_Save.Click += new System.EventHandler(this.But_Save_Click);
			// 
			// Button_Update
			// 
			this.Button_Update.BackColor = System.Drawing.Color.Transparent;
			this.Button_Update.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_Update.filename = null;
			this.Button_Update.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Update.FlatAppearance.BorderSize = 0;
			this.Button_Update.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Update.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_Update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Update.folder = null;
			this.Button_Update.Image = ((System.Drawing.Image)(resources.GetObject("Button_Update.Image")));
			this.Button_Update.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Update.img = ((System.Drawing.Image)(resources.GetObject("Button_Update.img")));
			this.Button_Update.img_back = null;
			this.Button_Update.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Update.img_click")));
			this.Button_Update.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Update.img_on")));
			this.Button_Update.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.Button_Update.InfoComment = "";
			this.Button_Update.InfoImage = "";
			this.Button_Update.InfoTitle = "";
			this.Button_Update.Location = new System.Drawing.Point(42, -1);
			this.Button_Update.Name = "Button_Update";
			this.Button_Update.Size = new System.Drawing.Size(36, 52);
			this.Button_Update.TabIndex = 9;
			this.Button_Update.Text = ResourceService.GetString("Z.ElbeVio.Window.Modify");
			this.Button_Update.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Button_Update.UseVisualStyleBackColor = true;
			this.Button_Update.Click += new System.EventHandler(this.But_Update_Click);
			// 
			// Button_New
			// 
			this.Button_New.BackColor = System.Drawing.Color.Transparent;
			this.Button_New.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_New.filename = null;
			this.Button_New.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_New.FlatAppearance.BorderSize = 0;
			this.Button_New.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_New.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(100)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
			this.Button_New.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_New.folder = null;
			this.Button_New.Image = ((System.Drawing.Image)(resources.GetObject("Button_New.Image")));
			this.Button_New.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_New.img = ((System.Drawing.Image)(resources.GetObject("Button_New.img")));
			this.Button_New.img_back = null;
			this.Button_New.img_click = ((System.Drawing.Image)(resources.GetObject("Button_New.img_click")));
			this.Button_New.img_on = ((System.Drawing.Image)(resources.GetObject("Button_New.img_on")));
			this.Button_New.InfoColor = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
			this.Button_New.InfoComment = "";
			this.Button_New.InfoImage = "";
			this.Button_New.InfoTitle = "";
			this.Button_New.Location = new System.Drawing.Point(3, -1);
			this.Button_New.Name = "Button_New";
			this.Button_New.Size = new System.Drawing.Size(36, 52);
			this.Button_New.TabIndex = 8;
			this.Button_New.Text = ResourceService.GetString("Z.ElbeVio.Window.Add");
			this.Button_New.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Button_New.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Button_New.UseVisualStyleBackColor = true;
			this.Button_New.Click += new System.EventHandler(this.But_New_Click);
			// 
			// MenuTaste
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.pEdit);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.pButton);
			this.Controls.Add(this.TV1);
			this.Controls.Add(this.Panel2);
			this.Name = "MenuTaste";
			this.Size = new System.Drawing.Size(868, 558);
			this.Load += new System.EventHandler(this.MenuTaste_Load);
			this.Panel2.ResumeLayout(false);
			this.Panel2.PerformLayout();
			this.pEdit.ResumeLayout(false);
			this.pEdit.PerformLayout();
			this.pButton.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
