using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.ComponentModel;
using SourceGrid;
using SourceGrid.Cells;
using SourceGrid.Cells.Views;
using SourceGrid.Cells.Data;
using SourceGrid.Cells.Controllers;
using SourceGrid.Selection;
using System.Drawing.Printing;
using System.Collections.Generic;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
	/// <summary>
	/// Order review screen: a date and device filter above a grid with one row per ordered dish,
	/// where each order's first six columns span all of its dish rows.
	/// </summary>
	public class MenuRecord :System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;
		private SourceGrid.Grid grid;
		private RibbonStyle.RibbonPanel pButton;
		private RibbonStyle.RibbonButton Button_Select;
		private RibbonStyle.RibbonPanel ribbonPanel1;
		private System.Windows.Forms.ComboBox Cdevice;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.DateTimePicker Dtime;
		private System.Windows.Forms.Label Ltime;
		
		public MenuRecord()
		{
			InitializeComponent();
			Dtime.Value=System.DateTime.Now;
			loadDevice();
			#region 配置Grid
			SourceGrid.Cells.Views.Cell view = new SourceGrid.Cells.Views.Cell();
			view.BackColor = Color.SteelBlue;
			view.ForeColor = Color.White;
			view.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			// Overrides the row selection mode set in InitializeComponent, so it must run after
			// that call.
			grid.SelectionMode = SourceGrid.GridSelectionMode.Column;
			
			SourceGrid.Selection.SelectionBase border = grid.Selection as SourceGrid.Selection.SelectionBase;
			DevAge.Drawing.RectangleBorder b1 = border.Border;
			b1.SetWidth(1);
			border.Border=b1;//边框
			((SourceGrid.Selection.SelectionBase)grid.Selection).Border.SetWidth(1);

			// title
			grid.FixedRows = 1;
			grid.Selection.EnableMultiSelection = false;

			// Header columns
			grid.Redim(1, 8);
			grid.Rows[0].Height=40;
			grid[0, 0] = new SourceGrid.Cells.ColumnHeader("序号");
			((SourceGrid.Cells.ColumnHeader)grid[0, 0]).AutomaticSortEnabled=false;
			grid[0, 1] = new SourceGrid.Cells.ColumnHeader("设备");
			((SourceGrid.Cells.ColumnHeader)grid[0, 1]).AutomaticSortEnabled=false;
			grid[0, 2] = new SourceGrid.Cells.ColumnHeader("餐台");
			((SourceGrid.Cells.ColumnHeader)grid[0, 2]).AutomaticSortEnabled=false;
			grid[0, 3] = new SourceGrid.Cells.ColumnHeader("服务员");
			((SourceGrid.Cells.ColumnHeader)grid[0, 3]).AutomaticSortEnabled=false;
			grid[0, 4] = new SourceGrid.Cells.ColumnHeader("顾客人数");
			((SourceGrid.Cells.ColumnHeader)grid[0, 4]).AutomaticSortEnabled=false;
			grid[0, 5] = new SourceGrid.Cells.ColumnHeader("时间");
			((SourceGrid.Cells.ColumnHeader)grid[0, 5]).AutomaticSortEnabled=false;
			grid[0, 6] = new SourceGrid.Cells.ColumnHeader("名称");
			((SourceGrid.Cells.ColumnHeader)grid[0, 6]).AutomaticSortEnabled=false;
			grid[0, 7] = new SourceGrid.Cells.ColumnHeader("数量");
			((SourceGrid.Cells.ColumnHeader)grid[0, 7]).AutomaticSortEnabled=false;
			grid.Columns[0].Width=60;
			grid.Columns[1].Width=100;
			grid.Columns[2].Width=100;
			grid.Columns[3].Width=100;
			grid.Columns[4].Width=100;
			grid.Columns[5].Width=150;
			grid.Columns[6].Width=180;
			grid.Columns[7].Width=120;
			
			// Header columns - set the CellBackColor property

			((SourceGrid.Cells.Virtual.CellVirtual)grid[0, 0]).View.BackColor = Color.SteelBlue;
			((SourceGrid.Cells.Virtual.CellVirtual)grid[0, 0]).View.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
			#endregion
		}
		
		public void loadDevice()
		{
			Cdevice.Items.Clear();
			DataSet dataset = LibDal.Menu.GetDevice();
			Cdevice.Items.Add("全部");
			foreach(DataRow r in dataset.Tables[0].Rows)
			{
				Cdevice.Items.Add(r["machinename"].ToString());
			}
			// Index 0 is always the 全部 entry, so the query handler's SelectedItem is never null.
			Cdevice.SelectedIndex=0;
		}
		
		void But_Select_Click(object sender, EventArgs e)
		{
			DataSet dataset;
			dataset =LibDal.Menu.GetRecord(Dtime.Value,Cdevice.SelectedItem.ToString());
			if(grid.Rows.Count>1)
			{
				// Keeps only fixed row 0, the column headers.
				grid.Rows.RemoveRange(1,grid.Rows.Count-1);
			}
			if( dataset!=null && dataset.Tables[0].Rows.Count>0)
			{
					// Grid row i holds data row i-1, so rowIndex equal to the row count marks the
					// last data row.
					grid.Rows.InsertRange(1,dataset.Tables[0].Rows.Count);
					int rowIndex=1;
					SourceGrid.Cells.Views.Cell viewleft = new SourceGrid.Cells.Views.Cell();
					viewleft.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleCenter;
					SourceGrid.Cells.Views.Cell viewright = new SourceGrid.Cells.Views.Cell();
					viewright.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleRight;
					SourceGrid.Cells.Views.Cell viewfont= new SourceGrid.Cells.Views.Cell();
					viewfont.TextAlignment = DevAge.Drawing.ContentAlignment.MiddleLeft;
					
					// Header cells of the order currently open; their RowSpan is set once that
					// order's last row is known.
					SourceGrid.Cells.Cell celltmp0=null,celltmp1=null,celltmp2=null,celltmp3=null,celltmp4=null,celltmp5=null;
					string logToken="";
					int order=1;
					int rowspan=0;
					// Rows of one order must be adjacent. If the same key in column 8 reappears
					// later, it becomes a separate entry with a new number.
					foreach(DataRow tr in dataset.Tables[0].Rows)
					{
						// Example: a dish "X" with note "A1234:hot" shows as "X(hot)".
						grid[rowIndex,6] =new SourceGrid.Cells.Cell(tr[5].ToString()+(tr[6].ToString()==""?"":"("+new Regex(@"[AB][0-9]{4}\:").Replace(tr[6].ToString(),"").Replace("C:","")+")"));
						grid[rowIndex,7] =new SourceGrid.Cells.Cell(tr[7].ToString());
						rowspan++;
						// An order closes when the key in column 8 changes or the last row is
						// reached.
						if(logToken!=tr[8].ToString() || rowIndex==dataset.Tables[0].Rows.Count)
						{
							// On a key change the current row opens the next order. For example,
							// three rows then a new key gives rowspan 4-1=3. A last row with the
							// same key belongs to the open order, so nothing is subtracted.
							rowspan=rowspan-(rowIndex==dataset.Tables[0].Rows.Count?0:1);
							// A last row with a new key is also not part of the previous order.
							if(rowIndex==dataset.Tables[0].Rows.Count && logToken!=tr[8].ToString())
							{
								rowspan--;
							}

							if(celltmp0!=null)
							{
								celltmp0.RowSpan=rowspan;
							}
							if(celltmp1!=null)
							{
								celltmp1.RowSpan=rowspan;
							}
							if(celltmp2!=null)
							{
								celltmp2.RowSpan=rowspan;
							}
							if(celltmp3!=null)
							{
								celltmp3.RowSpan=rowspan;
							}
							if(celltmp4!=null)
							{
								celltmp4.RowSpan=rowspan;
							}
							if(celltmp5!=null)
							{
								celltmp5.RowSpan=rowspan;
							}
							// The header is written unless the last row continues the open order.
							if(rowIndex!=dataset.Tables[0].Rows.Count ||(rowIndex==dataset.Tables[0].Rows.Count && logToken!=tr[8].ToString()))
							{
								grid[rowIndex, 0] =new SourceGrid.Cells.Cell(order.ToString());
								grid[rowIndex, 1] =new SourceGrid.Cells.Cell(tr[0].ToString());
								grid[rowIndex, 2] =new SourceGrid.Cells.Cell(tr[1].ToString());
								grid[rowIndex, 3] =new SourceGrid.Cells.Cell(tr[2].ToString());
								grid[rowIndex, 4] =new SourceGrid.Cells.Cell(tr[3].ToString());
								grid[rowIndex, 5] =new SourceGrid.Cells.Cell(tr[4].ToString());
								rowspan=1;
							}
							celltmp0= (SourceGrid.Cells.Cell)grid[rowIndex, 0] ;
							celltmp1= (SourceGrid.Cells.Cell)grid[rowIndex, 1] ;
							celltmp2= (SourceGrid.Cells.Cell)grid[rowIndex, 2] ;
							celltmp3= (SourceGrid.Cells.Cell)grid[rowIndex, 3] ;
							celltmp4= (SourceGrid.Cells.Cell)grid[rowIndex, 4] ;
							celltmp5= (SourceGrid.Cells.Cell)grid[rowIndex, 5] ;
							order++;
							logToken=tr[8].ToString();
						}

						// Cells covered by a span are never created, so they get no view.
						if(grid[rowIndex, 0] !=null)
						{
							grid[rowIndex, 0].View= viewleft;
						}
						if(grid[rowIndex, 1] !=null)
						{
							grid[rowIndex, 1].View=viewfont;
						}
						if(grid[rowIndex, 2] !=null)
						{
							grid[rowIndex, 2].View= viewleft;
						}
						if(grid[rowIndex, 3] !=null)
						{
							grid[rowIndex, 3].View= viewleft;
						}
						if(grid[rowIndex, 4] !=null)
						{
							grid[rowIndex, 4].View= viewleft;
						}
						if(grid[rowIndex, 5] !=null)
						{
							grid[rowIndex, 5].View= viewleft;
						}
						if(grid[rowIndex, 6] !=null)
						{
							grid[rowIndex, 6].View= viewfont;
						}
						if(grid[rowIndex, 7] !=null)
						{
							grid[rowIndex, 7].View=viewright;
						}
						rowIndex++;
					}
			}

		}
		void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MenuRecord));
			this.grid = new SourceGrid.Grid();
			this.pButton = new RibbonStyle.RibbonPanel();
			this.Button_Select = new RibbonStyle.RibbonButton();
			this.ribbonPanel1 = new RibbonStyle.RibbonPanel();
			this.Cdevice = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.Dtime = new System.Windows.Forms.DateTimePicker();
			this.Ltime = new System.Windows.Forms.Label();
			this.pButton.SuspendLayout();
			this.ribbonPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// grid
			// 
			this.grid.Anchor = (((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
			            | System.Windows.Forms.AnchorStyles.Left)
			            | System.Windows.Forms.AnchorStyles.Right);
			this.grid.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.grid.EnableSort = true;
			this.grid.Location = new System.Drawing.Point(3, 107);
			this.grid.Name = "grid";
			this.grid.OptimizeMode = SourceGrid.CellOptimizeMode.ForRows;
			this.grid.SelectionMode = SourceGrid.GridSelectionMode.Row;
			this.grid.Size = new System.Drawing.Size(920, 422);
			this.grid.TabIndex = 27;
			this.grid.TabStop = true;
			this.grid.ToolTipText = "";
			// 
			// pButton
			// 
			this.pButton.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
			this.pButton.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
			this.pButton.Caption = "";
			this.pButton.Controls.Add(this.Button_Select);
			this.pButton.Dock = System.Windows.Forms.DockStyle.Top;
			this.pButton.Location = new System.Drawing.Point(0, 0);
			this.pButton.Name = "pButton";
			this.pButton.Opacity = 255;
			this.pButton.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.pButton.Size = new System.Drawing.Size(926, 55);
			this.pButton.Speed = 8;
			this.pButton.TabIndex = 29;
			// 
			// Button_Select
			// 
			this.Button_Select.BackColor = System.Drawing.Color.Transparent;
			this.Button_Select.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
			this.Button_Select.filename = null;
			this.Button_Select.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Select.FlatAppearance.BorderSize = 0;
			this.Button_Select.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Select.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(100, 255, 255, 255);
			this.Button_Select.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.Button_Select.folder = null;
			this.Button_Select.Image = ((System.Drawing.Image)(resources.GetObject("Button_Select.Image")));
			this.Button_Select.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Button_Select.img = ((System.Drawing.Image)(resources.GetObject("Button_Select.img")));
			this.Button_Select.img_back = null;
			this.Button_Select.img_click = ((System.Drawing.Image)(resources.GetObject("Button_Select.img_click")));
			this.Button_Select.img_on = ((System.Drawing.Image)(resources.GetObject("Button_Select.img_on")));
			this.Button_Select.InfoColor = System.Drawing.Color.FromArgb(201, 217, 239);
			this.Button_Select.InfoComment = "";
			this.Button_Select.InfoImage = "";
			this.Button_Select.InfoTitle = "";
			this.Button_Select.Location = new System.Drawing.Point(3, -1);
			this.Button_Select.Name = "Button_Select";
			this.Button_Select.Size = new System.Drawing.Size(36, 52);
			this.Button_Select.TabIndex = 8;
			this.Button_Select.Text = "查询";
			this.Button_Select.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			this.Button_Select.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.Button_Select.UseVisualStyleBackColor = true;
			this.Button_Select.Click += new System.EventHandler(this.But_Select_Click);
			// 
			// ribbonPanel1
			// 
			this.ribbonPanel1.BaseColor = System.Drawing.Color.FromArgb(215, 227, 242);
			this.ribbonPanel1.BaseColorOn = System.Drawing.Color.FromArgb(215, 227, 242);
			this.ribbonPanel1.Caption = "";
			this.ribbonPanel1.Controls.Add(this.Cdevice);
			this.ribbonPanel1.Controls.Add(this.label1);
			this.ribbonPanel1.Controls.Add(this.Dtime);
			this.ribbonPanel1.Controls.Add(this.Ltime);
			this.ribbonPanel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.ribbonPanel1.Location = new System.Drawing.Point(0, 55);
			this.ribbonPanel1.Name = "ribbonPanel1";
			this.ribbonPanel1.Opacity = 255;
			this.ribbonPanel1.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
			this.ribbonPanel1.Size = new System.Drawing.Size(926, 46);
			this.ribbonPanel1.Speed = 8;
			this.ribbonPanel1.TabIndex = 30;
			// 
			// Cdevice
			// 
			this.Cdevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.Cdevice.FormattingEnabled = true;
			this.Cdevice.Location = new System.Drawing.Point(269, 14);
			this.Cdevice.Name = "Cdevice";
			this.Cdevice.Size = new System.Drawing.Size(213, 20);
			this.Cdevice.TabIndex = 34;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.BackColor = System.Drawing.Color.Transparent;
			this.label1.Location = new System.Drawing.Point(223, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(29, 12);
			this.label1.TabIndex = 33;
			this.label1.Text = "设备";
			// 
			// Dtime
			// 
			this.Dtime.Location = new System.Drawing.Point(58, 12);
			this.Dtime.Name = "Dtime";
			this.Dtime.Size = new System.Drawing.Size(144, 21);
			this.Dtime.TabIndex = 32;
			// 
			// Ltime
			// 
			this.Ltime.AutoSize = true;
			this.Ltime.BackColor = System.Drawing.Color.Transparent;
			this.Ltime.Location = new System.Drawing.Point(13, 18);
			this.Ltime.Name = "Ltime";
			this.Ltime.Size = new System.Drawing.Size(29, 12);
			this.Ltime.TabIndex = 31;
			this.Ltime.Text = "时间";
			// 
			// MenuRecord
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.Controls.Add(this.ribbonPanel1);
			this.Controls.Add(this.pButton);
			this.Controls.Add(this.grid);
			this.Name = "MenuRecord";
			this.Size = new System.Drawing.Size(926, 532);
			this.pButton.ResumeLayout(false);
			this.ribbonPanel1.ResumeLayout(false);
			this.ribbonPanel1.PerformLayout();
			this.ResumeLayout(false);
		
		}
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
	}
}
