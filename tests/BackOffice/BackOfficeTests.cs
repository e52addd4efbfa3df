/*
 * Drives the back-office screens through their private controls, reached by name with Field, and
 * checks the grids, the dialogs and the rows stored in the database. Press clicks a button and
 * lets the messages it queues run. ClickCell feeds a grid the events a mouse click makes.
 * Answering handles the modal windows an action opens, which would otherwise block the test. Each
 * test starts from FreshDatabase and wraps its screen in Host.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui.Ralvedex;
using SourceGrid;
using Xunit;
using static Tests.TestHelpers;

namespace Tests.BackOffice
{
    /// <summary>
    /// The zone, option and taste settings, the order records and the income of the back office,
    /// driven as a user does, on a database created afresh from the program's schema and seed.
    /// </summary>
    public class BackOfficeTests
    {
        /// <summary>
        /// Binding flags for the private and protected instance members reached by reflection
        /// below.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static void Press(object screen, string button)
        {
            Field<Button>(screen, button).PerformClick();
            // DoEvents lets the messages the click posts run before the test checks the screen.
            Application.DoEvents();
        }

        static void Type(object screen, string box, string text)
        {
            Field<Control>(screen, box).Text = text;
        }

        /// <summary>
        /// Runs the action while answering each window it opens with the next answer (then by
        /// closing it); gives back the text of each message box, or the title of another window.
        /// </summary>
        static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            List<string> texts = new List<string>();
            // Windows already open count as seen, so only those the action opens are answered and
            // recorded.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // A WinForms timer ticks on the UI thread and keeps ticking inside the message loop of
            // a modal window opened by action, so the window is answered while action waits for it
            // to close.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                // A copy of OpenForms is walked because answering a window closes it and changes
                // the collection.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form.Visible && seen.Add(form))
                    {
                        // A window with a private msgbox_text field gives that text; any other
                        // window gives its title.
                        FieldInfo text = form.GetType().GetField("msgbox_text", Private);
                        texts.Add(text != null ? (string)text.GetValue(form) : form.Text);
                        (queue.Count > 0 ? queue.Dequeue() : f => f.Close())(form);
                    }
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Disposing the timer in finally stops it even when action throws, so it cannot
                // answer the windows of a later test.
                timer.Dispose();
            }
            return texts;
        }

        /// <summary>
        /// Each clicks the button with that text among the window's direct controls; First throws
        /// when there is none.
        /// </summary>
        static readonly Action<Form> Yes = form => form.Controls.OfType<Button>().First(b => b.Text == "Yes").PerformClick();
        static readonly Action<Form> No = form => form.Controls.OfType<Button>().First(b => b.Text == "No").PerformClick();

        /// <summary>
        /// Clicks the middle of a cell, as the mouse does.
        /// </summary>
        static void ClickCell(Grid grid, int row, int col, bool twice = false)
        {
            // The point is the sum of the widths before the column plus half its own; with widths
            // 40 and 100, column 1 gives 40 + 50 = 90. Rows work the same way.
            int x = Enumerable.Range(0, col).Sum(c => grid.Columns[c].Width) + grid.Columns[col].Width / 2;
            int y = Enumerable.Range(0, row).Sum(r => grid.Rows[r].Height) + grid.Rows[row].Height / 2;
            // These handlers are protected, so they are invoked by reflection, which dispatches to
            // the grid's overrides; the mouse-down carries the position, the click after it
            // carries none.
            typeof(Control).GetMethod("OnMouseDown", Private).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, x, y, 0) });
            typeof(Control).GetMethod(twice ? "OnDoubleClick" : "OnClick", Private).Invoke(grid, new object[] { EventArgs.Empty });
            Application.DoEvents();
        }

        static string[] Column(Grid grid, int col)
        {
            // Row 0 is the header, so rows from 1 on are read; an empty cell gives null.
            return Enumerable.Range(1, grid.Rows.Count - 1).Select(r => grid[r, col] == null ? null : grid[r, col].DisplayText).ToArray();
        }

        static string Name(DataSet ds)
        {
            // Column 1 of the first row, or null when the lookup returned no rows.
            return ds.Tables[0].Rows.Count == 0 ? null : ds.Tables[0].Rows[0][1].ToString();
        }

        [Fact]
        public void ZonesAreListedAddedModifiedAndDeleted()
        {
            FreshDatabase();
            DesktypeSetting screen = new DesktypeSetting();
            using (Host(screen))
            {
                Grid grid = Field<Grid>(screen, "grid");
                // The three seeded zones, in their stored order.
                Assert.Equal(new[] { "大厅", "包间", "露台" }, Column(grid, 1));

                Press(screen, "Button_New");
                Type(screen, "T_Name", "花园");
                Press(screen, "Button_Save");
                Assert.Equal(new[] { "大厅", "包间", "露台", "花园" }, Column(grid, 1));
                // The new zone gets id 4, shown in column 0 and used to look it up.
                Assert.Equal("4", grid[4, 0].DisplayText);
                Assert.Equal("花园", Name(LibDal.Menu.GetDeskTypeById(4)));
                // the added zone is the one the fields hold, so modify renames it in its own row
                Press(screen, "Button_Update");
                Type(screen, "T_Name", "花房");
                Press(screen, "Button_Save");
                Assert.Equal(new[] { "大厅", "包间", "露台", "花房" }, Column(grid, 1));

                // Row 2 holds the second zone; clicking it loads its name into the fields.
                ClickCell(grid, 2, 1);
                Assert.Equal("包间", Field<TextBox>(screen, "T_Name").Text);
                Press(screen, "Button_Update");
                Type(screen, "T_Name", "雅间");
                Press(screen, "Button_Save");
                Assert.Equal(new[] { "大厅", "雅间", "露台", "花房" }, Column(grid, 1));
                Assert.Equal("雅间", Name(LibDal.Menu.GetDeskTypeById(2)));

                ClickCell(grid, 4, 1);
                // The delete asks for confirmation, answered Yes; row 4 is the zone renamed above.
                Answering(() => Press(screen, "Button_Del"), Yes);
                Assert.Equal(new[] { "大厅", "雅间", "露台" }, Column(grid, 1));
                Assert.Null(Name(LibDal.Menu.GetDeskTypeById(4)));
                // with no zone in the fields, modify does not start
                Press(screen, "Button_Update");
                Assert.False(Field<Button>(screen, "Button_Save").Enabled);
            }
        }

        [Fact]
        public void AZoneNameThatExistsIsRefused()
        {
            FreshDatabase();
            DesktypeSetting screen = new DesktypeSetting();
            using (Host(screen))
            {
                Press(screen, "Button_New");
                Type(screen, "T_Name", "包间");
                List<string> texts = Answering(() => Press(screen, "Button_Save"));
                // A duplicate name gives one message box and stores nothing: the grid keeps the
                // header plus three rows, the table three rows, and Save stays enabled so the name
                // can be corrected.
                Assert.Equal(new[] { "对不起，分区名称不能重复 '包间' 已存在。" }, texts);
                Assert.Equal(4, Field<Grid>(screen, "grid").Rows.Count);
                Assert.Equal(3, LibDal.Menu.GetDeskType().Tables[0].Rows.Count);
                Assert.True(Field<Button>(screen, "Button_Save").Enabled);
            }
        }

        /// <summary>
        /// The code tree by levels, the grid of the selected node; a clicked grid row is modified,
        /// a new code added and deleted again.
        /// </summary>
        static void MaintainCodes(UserControl screen, Func<string, DataSet> byId, string parentName, string childName)
        {
            using (Host(screen))
            {
                TreeView tree = Field<TreeView>(screen, "TV1");
                Grid grid = Field<Grid>(screen, "grid");
                // The first child of the first root node is the parent code 01 with its four
                // children.
                TreeNode parent = tree.Nodes[0].Nodes[0];
                Assert.Equal(parentName, parent.Text);
                Assert.Equal(4, parent.Nodes.Count);

                tree.SelectedNode = parent;
                Application.DoEvents();
                // Selecting the parent lists its own code followed by those of its children.
                Assert.Equal(new[] { "01", "0101", "0102", "0103", "0104" }, Column(grid, 0));
                // a delete answered No fills the fields; save is not open before new or modify
                Answering(() => Press(screen, "Button_Del"), No);
                Press(screen, "Button_Save");
                // Nothing was saved, so the parent keeps its name.
                Assert.Equal(parentName, Name(byId("01")));
                // sorted the other way by the code's header, modify loads the highlighted row
                ClickCell(grid, 0, 0);
                ClickCell(grid, 0, 0);
                Assert.Equal(new[] { "0104", "0103", "0102", "0101", "01" }, Column(grid, 0));
                Press(screen, "Button_Update");
                Assert.Equal(parentName, Field<TextBox>(screen, "T_Name").Text);
                Press(screen, "Button_Cancel");

                // After the reverse sort row 3 holds 0102; clicking it selects that node in the
                // tree and narrows the grid to it.
                ClickCell(grid, 3, 1);
                Assert.Equal("0102", tree.SelectedNode.Tag);
                Assert.Equal(new[] { "0102" }, Column(grid, 0));
                Press(screen, "Button_Update");
                Assert.Equal(childName, Field<TextBox>(screen, "T_Name").Text);
                Type(screen, "T_Name", "改名");
                // The sort number typed here is read back from column 2 of the stored row.
                Type(screen, "T_XH", "9");
                Press(screen, "Button_Save");
                Assert.Equal("改名", Name(byId("0102")));
                Assert.Equal("9", byId("0102").Tables[0].Rows[0][2].ToString());
                // The tree node and the grid take the new name without a reload.
                Assert.Equal("改名", tree.SelectedNode.Text);
                Assert.Equal(new[] { "改名" }, Column(grid, 1));

                Press(screen, "Button_New");
                Type(screen, "T_Bh", "0105");
                Type(screen, "T_Name", "新增项");
                Type(screen, "T_XH", "5");
                // The new code becomes the selected node, so the delete below acts on it.
                Press(screen, "Button_Save");
                Assert.Equal("新增项", Name(byId("0105")));
                Assert.Equal("0105", tree.SelectedNode.Tag);

                Answering(() => Press(screen, "Button_Del"), Yes);
                Assert.Null(Name(byId("0105")));
                // With the selected 0105 gone the grid is empty, and the parent is back to four
                // children.
                Assert.Empty(Column(grid, 0));
                Assert.Equal(4, tree.Nodes[0].Nodes[0].Nodes.Count);
            }
        }

        [Fact]
        public void OptionsAreShownByLevelAndAddedModifiedAndDeleted()
        {
            FreshDatabase();
            // Options and tastes share these steps; only the screen, the lookup and the expected
            // names differ.
            MaintainCodes(new MenuOption(), LibDal.Menu.GetOptionById, "烹饪方式", "红烧");
        }

        [Fact]
        public void TastesAreShownByLevelAndAddedModifiedAndDeleted()
        {
            FreshDatabase();
            MaintainCodes(new MenuTaste(), LibDal.Menu.GetTasteById, "辣度", "微辣");
        }

        [Fact]
        public void AnOptionIsSavedOnlyWithACodeOfWholeLevelsANameAWholeSortNumberAndANewCode()
        {
            FreshDatabase();
            MenuOption screen = new MenuOption();
            using (Host(screen))
            {
                Press(screen, "Button_New");
                List<string> texts = new List<string>();
                // One save per input, and each refused save is expected to raise one message box,
                // collected in order.
                foreach (string[] input in new[] {
                    new[] { "", "名", "1" }, new[] { "010", "名", "1" }, new[] { "0106", " ", "1" },
                    new[] { "0106", "名", "一" }, new[] { "0101", "名", "1" } })
                {
                    Type(screen, "T_Bh", input[0]);
                    Type(screen, "T_Name", input[1]);
                    Type(screen, "T_XH", input[2]);
                    texts.AddRange(Answering(() => Press(screen, "Button_Save")));
                }
                Func<string, string> s = ResourceService.GetString;
                // The empty and the three-character code share one message; the blank name, the
                // non-numeric sort number and the existing 0101 get one each, the last with the
                // code quoted inside.
                Assert.Equal(new[] {
                    s("Z.ElbeVio.Window.Tooltip9"), s("Z.ElbeVio.Window.Tooltip9"), s("Z.ElbeVio.Window.Tooltip1"),
                    s("Z.ElbeVio.Window.Tooltip10"), s("Z.ElbeVio.Window.Tooltip4") + "'0101' " + s("Z.ElbeVio.Window.Tooltip11") }, texts);
                // None of the five inputs was stored: the table still has 9 rows and 0101 keeps
                // its name.
                Assert.Equal(9, LibDal.Menu.GetTableDataOptionTree().Tables[0].Rows.Count);
                Assert.Equal("清蒸", Name(LibDal.Menu.GetOptionById("0101")));

                // a modify whose option is deleted meanwhile says so and keeps the typed name
                Press(screen, "Button_Cancel");
                // The first child of the first option group is opened for modify, then deleted in
                // the database behind the screen.
                Field<TreeView>(screen, "TV1").SelectedNode = Field<TreeView>(screen, "TV1").Nodes[0].Nodes[0].Nodes[0];
                Press(screen, "Button_Update");
                Type(screen, "T_Name", "新名");
                LibDal.Menu.DeleteOption("0101");
                // The save fails with one message, and the typed name and the enabled Save stay,
                // so nothing is lost.
                Assert.Equal(new[] { s("Z.ElbeVio.Window.Tooltip8") }, Answering(() => Press(screen, "Button_Save")));
                Assert.Equal("新名", Field<TextBox>(screen, "T_Name").Text);
                Assert.True(Field<Button>(screen, "Button_Save").Enabled);
            }
        }

        [Fact]
        public void TheOrdersOfADayAreListedOneOrderASpanForEveryDeviceOrOne()
        {
            FreshDatabase();
            MenuRecord screen = new MenuRecord();
            using (Host(screen))
            {
                Grid grid = Field<Grid>(screen, "grid");
                ComboBox devices = Field<ComboBox>(screen, "Cdevice");
                // The first item comes before the three devices of the seed.
                Assert.Equal(new[] { "全部", "点菜宝01", "点菜宝02", "平板03" }, devices.Items.Cast<string>());

                Press(screen, "Button_Select");
                Assert.Equal(18, grid.Rows.Count);
                // 17 order lines under the header; column 0 repeats each order's number on all of
                // its lines, and the first order's cell spans its three rows.
                Assert.Equal(new[] { "1", "1", "1", "2", "2", "2", "2", "3", "4", "4", "4", "4", "5", "5", "5", "6", "6" }, Column(grid, 0));
                Assert.Equal(3, ((SourceGrid.Cells.Cell)grid[1, 0]).RowSpan);
                // A dish line shows its options after the name, in parentheses.
                Assert.Equal("酸辣土豆丝(少油 不要香菜)", grid[2, 6].DisplayText);

                devices.SelectedItem = "点菜宝02";
                Press(screen, "Button_Select");
                // With one device chosen only its five lines remain, from two tables.
                Assert.Equal(new[] { "大厅4号", "大厅4号", "大厅4号", "牡丹厅", "牡丹厅" }, Column(grid, 2));
            }
        }

        [Fact]
        public void TheBillsOfADayAreTotalledAndADoubleClickedBillShowsItsLinesAndTotal()
        {
            FreshDatabase();
            Income screen = new Income();
            using (Host(screen))
            {
                Grid grid = Field<Grid>(screen, "grid");
                Press(screen, "Button_Select");
                // Two bills and a total row: the total labels column 0 and sums column 4 as 38 +
                // 260 = 298 and column 6 as 0 + 8 = 8, as currency text.
                Assert.Equal(new[] { "大厅4号", "芙蓉厅", "" }, Column(grid, 2));
                Assert.Equal(new[] { "1", "2", "合计" }, Column(grid, 0));
                Assert.Equal(new[] { "38", "260", "￥298元" }, Column(grid, 4));
                Assert.Equal(new[] { "0", "8", "￥8元" }, Column(grid, 6));

                string[] lines = null;
                // Double-clicking the second bill opens a detail window; the answer reads its grid
                // before closing it, and the title's 268 is that bill's 260 plus its 8.
                List<string> titles = Answering(() => ClickCell(grid, 2, 2, true),
                    form => { lines = Column(Field<Grid>(form, "grid"), 3); form.Close(); });
                Assert.Equal(new[] { "详情（合计：￥268元）" }, titles);
                Assert.Equal(new[] { "北京烤鸭", "水煮鱼(中辣)", "青岛啤酒", "米饭", "红糖糍粑" }, lines);

                // Index 1 is the first device, which has only the first bill; the total row stays.
                Field<ComboBox>(screen, "Cdevice").SelectedIndex = 1;
                Press(screen, "Button_Select");
                Assert.Equal(new[] { "大厅4号", "" }, Column(grid, 2));
            }
        }

        [Fact]
        public void ADayWithoutOrdersOrBillsShowsOnlyTheHeaders()
        {
            FreshDatabase();
            MenuRecord records = new MenuRecord();
            Income income = new Income();
            using (Host(records))
            using (Host(income))
            {
                // Each screen is filled for today first, so the header-only grid after moving
                // three days back shows that the old rows were cleared.
                foreach (Control screen in new Control[] { records, income })
                {
                    Press(screen, "Button_Select");
                    Field<DateTimePicker>(screen, "Dtime").Value = DateTime.Now.AddDays(-3);
                    Press(screen, "Button_Select");
                    Assert.Equal(1, Field<Grid>(screen, "grid").Rows.Count);
                }
            }
        }
    }
}
