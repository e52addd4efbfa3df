/*
 * Maintains menu option records, each a code, a name and a sort number, through the LibDal.Menu
 * data calls. A tree on the left is built from the codes at two digits per level, and selecting a
 * coded node fills the grid with the options LibDal.Menu.GetOptionByIdLike returns for that code.
 * Clicking a grid row selects the node with the same code, which refills the grid in turn. The
 * text boxes mirror the selected grid row through GridRowUP and can be edited only between New or
 * Modify and Save or Cancel, with Button_Save.Tag recording which of the two is pending. The data
 * field, set by FillGrid, is the cache that GridRowUP and the modify branch of Save read, so a
 * fill must come before either acts.
 */
#region  系统引用

using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;

using SourceGrid.Cells;
using SourceGrid.Cells.Controllers;
using SourceGrid.Cells.Editors;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Virtual;
using SourceGrid.Selection;
using ICSharpCode.SharpDevelop.Gui.Ralvedex.GridSort;

using ICSharpCode.Core;

using LibDal;

#endregion

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	/// <summary>
	/// In browse mode New, Modify and Delete are enabled and the fields are read-only. In edit mode
	/// only Save and Cancel are enabled, and the tree and grid are disabled. The Cancel handler is
	/// the only place that returns to browse mode, and a successful save reaches it through
	/// PerformClick.
	/// </summary>
	public class MenuOption : UserControl
	{
		private Boolean NoSelect;
		/// <summary>
		/// Holds the view last passed to FillGrid. It stays null until the first fill, and
		/// grid_Click checks for that before using it.
		/// </summary>
		private DataView data;
		
		public MenuOption()
		{
			//此调用是设计器所必需的。
			InitializeComponent();
		}
		
		/// <summary>
		/// Enters add mode without clearing the fields, so the selected row's values remain as the
		/// starting text. T_Bh is left enabled here, unlike in Modify, because a new code has to be
		/// typed.
		/// </summary>
		private void But_New_Click(object sender, EventArgs e)
		{
			
			Button_New.Enabled = false;
			Button_Update.Enabled = false;
			Button_Save.Enabled = true;
			// Save compares this localized string to choose between AddOption and UpdateOption, so
			// both sides must use the same resource key.
			Button_Save.Tag = ResourceService.GetString("Z.ElbeVio.Window.SaveAdd");
			Button_Del.Enabled = false;
			Button_Cancel.Enabled = true;
			// The grid and tree are disabled until Save or Cancel, so the selected row cannot
			// change under the fields being edited.
			grid.Enabled = false;
			TV1.Enabled = false;

			T_Bh.Focus();
			T_Bh.SelectAll();
			TextRefresh(false);
			
		}
		
		/// <summary>
		/// Enters modify mode for the row selected in the grid. The tree selection is not
		/// consulted.
		/// </summary>
		private void But_Update_Click(object sender, EventArgs e)
		{
			
			Clear();
			// Clear runs first. If no grid row is selected, the code stays empty and the method
			// returns without entering edit mode.
			GridRowUP();
			if ( string.IsNullOrEmpty(T_Bh.Text.Trim()) )
				return;
			
			Button_New.Enabled = false;
			Button_Update.Enabled = false;
			Button_Save.Enabled = true;
			Button_Save.Tag = ResourceService.GetString("Z.ElbeVio.Window.SaveModify");
			Button_Del.Enabled = false;
			Button_Cancel.Enabled = true;
			grid.Enabled = false;
			TV1.Enabled = false;
			
			T_Bh.Enabled = false;
			
			T_Name.Focus();
			T_Name.SelectAll();
			TextRefresh(false);
			
			// The code is the key passed to UpdateOption, so it stays locked while modifying.
			T_Bh.ReadOnly = true;
			T_Bh.BackColor = Color.FromArgb(240, 240, 240);
			
		}
		
		/// <summary>
		/// Validation runs in a fixed order and stops at the first failure, focusing the field at
		/// fault. The checks are: code not blank, code of even length, name not blank, sort number
		/// an integer. For example, "010" has length 3 and 3 % 2 = 1, so it is rejected, while
		/// "0102" passes. The even-length test uses the untrimmed text, so a trailing space counts
		/// toward the length.
		/// </summary>
		private void But_Save_Click(object sender, EventArgs e)
		{
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			//数据检查
			Int32 sCheck;
			if ( string.IsNullOrEmpty(T_Bh.Text.Trim()) )
			{
				System.Windows.Forms.MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip9"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				T_Bh.Focus();
				T_Bh.SelectAll();
				return;
			}
			else if ( T_Bh.Text.Length % 2 > 0 )
			{
				System.Windows.Forms.MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip9"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				T_Bh.Focus();
				T_Bh.SelectAll();
				return;
			}
			else if ( string.IsNullOrEmpty(T_Name.Text.Trim()) )
			{
				System.Windows.Forms.MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip1"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				T_Name.Focus();
				T_Name.SelectAll();
				return;
			}
			else if ( !int.TryParse(T_XH.Text, out sCheck) )
			{
				System.Windows.Forms.MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip10"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			
			Boolean bBack = false;
			string sMsg = "";
			// Button_Save.Tag holds the mode set by New or Modify; Save is disabled in any other.
			if ( Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveAdd") ) //"保存(添加)"
			{
				//检查是否存在相同的ID
				DataSet dsCheck = LibDal.Menu.GetOptionById(T_Bh.Text);
				// A new code must not already exist. An existing row stops the save and leaves the
				// form in add mode.
				if ( dsCheck != null && dsCheck.Tables[0].Rows.Count > 0 )
				{
					System.Windows.Forms.MessageBox.Show( ResourceService.GetString("Z.ElbeVio.Window.Tooltip4") + "'" + T_Bh.Text + "' " + ResourceService.GetString("Z.ElbeVio.Window.Tooltip11"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
					T_Bh.Focus();
					T_Bh.SelectAll();
					return;
				}
				// AddOption may fill sMsg. When it is not empty, it replaces the generic failure
				// text shown below.
				bBack = LibDal.Menu.AddOption(T_Bh.Text, T_Name.Text, int.Parse(T_XH.Text), ref sMsg);
			}
			else if ( Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveModify") ) //"保存(修改)"
			{
				// UpdateOption returns no message, so a failed modify always shows the generic
				// text.
				bBack = LibDal.Menu.UpdateOption(T_Bh.Text, T_Name.Text, int.Parse(T_XH.Text));
			}
			
			if ( bBack )
			{
				Int32 j = 0, irow = 0;
				DataSet NewTemp = new DataSet();
				string sWhere = T_Bh.Text.Trim();
				
				if ( Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveAdd") )
				{
					// 刷新TreeView 并选中该节点
					TreeRefresh();
					// Reselects the added code in the rebuilt tree so the grid moves to it.
					FindTreeView(TV1, sWhere);
				}
				else if ( Button_Save.Tag.ToString() == ResourceService.GetString("Z.ElbeVio.Window.SaveModify") )
				{
					// The row is read back from the store, so the grid shows what was saved rather
					// than what was typed.
					DataSet dsMod = LibDal.Menu.GetOptionById(T_Bh.Text);
					if ( dsMod != null && dsMod.Tables[0].Rows.Count > 0 )
					{
						
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
						// The first selected grid row is used. Row 0 is the header, so grid row 3
						// maps to data row 2 in the copy below.
						Int32[] iSlR = grid.Selection.GetSelectionRegion().GetRowsIndex(); //行起止
						if ( iSlR.Length == 0 || iSlR[0] <= 0 )
							return;
						// 修改后的值代入DG
						irow = iSlR[0] - 1;
						// This copies the reread row over the cached row column by column. It
						// relies on GetOptionById returning the same column order as the grid's
						// source table.
						for ( j = 0; j <= data.Table.Columns.Count - 1; j++ )
						{
							data.Table.Rows[irow][j] = dsMod.Tables[0].Rows[0][j];
						}
						DataTable Temp = data.Table;
						
						// Column 1 is the name. The tree is rebuilt and reselected only when the
						// saved name differs from the node's text.
						if ( Temp.Rows[irow][1].ToString() != TV1.SelectedNode.Text )
						{
							NoSelect = true;
							TreeRefresh();
							NoSelect = true;
							FindTreeView(TV1, sWhere);
						}
						else
							Selects(sWhere);
					}
				}
				
			}
			else
			{
				// A failed add or modify says so and stays in its mode, keeping the fields.
				System.Windows.Forms.MessageBox.Show(sMsg != "" ? sMsg : ResourceService.GetString("Z.ElbeVio.Window.Tooltip8"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			// Every path that reaches this point returns to browse mode. The validation and
			// failure returns above skip it so the user can correct the fields.
			Button_Cancel.PerformClick();
			
		}

		/// <summary>
		/// Delete needs a coded tree node selected and a Yes on the confirmation, which shows the
		/// code and name taken from the grid row.
		/// </summary>
		private void But_Del_Click(object sender, EventArgs e)
		{
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			// The root node has no Tag, so nothing can be deleted while it is selected.
			if ( TV1.SelectedNode.Tag == null || string.IsNullOrEmpty(TV1.SelectedNode.Tag.ToString()) )
				return;
			
			GridRowUP();
			if ( MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip6") + "'" + T_Bh.Text.Trim() + " " + T_Name.Text.Trim() + "'。", ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No )
				return;
			
			// The code deleted is the one GridRowUP loaded from the selected grid row, not the
			// selected tree node's Tag.
			if ( LibDal.Menu.DeleteOption(T_Bh.Text.Trim()) )
			{
				MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip7"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
				TreeRefresh();
				// T_Bh still holds the deleted code here, because selecting the root inside
				// TreeRefresh leaves the text boxes untouched. Selects then refills the grid for
				// that code.
				Selects(T_Bh.Text.Trim());
			}
			else
				MessageBox.Show(ResourceService.GetString("Z.ElbeVio.Window.Tooltip8"), ResourceService.GetString("Z.ElbeVio.Window.Tooltip"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			
		}

		/// <summary>
		/// Returns to browse mode and puts the plain Save caption resource in the Tag. Neither the
		/// add nor the modify comparison in Save matches it until New or Modify sets the Tag again.
		/// </summary>
		private void But_Cancel_Click(object sender, EventArgs e)
		{
			
			Button_New.Enabled = true;
			Button_Update.Enabled = true;
			Button_Save.Enabled = false;
			Button_Save.Tag = ResourceService.GetString("Z.ElbeVio.Window.Save");
			Button_Del.Enabled = true;
			Button_Cancel.Enabled = false;
			// Re-enables T_Bh after Modify disabled it. The grey read-only look Modify gave it is
			// reapplied by TextRefresh(true) below.
			T_Bh.Enabled = true;
			grid.Enabled = true;
			TV1.Enabled = true;

			// The text boxes are reloaded from the selected grid row, which discards any unsaved
			// edits.
			GridRowUP();

			TextRefresh(true);
			
		}

		private void But_Clear_Click(object sender, EventArgs e)
		{
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			Clear();
			
		}
		
		private void But_Select_Click(object sender, EventArgs e)
		{
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			if ( !string.IsNullOrEmpty(T_Bh.Text.Trim()) )
			{
				string.Concat(" and sBh like '", T_Bh.Text.Trim(), "%'");
			}
			if ( !string.IsNullOrEmpty(T_Name.Text.Trim()) )
			{
				string.Concat(" and sname like '", T_Name.Text.Trim(), "%'");
			}
			if ( !string.IsNullOrEmpty(T_XH.Text.Trim()) )
			{
				string.Concat(" and nxh = ", double.Parse(T_XH.Text.Trim()).ToString());
			}

			MessageBox.Show("But_Select_Click");
			// Sends the raw text of all three boxes to GetOptionMultipe and shows the first table
			// it returns. The tree selection does not change.
			DataView NewData = LibDal.Menu.GetOptionMultipe(T_Bh.Text, T_Name.Text, T_XH.Text).Tables[0].DefaultView;
			FillGrid(NewData);
		}
		
		private void But_Close_Click(object sender, EventArgs e)
		{
			// Closing disposes the control itself.
			Dispose(true);
		}

		/// <summary>
		/// Empties the three text boxes without touching read-only state, buttons or selection.
		/// Modify relies on this, so that with no grid selection the code stays blank.
		/// </summary>
		public void Clear()
		{
			T_Bh.Text = "";
			T_Name.Text = "";
			T_XH.Text = "";
		}
		
		/// <summary>
		/// Each case passes its text box's neighbours so that Return moves T_Bh to T_Name, T_Name
		/// to T_XH and T_XH back to T_Bh, while Up runs the same cycle backwards.
		/// </summary>
		private void TextBox_KeyDown(object sender, KeyEventArgs e)
		{
			switch ( sender.ToString() )
			{
				case  "T_Bh":
					EnterKey(sender, T_XH, T_Name, e.KeyCode);
					break;
				case  "T_Name":
					EnterKey(sender, T_Bh, T_XH, e.KeyCode);
					break;
				case  "T_XH":
					EnterKey(sender, T_Name, T_Bh, e.KeyCode);
					break;
			}
		}
		//----------------------------------TreeView----------------------------------
		private void TV1_AfterSelect(object sender, TreeViewEventArgs e)
		{
			if ( TV1.SelectedNode.Tag == null )
				return;

			Selects(TV1.SelectedNode.Tag.ToString());
			
		}
		
		/// <summary>
		/// Fills the grid for the given code and updates the record count. Save and Delete also
		/// call it directly when the tree is not reselected.
		/// </summary>
		public void Selects(string id)
		{
			// This local shadows the data field. FillGrid stores the same view into the field.
			DataView data = LibDal.Menu.GetOptionByIdLike(id).Tables[0].DefaultView;
			FillGrid(data);
			// The node's own code is the first row: select it, so modify and delete act on it.
			if ( grid.Rows.Count > 1 )
				grid.Selection.SelectRow(1, true);
			// One is subtracted for the header row: 5 options give 6 grid rows and show 5.
			L_Count.Text = ResourceService.GetString("Z.ElbeVio.Window.Record") //"记录数"
			               + ": " + Convert.ToString(grid.Rows.Count - 1) + " "
			               + ResourceService.GetString("Z.ElbeVio.Window.RecordNumber"); //个;
		}

		//将Grid选中行的值填入文本框
		public void GridRowUP()
		{

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			Int32[] iSlR = grid.Selection.GetSelectionRegion().GetRowsIndex(); //行起止
			// A first index of 0 or below means no row or only the header is selected, so the text
			// boxes keep their contents.
			if ( iSlR.Length == 0 || iSlR[0] <= 0 )
				return;
			
			// An empty cached table means the grid holds only its header, so nothing is copied.
			if ( data.Table.Rows.Count == 0 )
				return;
			
			// The selected grid row's own cells: a sort by a column header reorders the grid rows
			// but not the data rows.
			T_Bh.Text = grid[iSlR[0], 0].ToString();
			T_Name.Text = grid[iSlR[0], 1].ToString();
			T_XH.Text = grid[iSlR[0], 2].ToString();
			
		}

		//控制文本框的是否允许编辑
		public void TextRefresh(Boolean Bf)
		{
			// True gives the grey read-only look of browse mode and false the white editable look
			// of edit mode. Modify sets T_Bh back to read-only after calling this.
			if ( Bf )
			{
				T_Bh.ReadOnly = true;
				T_Name.ReadOnly = true;
				T_XH.ReadOnly = true;
				T_Bh.BackColor = Color.FromArgb(240, 240, 240);
				T_Name.BackColor = Color.FromArgb(240, 240, 240);
				T_XH.BackColor = Color.FromArgb(240, 240, 240);
			}
			else
			{
				T_Bh.ReadOnly = false;
				T_Name.ReadOnly = false;
				T_XH.ReadOnly = false;
				T_Bh.BackColor = Color.White;
				T_Name.BackColor = Color.White;
				T_XH.BackColor = Color.White;
			}
		}
		
		void DG1_MouseDown(object sender, MouseEventArgs e)
		{
		}
		
		/// <summary>
		/// 刷新TreeView
		/// </summary>
		public void TreeRefresh()
		{
			// The previous nodes are discarded, so any expansion below the root is lost on every
			// rebuild.
			FillTreeView(TV1, LibDal.Menu.GetTableDataOptionTree());
			// The root node has no Tag, so selecting it makes TV1_AfterSelect return early and the
			// grid keeps its previous rows.
			TV1.SelectedNode = TV1.Nodes[0];
		}
		
		private void T_XH_KeyPress(object sender, KeyPressEventArgs e)
		{
			TextDataTypeAsDouble(sender, T_XH.Text);
		}

		//----------------------------------------------------
		//初始化Grid
		private void MenuOption_Load(object sender, EventArgs e)
		{
			// The tree is filled before the grid header exists. This works only because selecting
			// the root never reaches FillGrid.
			TreeRefresh();
			// Save opens with New or Modify, which give it its mode.
			Button_Save.Enabled = false;
			#region Grid外观设置

			((SourceGrid.GridVirtual)grid).SelectionMode = SourceGrid.GridSelectionMode.Row;
			SelectionBase sb = ((SourceGrid.GridVirtual)grid).Selection as SelectionBase;
			DevAge.Drawing.RectangleBorder rb = sb.Border;
			rb.SetWidth(1);
			sb.Border = rb;
			((SelectionBase)((SourceGrid.GridVirtual)grid).Selection).Border.SetWidth(1);

			((SourceGrid.GridVirtual)grid).FixedRows = 1;
			((SourceGrid.GridVirtual)grid).Selection.EnableMultiSelection = false;
			// One header row and three columns, matching data columns 0 to 2 (code, name, sort
			// number).
			grid.Redim(1, 3);
			// The header height of 40 matches the height FillGrid gives each data row.
			grid.Rows[0].Height = 40;

			grid[0, 0] = new SourceGrid.Cells.ColumnHeader("ID");
			((SourceGrid.Cells.ColumnHeader)(grid[0, 0])).SortComparer = new SortByNumber();
			((SourceGrid.Cells.ColumnHeader)(grid[0, 0])).AutomaticSortEnabled = true;

			grid[0, 0] = new SourceGrid.Cells.ColumnHeader(ResourceService.GetString("Z.ElbeVio.Window.Identity"));
			((SourceGrid.Cells.ColumnHeader)(grid[0, 0])).AutomaticSortEnabled = true;
			grid[0, 1] = new SourceGrid.Cells.ColumnHeader(ResourceService.GetString("Z.ElbeVio.Window.Name2"));
			((SourceGrid.Cells.ColumnHeader)(grid[0, 1])).AutomaticSortEnabled = true;
			grid[0, 2] = new SourceGrid.Cells.ColumnHeader(ResourceService.GetString("Z.ElbeVio.Window.SortNumber"));
			((SourceGrid.Cells.ColumnHeader)(grid[0, 2])).AutomaticSortEnabled = true;
			((SourceGrid.Cells.ColumnHeader)(grid[0, 2])).SortComparer = new SortByNumber();
			// Column widths in pixels: 100 for the code, 200 for the name and 100 for the sort
			// number.
			grid.Columns[0].Width = 100;
			grid.Columns[1].Width = 200;
			grid.Columns[2].Width = 100;
			
			((SourceGrid.Cells.ColumnHeader)(grid[0, 0])).View.BackColor = Color.SteelBlue;
			((SourceGrid.Cells.ColumnHeader)(grid[0, 0])).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			#endregion

		}

		/// <summary>
		/// 按编号层级(每级两位)填充TreeView
		/// </summary>
		/// <param name="TreeView"></param>
		/// <param name="ds"></param>
		public void FillTreeView(TreeView TreeView, DataSet ds)
		{
			string sRootText = ResourceService.GetString("Z.ElbeVio.Window.TreeAll");
			TreeNode tNode = null;
			TreeView TV = TreeView;
			// All nodes are removed first, so each call rebuilds the tree from scratch.
			TV.Nodes.Clear();
			
			tNode = new TreeNode();
			tNode.Text = sRootText;
			TV.Nodes.Add(tNode);
			
			Hashtable tbNode = new Hashtable();
			// Each code adds two digits per level, so a code of length 2 hangs under the root and
			// a longer one under the code without its last two digits: "0102" goes under "01", and
			// "010203" under "0102". A parent must come before its children in the rows. Otherwise
			// the child is left out of the tree but is still recorded at the Add below.
			for ( short i = 0; i <= ds.Tables[0].Rows.Count - 1; i++ )
			{
				tNode = new TreeNode();
				// Column 1 of each row becomes the node text, and column 0, the code, is kept in
				// Tag for lookups.
				tNode.Text = ds.Tables[0].Rows[i][1].ToString();
				string sId = ds.Tables[0].Rows[i][0].ToString();
				tNode.Tag = sId;
				
				if ( sId.Length == 2 )
					TV.Nodes[0].Nodes.Add(tNode);
				else if ( tbNode.ContainsKey(sId.Substring(0, sId.Length - 2)) )
				{
					TreeNode pNode = (TreeNode)tbNode[sId.Substring(0, sId.Length - 2)];
					pNode.Nodes.Add(tNode);
				}
				// Hashtable.Add throws on a key already present, so a repeated code in the data
				// stops the whole fill.
				tbNode.Add(sId, tNode);
			}
			
			// Only the root is expanded, so second-level nodes start collapsed.
			TV.Nodes[0].Expand();
		}
		
		/// <summary>
		/// 回车移到下一控件，上箭头移到上一控件
		/// </summary>
		public void EnterKey(object Objects, object FObjects, object NObjects, Keys sKeyCode)
		{
			// Any other key passes through without a focus change.
			if ( sKeyCode != Keys.Return && sKeyCode != Keys.Up )
				return;
			
			// If the target control is disabled, both Return and Up are ignored.
			if ( !((Control)NObjects).Enabled )
				return;
			
			if ( sKeyCode == Keys.Return )
			{
				((Control)NObjects).Focus();
				// The type name must match exactly, so a subclass of TextBox gets focus but no
				// selection.
				if ( NObjects.GetType().FullName == "System.Windows.Forms.TextBox" )
					((System.Windows.Forms.TextBox)NObjects).SelectAll();
			}
			else if ( sKeyCode == Keys.Up )
			{
				// Up is not handled when the source is a ComboBox.
				if ( Objects.GetType().FullName == "System.Windows.Forms.ComboBox" )
					return;
				
				((Control)FObjects).Focus();
				if ( FObjects.GetType().FullName == "System.Windows.Forms.TextBox" )
					((System.Windows.Forms.TextBox)FObjects).SelectAll();
			}
		}
		
		/// <summary>
		/// 设置TreeView中某节点为当前节点
		/// </summary>
		/// <param name="TreeView"></param>
		/// <param name="FindNodeTag"></param>
		/// <returns></returns>
		public bool FindTreeView(TreeView TreeView, string FindNodeTag)
		{
			bool FindTreeViewFlag = false;
			// A fresh node has a null Tag, so if ValNode is still this node afterwards, nothing
			// matched.
			TreeNode ValNode = new TreeNode();
			bool FindTreeNodes = false;
			
			FindTreeNode(TreeView, FindNodeTag, ref ValNode, out FindTreeNodes);
			if ( FindTreeNodes )
			{
				FindTreeViewFlag = true;
				// Setting SelectedNode raises AfterSelect, which calls Selects and refills the
				// grid with the options under this code.
				TreeView.SelectedNode = ValNode;
				// Focus moves to the tree, so the grid loses keyboard focus after a save or a grid
				// click.
				TreeView.Focus();
			}

			return FindTreeViewFlag;
		}
		
		private void FindTreeNode(TreeView aTreeView, string NodeTag, ref TreeNode ValNode, out Boolean FindTreeNodes)
		{
			// For TV1 the only top-level node is the root FillTreeView adds, so this loop runs the
			// recursive search once.
			FindTreeNodes = false;
			foreach ( TreeNode n in aTreeView.Nodes )
			{
				FindNodeRecursive(n, NodeTag, ref ValNode);
				if ( ValNode.Tag != null && ValNode.Tag.ToString() == NodeTag.ToString() )
				{
					FindTreeNodes = true;
				}
			}
		}

		/// <summary>
		/// 源数据填充Grid
		/// </summary>
		/// <param name="dv"></param>
		public bool FillGrid(DataView dv)
		{
			
			// 数据源保持用于排序
			data = dv;

			short j = 0;
			DataRow dr;
			// This removes every row except the fixed header, and only when data rows exist.
			if ( grid.Rows.Count > 1 )
				((SourceGrid.RowInfoCollection)grid.Rows).RemoveRange(1, grid.Rows.Count - 1);

			// Two view objects are shared by every cell: centered for the code and sort number,
			// and left-aligned for the name.
			SourceGrid.Cells.Views.Cell middlecell = new SourceGrid.Cells.Views.Cell();
			middlecell.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			SourceGrid.Cells.Views.Cell Leftcell = new SourceGrid.Cells.Views.Cell();
			Leftcell.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;

			Int32 irow = 1;
			// Rows are read from dv.Table in table order, not from the view, so a sort or filter
			// set on the view does not change what is shown.
			for ( j = 0; j <= dv.Table.Rows.Count - 1; j++ )
			{
				
				dr = dv.Table.Rows[j];
				// Each row is appended after the last, so three data rows end up at grid rows 1 to
				// 3 below the header.
				irow = grid.Rows.Count;
				grid.Rows.Insert(irow);
				grid.Rows[irow].Height = 40;
				
				grid[irow, 0] = new SourceGrid.Cells.Cell(dr[0].ToString());
				grid[irow, 0].View = middlecell;
				grid[irow, 1] = new SourceGrid.Cells.Cell(dr[1].ToString());
				grid[irow, 1].View = Leftcell;
				grid[irow, 2] = new SourceGrid.Cells.Cell(dr[2].ToString());
				grid[irow, 2].View = middlecell;
				
			}
			
			// The result is true on every path that returns.
			return true;
			
		}
		
		private void FindNodeRecursive(TreeNode n, string NodeTag, ref TreeNode ValNode)
		{
			// This is a depth-first search of the children by Tag, and the node passed in is never
			// compared itself. Every node below the root gets a Tag in FillTreeView, so the
			// ToString call has a value.
			foreach ( TreeNode TNode in n.Nodes )
			{
				if ( TNode.Tag.ToString() == NodeTag )
				{
					ValNode = TNode;
					// The return leaves only this level, and the callers keep scanning the
					// siblings. That finds nothing more while codes are unique, which the
					// Hashtable in FillTreeView requires.
					return;
				}

				FindNodeRecursive(TNode, NodeTag, ref ValNode);

			}
		}
		
		public void FillGridToID(ref DataGrid Grid, Int16 Cols, Int16 StartRow, Int16 EndRow)
		{
		}

		public void TextDataTypeAsDouble(object sender, string sStrVal)
		{
			
			double dStrVal;
			bool fOK = double.TryParse(sStrVal, out dStrVal);
			if ( fOK == false && sStrVal.ToString() != "." && System.Text.Encoding.ASCII.GetBytes(sStrVal)[0] != 8 )
				return;

			if ( !double.TryParse(((Control)sender).Text + sStrVal, out dStrVal) && ((Control)sender).Text != "" )
			{
				int i = System.Text.Encoding.ASCII.GetBytes(sStrVal)[0];
				return;
			}
			
			((Control)sender).Focus();
			SendKeys.SendWait(sStrVal.ToString());
		}

		//Grid1---------------------------------------------------------------
		private void grid_Click(object sender, EventArgs e)
		{
			
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			Int32[] iSlR = grid.Selection.GetSelectionRegion().GetRowsIndex(); //行起止
			if ( iSlR.Length == 0 || iSlR[0] <= 0 )
				return;
			
			// The code in column 0 of the clicked row is used to find the tree node.
			if ( data != null )
			{
				NoSelect = true;
				// Clicking a grid row selects the tree node with the same code, which in turn
				// refills the grid through AfterSelect.
				FindTreeView(TV1, grid[iSlR[0], 0].ToString());
			}

		}
		
		protected override void Dispose(bool disposing)
		{
			// components owns ImageList1, which was created with it in InitializeComponent, so
			// disposing the container releases the images.
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region 设计器生成的代码
		
		private System.ComponentModel.IContainer components;
		internal System.Windows.Forms.Label L_Count;
		internal System.Windows.Forms.ImageList ImageList1;
		internal System.Windows.Forms.TreeView TV1;
		internal System.Windows.Forms.Panel Panel2;
		private RibbonStyle.RibbonPanel pButton;
		private RibbonStyle.RibbonButton Button_Clear;
		private RibbonStyle.RibbonButton Button_Cancel;
		private RibbonStyle.RibbonButton Button_Del;
		private RibbonStyle.RibbonButton Button_Save;
		private RibbonStyle.RibbonButton Button_Update;
		private RibbonStyle.RibbonButton Button_New;
		private RibbonStyle.RibbonPanel pEdit;
		private SourceGrid.Grid grid;
		/// <summary>
		/// MaxLength 6 allows at most three two-digit levels, such as "010203".
		/// </summary>
		internal System.Windows.Forms.TextBox T_Bh;
		internal System.Windows.Forms.Label Label1;
		internal System.Windows.Forms.Label Label2;
		internal System.Windows.Forms.TextBox T_Name;
		/// <summary>
		/// MaxLength 4 caps the sort number at four characters, so 9999 is the largest positive
		/// value Save accepts.
		/// </summary>
		internal System.Windows.Forms.TextBox T_XH;
		internal System.Windows.Forms.Label Label4;
		
		/// <summary>
		/// Builds the layout and wires the event handlers. The three text boxes start grey and
		/// read-only, as TextRefresh(true) leaves them, while the grid's header and columns are set
		/// up in MenuOption_Load.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuOption));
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
			this.L_Count.Text = ResourceService.GetString("Z.ElbeVio.Window.Record") + ": 0 " + ResourceService.GetString("Z.ElbeVio.Window.RecordNumber");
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
			this.TV1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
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
			this.grid.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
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
			this.pEdit.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.pEdit.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
			this.pEdit.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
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
			this.T_Bh.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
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
			this.T_Name.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
			this.T_Name.Location = new System.Drawing.Point(142, 9);
			this.T_Name.MaxLength = 50;
			this.T_Name.Name = "T_Name";
			this.T_Name.ReadOnly = true;
			this.T_Name.Size = new System.Drawing.Size(197, 21);
			this.T_Name.TabIndex = 47;
			// 
			// T_XH
			// 
			this.T_XH.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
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
			this.pButton.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
			this.pButton.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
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
			this.Button_Clear.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Clear.FlatAppearance.BorderSize = 0;
			this.Button_Clear.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Clear.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Clear.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Clear.folder = null;
			this.Button_Clear.Image = ((System.Drawing.Image)(resources.GetObject("Button_Clear.Image")));
			this.Button_Clear.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.Button_Clear.img = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img")));
			this.Button_Clear.img_back = null;
			this.Button_Clear.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img_click")));
			this.Button_Clear.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Clear.img_on")));
			this.Button_Clear.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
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
			this.Button_Cancel.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Cancel.FlatAppearance.BorderSize = 0;
			this.Button_Cancel.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Cancel.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Cancel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Cancel.folder = null;
			this.Button_Cancel.Image = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.Image")));
			this.Button_Cancel.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Cancel.img = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img")));
			this.Button_Cancel.img_back = null;
			this.Button_Cancel.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img_click")));
			this.Button_Cancel.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Cancel.img_on")));
			this.Button_Cancel.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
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
			this.Button_Del.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Del.FlatAppearance.BorderSize = 0;
			this.Button_Del.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Del.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Del.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Del.folder = null;
			this.Button_Del.Image = ((System.Drawing.Image)(resources.GetObject("Button_Del.Image")));
			this.Button_Del.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Del.img = ((System.Drawing.Image)(resources.GetObject("Button_Del.img")));
			this.Button_Del.img_back = null;
			this.Button_Del.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Del.img_click")));
			this.Button_Del.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Del.img_on")));
			this.Button_Del.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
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
			this.Button_Save.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Save.FlatAppearance.BorderSize = 0;
			this.Button_Save.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Save.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Save.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Save.folder = null;
			this.Button_Save.Image = ((System.Drawing.Image)(resources.GetObject("Button_Save.Image")));
			this.Button_Save.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Save.img = ((System.Drawing.Image)(resources.GetObject("Button_Save.img")));
			this.Button_Save.img_back = null;
			this.Button_Save.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Save.img_click")));
			this.Button_Save.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Save.img_on")));
			this.Button_Save.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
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
			this.Button_Update.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Update.FlatAppearance.BorderSize = 0;
			this.Button_Update.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Update.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Update.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Update.folder = null;
			this.Button_Update.Image = ((System.Drawing.Image)(resources.GetObject("Button_Update.Image")));
			this.Button_Update.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Update.img = ((System.Drawing.Image)(resources.GetObject("Button_Update.img")));
			this.Button_Update.img_back = null;
			this.Button_Update.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Update.img_click")));
			this.Button_Update.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Update.img_on")));
			this.Button_Update.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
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
			this.Button_New.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_New.FlatAppearance.BorderSize = 0;
			this.Button_New.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_New.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_New.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_New.folder = null;
			this.Button_New.Image = ((System.Drawing.Image)(resources.GetObject("Button_New.Image")));
			this.Button_New.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_New.img = ((System.Drawing.Image)(resources.GetObject("Button_New.img")));
			this.Button_New.img_back = null;
			this.Button_New.img_click = ((System.Drawing.Image)(resources.GetObject("Button_New.img_click")));
			this.Button_New.img_on = ((System.Drawing.Image)(resources.GetObject("Button_New.img_on")));
			this.Button_New.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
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
			// MenuOption
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.pEdit);
			this.Controls.Add(this.grid);
			this.Controls.Add(this.pButton);
			this.Controls.Add(this.TV1);
			this.Controls.Add(this.Panel2);
			this.Name = "MenuOption";
			this.Size = new System.Drawing.Size(868, 558);
			this.Load += new System.EventHandler(this.MenuOption_Load);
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
