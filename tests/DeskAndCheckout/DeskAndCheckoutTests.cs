/*
 * Drives the back office's desk board, checkout, and desk, user, printer and dish setting screens
 * the way a user would, each test starting from FreshDatabase. Private methods are called by
 * reflection through Call. Modal dialogs that open meanwhile are answered by Answering, which
 * watches for new forms on a timer while the action blocks in its modal loop. Cell clicks are made
 * up from grid coordinates, and results are checked both on screen (tile texts, captions) and in
 * the database through LibDal.Menu. Checkout tests start a local HttpListener in place of the
 * device service so the receipt request can be compared word for word.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui.Ralvedex;
using ICSharpCode.SharpDevelop.Project.Dialogs;
using Xunit;
using static Tests.TestHelpers;

namespace Tests.DeskAndCheckout
{
    /// <summary>
    /// The desk board, the desk state, the checkout and the setting screens of the back office,
    /// driven as a user does, on a database created afresh from the program's schema and seed.
    /// </summary>
    public class DeskAndCheckoutTests
    {
        /// <summary>
        /// Instance non-public members only: Call finds only private or protected instance methods,
        /// and a public or static one returns null.
        /// </summary>
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Instance;

        static object Call(object owner, string name)
        {
            // Only a parameterless overload matches Type.EmptyTypes. A wrong name gives null from
            // GetMethod and a NullReferenceException on Invoke, which fails the test; a void
            // method gives back null.
            return owner.GetType().GetMethod(name, Private, null, Type.EmptyTypes, null).Invoke(owner, null);
        }

        /// <summary>
        /// Answers the dialogs that open while the action runs: each is handed to the next
        /// answer in turn; the captions of the dialogs are given back.
        /// </summary>
        static List<string> Answering(Action action, params Action<Form>[] answers)
        {
            List<string> captions = new List<string>();
            // Forms open before the action, such as the host form, count as already seen, so only
            // forms that appear later are answered.
            HashSet<Form> seen = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            // Answers are used in the order the dialogs are first seen; once the queue runs dry,
            // every further dialog is simply closed.
            Queue<Action<Form>> queue = new Queue<Action<Form>>(answers);
            // A Windows Forms timer ticks on the UI thread only while a message loop pumps, and a
            // modal ShowDialog inside the action is such a loop, so dialogs are answered while the
            // action is blocked.
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    // seen.Add is false for a form already handled, so a dialog still open on
                    // later ticks is captioned and answered once.
                    if (form.Visible && seen.Add(form))
                    {
                        captions.Add(form.Text);
                        // answered from the message loop, so a dialog the answer opens is seen
                        // by the next tick
                        Action<Form> answer = queue.Count > 0 ? queue.Dequeue() : f => f.Close();
                        form.BeginInvoke((MethodInvoker)delegate { answer(form); });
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
                // Disposed in finally so the timer cannot fire into later tests even when the
                // action throws; captions come back in first-seen order.
                timer.Dispose();
            }
            return captions;
        }

        static Action<Form> Press(string button)
        {
            // Only direct child buttons are searched, and the text must match exactly; First
            // throws if there is none, which fails the test.
            return form => form.Controls.OfType<Button>().First(b => b.Text == button).PerformClick();
        }

        /// <summary>
        /// Clicks the grid at the middle of a cell of the given size.
        /// </summary>
        static void Click(SourceGrid.Grid grid, int row, int col, int width, int height)
        {
            // The point is col*width + width/2 and row*height + height/2, so row 0, col 3 with 150
            // cells gives (525, 75). The mouse-down selects the cell and the click then reaches
            // the handler; the size passed must be the grid's real cell size, or another cell is
            // hit.
            typeof(Control).GetMethod("OnMouseDown", Private).Invoke(grid, new object[] { new MouseEventArgs(MouseButtons.Left, 1, col * width + width / 2, row * height + height / 2, 0) });
            typeof(Control).GetMethod("OnClick", Private).Invoke(grid, new object[] { EventArgs.Empty });
        }

        static string[] Tiles(SourceGrid.Grid grid)
        {
            List<string> tiles = new List<string>();
            // Row-major order with empty cells skipped, so the seven desks read in board order
            // even though the last row is not full.
            for (int r = 0; r < grid.Rows.Count; r++)
                for (int c = 0; c < grid.Columns.Count; c++)
                    if (grid[r, c] != null)
                        tiles.Add(grid[r, c].DisplayText);
            return tiles.ToArray();
        }

        [Fact]
        public void TheBoardShowsTheDesksOfAZoneAndStateAndTheTimerRepaintsAChangedDesk()
        {
            FreshDatabase();
            DeskState board = new DeskState();
            using (Form form = Host(board))
            {
                SourceGrid.Grid grid = Field<SourceGrid.Grid>(board, "grid");
                // Six columns fit the hosted board, so the seven desks take two rows.
                Assert.Equal(6, grid.Columns.Count);
                Assert.Equal(new[] { "大厅1号\n(4)人", "大厅2号", "大厅3号\n(6)人", "大厅4号", "牡丹厅\n(8)人", "芙蓉厅", "露台1号" }, Tiles(grid));
                Assert.Equal(System.Drawing.Color.FromArgb(255, 254, 191, 208), Field<System.Drawing.Color>(((CellBackColorAlternate2)grid[0, 0].View).FirstBackground, "BackColor"));

                // 使用 (in use) of the zone 大厅
                Field<ComboBox>(board, "cboType").SelectedIndex = 1;
                Field<ComboBox>(board, "cboState").SelectedIndex = 2;
                // Index 2 of the state box and index 1 of the zone box together leave only 大厅1号 on
                // the board.
                Assert.Equal(new[] { "大厅1号\n(4)人" }, Tiles(grid));

                Field<ComboBox>(board, "cboType").SelectedIndex = 0;
                // Both filters go back to index 0 first, so the refresh below draws the full board
                // and grid[0,1] is 大厅2号 again.
                Field<ComboBox>(board, "cboState").SelectedIndex = 0;
                // The desk is changed directly in the database, behind the board's back, so only
                // RefreshDeskState can bring its tile up to date; the 3 is the count the tile then
                // shows.
                Assert.True(LibDal.Menu.UpdateDeskState(2, 2, 3));
                Call(board, "RefreshDeskState");
                Assert.Equal("大厅2号\n(3)人", grid[0, 1].DisplayText);
            }
        }

        [Fact]
        public void ChangingTheStateOfTheClickedDeskShowsOnItsOwnTile()
        {
            FreshDatabase();
            DeskState board = new DeskState();
            using (Form form = Host(board))
            {
                SourceGrid.Grid grid = Field<SourceGrid.Grid>(board, "grid");
                // Row 0, column 3 of 150-wide cells is the fourth tile, 大厅4号, which ModifyState
                // then acts on.
                Click(grid, 0, 3, 150, 150);
                List<string> captions = Answering(() => Call(board, "ModifyState"), dialog =>
                {
                    dialog.Controls.OfType<ComboBox>().Single().SelectedIndex = 1;
                    dialog.Controls.OfType<NumericUpDown>().Single().Value = 5;
                    Press("确定")(dialog);
                });
                // The state dialog is captioned with the clicked desk's name.
                Assert.Equal(new[] { "大厅4号" }, captions);
                Assert.Equal("大厅4号\n(5)人", grid[0, 3].DisplayText);
                // The first tile is unchanged, so only the clicked desk was repainted.
                Assert.Equal("大厅1号\n(4)人", grid[0, 0].DisplayText);
                DataRow desk = LibDal.Menu.GetDeskById(4).Tables[0].Rows[0];
                // The database gives these columns back as Int64, hence 1L and 5L; boxed int
                // values would not be equal to them.
                Assert.Equal(new object[] { 1L, 5L }, new object[] { desk["state"], desk["personnumber"] });
            }
        }

        /// <summary>
        /// A device service on the configured address that keeps what it is sent.
        /// </summary>
        sealed class DeviceService : IDisposable
        {
            /// <summary>
            /// Listens on port 18098 of localhost; HttpListener needs the prefix to end with a
            /// slash.
            /// </summary>
            readonly HttpListener listener = new HttpListener();
            public readonly List<string> Requests = new List<string>();

            public DeviceService()
            {
                listener.Prefixes.Add("http://localhost:18098/");
                listener.Start();
                // One request is awaited at a time; Receive starts waiting for the next only after
                // it has answered.
                listener.BeginGetContext(Receive, null);
            }

            void Receive(IAsyncResult result)
            {
                HttpListenerContext context;
                try
                {
                    // EndGetContext throws once Dispose has closed the listener, and returning
                    // here ends the receive chain quietly.
                    context = listener.EndGetContext(result);
                }
                catch (Exception)
                {
                    return;
                }
                using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
                {
                    // Receive runs on a pool thread while the test reads the list, hence the lock.
                    // Each entry is the unescaped query, a space, and the URL-decoded body, the
                    // form the checkout test expects.
                    lock (Requests)
                        Requests.Add(Uri.UnescapeDataString(context.Request.Url.Query) + " " + WebUtility.UrlDecode(reader.ReadToEnd()));
                }
                // A one-byte body "1" is sent and the response closed so the caller's request
                // completes.
                byte[] one = Encoding.UTF8.GetBytes("1");
                context.Response.OutputStream.Write(one, 0, 1);
                context.Response.Close();
                listener.BeginGetContext(Receive, null);
            }

            public void Dispose()
            {
                listener.Close();
            }
        }

        /// <summary>
        /// The checkout of a desk with the amount paid typed in. It is not shown: its Load reads the
        /// print copies beside the entry program, and a test domain has none.
        /// </summary>
        static FrmPay Checkout(string deskNo, string deskName, string paid)
        {
            FrmPay pay = new FrmPay(deskNo, deskName);
            // tSF is the amount paid; tYF, read by the tests, is the amount due.
            Field<TextBox>(pay, "tSF").Text = paid;
            return pay;
        }

        static string Change(Form cash)
        {
            // Only the cash dialog's direct children are searched for the change label.
            return cash.Controls.Find("lChange", false)[0].Text;
        }

        [Fact]
        public void CheckoutBillsTheTickedOrderSendsItsReceiptAndShowsTheChange()
        {
            FreshDatabase();
            // The bill stores the display name of this login, 演示用户, as its user.
            PublicClass.LoginUser = "demo";
            using (DeviceService device = new DeviceService())
            {
                // B01 (牡丹厅) has two open orders: B01-0001 (48 + 78 + 26) and B01-0002 (4 × 8 + 2 × 22)
                FrmPay pay = Checkout("B01", "牡丹厅", "200");
                SourceGrid.Grid grid = Field<SourceGrid.Grid>(pay, "grid");
                // With both orders ticked the amount due is 152 + 76 = 228.
                Assert.Equal("228", Field<TextBox>(pay, "tYF").Text);
                ((SourceGrid.Cells.CheckBox)grid[4, 0]).Checked = false;
                // Unticking the box at row 4 leaves only B01-0001, so RefreshTotal brings the
                // amount due down to 152.
                Call(pay, "RefreshTotal");
                Assert.Equal("152", Field<TextBox>(pay, "tYF").Text);

                string change = null;
                Answering(() => Call(pay, "Pay"), cash => { change = Change(cash); Press("确定")(cash); });
                // 200 paid less 152 due gives 48.
                Assert.Equal("48 元", change);
                Assert.Equal(DialogResult.OK, pay.DialogResult);

                DataRow bill = LibDal.Menu.GetPay(DateTime.Now, "demo").Tables[0].Rows[0];
                Assert.Equal(new object[] { "牡丹厅", "演示用户", 152.0, 152.0 }, new object[] { bill["deskname"], bill["username"], bill["pay"], bill["yf"] });
                // Column 8 of the records holds the order number; after billing, only B01-0002 is
                // still open for the desk.
                Assert.Equal(new[] { "B01-0002" }, LibDal.Menu.GetRecord("B01").Tables[0].Rows.Cast<DataRow>().Select(r => r[8].ToString()).Distinct());
                // The query carries the desk name and login, total, rebate 0 and payable; the body
                // lists each billed dish as name|price|count|unit|amount, joined by #. Only the
                // three dishes of the billed order appear.
                Assert.Equal(new[] { "?o=pay&fromname=牡丹厅 demo&total=152&rebate=0&payable=152&printnumber=0 DATA=红烧肉(少盐)|48|1|份|48#白灼虾|78|1|份|78#蒜蓉西兰花|26|1|份|26" }, device.Requests);
            }
        }

        [Fact]
        public void AnUnderpaymentIsChargedOnlyOnceConfirmedAndWithNoOrderTickedNothingIsBilled()
        {
            FreshDatabase();
            PublicClass.LoginUser = "demo";
            using (DeviceService device = new DeviceService())
            {
                // A01 has one open order of 73
                FrmPay pay = Checkout("A01", "大厅1号", "70");
                // Paying 70 of 73 first asks with a 提示 box; answering No returns before anything
                // is billed.
                Assert.Equal(new[] { "提示" }, Answering(() => Call(pay, "Pay"), Press("No")));
                Assert.Empty(LibDal.Menu.GetPay(DateTime.Now, PublicClass.LoginUser).Tables[0].Rows);

                string change = null;
                // The second answer is for the cash dialog that opens after Yes.
                Answering(() => Call(pay, "Pay"), Press("Yes"), cash => { change = Change(cash); Press("确定")(cash); });
                Assert.Equal("0 元", change);
                DataRow bill = LibDal.Menu.GetPay(DateTime.Now, PublicClass.LoginUser).Tables[0].Rows[0];
                Assert.Equal(new object[] { 70.0, 73.0 }, new object[] { bill["pay"], bill["yf"] });
                // The 3 short of 73 goes to the receipt as the rebate, with 70 payable.
                Assert.Contains("&total=73&rebate=3&payable=70&", device.Requests.Single());

                FrmPay none = Checkout("B01", "牡丹厅", "500");
                SourceGrid.Grid grid = Field<SourceGrid.Grid>(none, "grid");
                ((SourceGrid.Cells.CheckBox)grid[1, 0]).Checked = false;
                ((SourceGrid.Cells.CheckBox)grid[4, 0]).Checked = false;
                // With both B01 orders unticked, Pay opens no dialog at all.
                Assert.Empty(Answering(() => Call(none, "Pay")));
                // All five records of B01, three dishes plus two, are still open, and no second
                // receipt request reached the device.
                Assert.Equal(5, LibDal.Menu.GetRecord("B01").Tables[0].Rows.Count);
                Assert.Single(device.Requests);
            }
        }

        [Fact]
        public void WithTheDeviceServiceDownThePaymentIsKeptAndTheChangeStillShows()
        {
            FreshDatabase();
            // No DeviceService is started here, so nothing listens on the device's port during
            // Pay.
            FrmPay pay = Checkout("A01", "大厅1号", "100");
            string change = null;
            Answering(() => Call(pay, "Pay"), cash => { change = Change(cash); Press("确定")(cash); });
            // 100 paid less 73 due gives 27.
            Assert.Equal("27 元", change);
            Assert.Equal(DialogResult.OK, pay.DialogResult);
            Assert.Equal("9", LibDal.Menu.getDeskState("A01"));
        }

        [Fact]
        public void ANarrowBoardStillLaysOutOneColumnAndAMissingDeskIsReported()
        {
            FreshDatabase();
            DeskState board = new DeskState();
            using (Form form = Host(board))
            {
                SourceGrid.Grid grid = Field<SourceGrid.Grid>(board, "grid");
                // A 100-wide grid is narrower than one 150 cell, yet FillGrid still lays out one
                // column, so the seven desks take seven rows.
                grid.Width = 100;
                Call(board, "FillGrid");
                Assert.Equal(new[] { 1, 7 }, new[] { grid.Columns.Count, grid.Rows.Count });

                Click(grid, 1, 0, 150, 150);
                // Desk 2 is deleted after the click has selected it, so ModifyState finds nothing
                // and only shows the 提示 box.
                Assert.True(LibDal.Menu.DeleteDesk(2));
                Assert.Equal(new[] { "提示" }, Answering(() => Call(board, "ModifyState"), Press("OK")));
            }
        }

        /// <summary>
        /// Types into the setting screen's boxes (by field name) and presses one of its buttons.
        /// </summary>
        static void Enter(UserControl screen, string button, params string[] fieldValues)
        {
            // Arguments come in field-name, value pairs; an odd count makes fieldValues[i + 1]
            // throw. Boxes not named keep their text, which the dish test relies on.
            for (int i = 0; i < fieldValues.Length; i += 2)
                Field<TextBox>(screen, fieldValues[i]).Text = fieldValues[i + 1];
            // The button is pressed only after every box has been filled.
            Field<Button>(screen, button).PerformClick();
        }

        [Fact]
        public void DeskSettingAddsModifiesAndDeletesTheDesksOfAZoneAndRefusesATakenNumber()
        {
            FreshDatabase();
            DeskSetting screen = new DeskSetting();
            using (Form form = Host(screen))
            {
                SourceGrid.Grid grid = Field<SourceGrid.Grid>(screen, "grid");
                // The setting grid starts with five rows for the zone.
                Assert.Equal(5, grid.Rows.Count);
                Enter(screen, "Button_New");
                // The new desk takes id 8, which the grid shows in column 0 of row 5.
                Enter(screen, "Button_Save", "T_No", "A05", "T_Name", "大厅5号");
                Assert.Equal(new[] { "8", "A05", "大厅5号" }, new[] { grid[5, 0].DisplayText, grid[5, 1].DisplayText, grid[5, 2].DisplayText });

                // The setting grid's cells are 80 by 40, not the board's 150.
                Click(grid, 5, 0, 80, 40);
                Enter(screen, "Button_Update");
                // A01 is already taken, so Save is refused with a 提示 box and the row keeps its
                // values until the next Save.
                Assert.Equal(new[] { "提示" }, Answering(() => Enter(screen, "Button_Save", "T_No", "A01"), Press("OK")));
                Enter(screen, "Button_Save", "T_No", "A06", "T_Name", "窗边");
                Assert.Equal("窗边", grid[5, 2].DisplayText);
                Assert.Equal("A06", LibDal.Menu.GetDeskById(8).Tables[0].Rows[0]["deskno"]);

                // Delete asks for confirmation, and Yes removes both the grid row and the database
                // row.
                Answering(() => Enter(screen, "Button_Del"), Press("Yes"));
                Assert.Equal(5, grid.Rows.Count);
                Assert.Empty(LibDal.Menu.GetDeskById(8).Tables[0].Rows);
            }
        }

        [Fact]
        public void TheUserPrinterAndMenuScreensAddTheirRowsAndClearingDataDropsTheOldDays()
        {
            FreshDatabase();
            UserSetting users = new UserSetting();
            Printer printers = new Printer();
            MenuEdit dishes = new MenuEdit();
            using (Form form = Host(users))
            using (Form form2 = Host(printers))
            using (Form form3 = Host(dishes))
            {
                Enter(users, "Button_New");
                Enter(users, "Button_Save", "T_Bh", "0003", "T_Name", "王五");
                Enter(printers, "Button_New");
                Enter(printers, "Button_Save", "T_Name", "厨房", "T_Address", "192.0.2.1:9100");
                Enter(dishes, "Button_New");
                // The price "a" is refused with a 提示 box; the name and unit stay typed, so the
                // next Save retypes only the price.
                Assert.Equal(new[] { "提示" }, Answering(() => Enter(dishes, "Button_Save", "T_Name", "茶", "T_Price", "a", "T_Unit", "壶"), Press("OK")));
                Enter(dishes, "Button_Save", "T_Price", "5.5");
            }
            // The screens are disposed by now, but their rows stay in the database.
            Assert.Equal("王五", LibDal.Menu.GetUserById("0003").Tables[0].Rows[0]["username"]);
            // The new printer is read back under id 2.
            Assert.Equal("192.0.2.1:9100", LibDal.Menu.GetPrinterById(2).Tables[0].Rows[0]["address"]);
            DataRow dish = LibDal.Menu.GetMenuDataByName("茶").Tables[0].Rows[0];
            Assert.Equal(new object[] { 5.5, "壶" }, new object[] { dish["price"], dish["unit"] });

            using (FrmClearData clear = new FrmClearData())
            {
                // The answers go, in order, to the clear dialog (确定), its confirmation (Yes) and
                // the final notice (OK).
                Answering(() => clear.ShowDialog(), Press("确定"), Press("Yes"), Press("OK"));
            }
            // Bills older than today are gone, while today's two bills remain; the empty user name
            // is used for both queries.
            Assert.Empty(LibDal.Menu.GetPay(DateTime.Today.AddDays(-1), "").Tables[0].Rows);
            Assert.Equal(2, LibDal.Menu.GetPay(DateTime.Today, "").Tables[0].Rows.Count);
        }
    }
}
