/*
 * Tests the main program's services, each body running inside a program started by
 * ProgramTests.InProgram, which gets the body's method name, this type and optional extra .config
 * settings. Helpers build settings that point at free loopback ports, pump the message loop, and
 * drive modal dialogs through a Forms timer. That timer closes every other form as a message box
 * and records its caption in ProgramTests.boxes. Bodies share static state: BackUpCommand.Runs
 * collects the runs of the commands loaded from an add-in file written at test time. DemoUser
 * reads the demo user's database row back, so a body can check what a password change stored.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.ChangPwd;
using ICSharpCode.SharpDevelop.Gui;
using Tests.Program;
using static Tests.TestHelpers;
using Xunit;
using LoginForm = ICSharpCode.SharpDevelop.Login.Login;

namespace Tests.Services
{
    /// <summary>
    /// Backup commands for the test's add-in file: each records its owner when it runs.
    /// </summary>
    public class BackUpCommand : AbstractCommand
    {
        /// <summary>
        /// Static and shared by both command classes, so the order of its entries shows the order
        /// in which the service ran them; nothing here clears it except the backup body, before it
        /// loads the add-in file a second time.
        /// </summary>
        public static readonly List<string> Runs = new List<string>();

        public override void Run()
        {
            // Owner is whatever the service handed the command; the backup body's expected entries
            // show strings and booleans alike turned into text by the concatenation, for example
            // "BackUp:True".
            Runs.Add("BackUp:" + Owner);
        }
    }

    public class BackUpConfigCommand : AbstractCommand
    {
        public override void Run()
        {
            // Writes into the same list with its own prefix, so the backup body can tell which
            // command of the add-in a service call reached.
            BackUpCommand.Runs.Add("Config:" + Owner);
        }
    }

    namespace Failing
    {
        /// <summary>
        /// Shares its simple name with the outer BackUpCommand but lives in namespace Failing, so
        /// the add-in file can name it as Tests.Services.Failing.BackUpCommand; its Run always
        /// throws, giving the backup body a command that fails.
        /// </summary>
        public class BackUpCommand : AbstractCommand
        {
            public override void Run()
            {
                throw new IOException("backup folder missing");
            }
        }
    }

    /// <summary>
    /// The services of the main program, each run in a started program of its own
    /// (<see cref="ProgramTests.InProgram"/>).
    /// </summary>
    public class ServicesTests
    {
        /// <summary>
        /// The body is named by a static method of this type; an empty settings string adds no
        /// entries to the program's configuration.
        /// </summary>
        static void InProgram(string body, string settings = "")
        {
            ProgramTests.InProgram(body, null, typeof(ServicesTests), settings);
        }

        /// <summary>
        /// A setting of the program's .config.
        /// </summary>
        static string Setting(string key, string value)
        {
            // Builds the appSettings element by plain concatenation; for example Setting("a", "b")
            // gives <add key="a" value="b" />.
            return "<add key=\"" + key + "\" value=\"" + value + "\" />";
        }

        static string UpdateHostSetting()
        {
            // The value is a loopback http address ending in a slash; StartUpdateHost reads this
            // same setting back through ConfigurationManager, so its server listens where the
            // program looks.
            return Setting("UpdateHost", "http://127.0.0.1:" + FreePort() + "/");
        }

        /// <summary>
        /// The time server setting, a port of this machine no one listens at (until a test does).
        /// </summary>
        static string TimeServerSetting()
        {
            // Unlike the update host, this value is host and port with no scheme.
            return Setting("NTPServer", "127.0.0.1:" + FreePort());
        }

        static void Pump(int milliseconds)
        {
            // The condition never holds, so PumpUntil runs for the whole span, processing messages
            // so that timers and flashing buttons get their turns.
            PumpUntil(() => false, TimeSpan.FromMilliseconds(milliseconds));
        }

        /// <summary>
        /// Runs the modal call; while it runs, message boxes are answered with OK (their captions
        /// go to ProgramTests.boxes) and each time the dialog of type T is on top, fill gets it
        /// with the number of the turn.
        /// </summary>
        static R WithDialog<T, R>(Func<R> modal, Action<T, int> fill) where T : Form
        {
            // turn counts the fills handed to the callback; busy stops a second fill from being
            // queued while one is still pending or running.
            int turn = 0;
            bool busy = false;
            // A Forms timer ticks on the UI thread inside the modal call's own message loop, so it
            // can inspect and close forms while modal() is blocked.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                Form[] forms = Application.OpenForms.Cast<Form>().ToArray();
                // Any open form that is not the dialog, the workbench or the login form counts as
                // a message box.
                Form box = forms.FirstOrDefault(f => !(f is T) && !(f is WpfWorkbench) && !(f is LoginForm));
                if (box != null)
                {
                    ProgramTests.boxes.Add(box.Text);
                    box.Close();
                    // Only one form is handled per tick and boxes come first, so the dialog is
                    // filled only on a later tick, once no box is open.
                    return;
                }
                T dialog = forms.OfType<T>().FirstOrDefault();
                if (dialog != null && !busy)
                {
                    // filled outside the tick: a box the dialog shows must find the timer free
                    busy = true;
                    // The value is taken before the increment: the first fill gets 0, the second
                    // 1, and so on.
                    int current = turn++;
                    // busy stays true until fill returns, so a box opened by the click, which the
                    // timer closes in a nested loop, does not lead to a second fill of the
                    // still-open dialog.
                    dialog.BeginInvoke((MethodInvoker)delegate
                    {
                        fill(dialog, current);
                        busy = false;
                    });
                }
            };
            answer.Start();
            try
            {
                return modal();
            }
            finally
            {
                // Disposing stops the timer even when modal throws, so no later code of the body
                // has its forms closed.
                answer.Dispose();
            }
        }

        /// <summary>
        /// Takes name and text in pairs, for example Fill(f, "a", "x", "b", "y") sets control a to
        /// x and b to y; Find searches all nested controls and the first match is used, so a
        /// missing name throws.
        /// </summary>
        static void Fill(Form form, params string[] nameAndText)
        {
            for (int i = 0; i < nameAndText.Length; i += 2)
            {
                form.Controls.Find(nameAndText[i], true)[0].Text = nameAndText[i + 1];
            }
        }

        /// <summary>
        /// PerformClick raises the button's Click as a user's click would; the cast throws if the
        /// named control is not a Button.
        /// </summary>
        static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true)[0]).PerformClick();
        }

        /// <summary>
        /// Each Fact only passes the body's name and any settings on; the assertions run in the
        /// started program.
        /// </summary>
        [Fact]
        public void NoticesFlashTheirToolbarButtonsAndUndoRedoSwitchesThem() => InProgram(nameof(NoticesFlashTheirToolbarButtonsAndUndoRedoSwitchesThemBody));

        static void NoticesFlashTheirToolbarButtonsAndUndoRedoSwitchesThemBody()
        {
            Assert.True(SharpDevelopMain.Start());
            WpfWorkbench workbench = OpenWorkbench();
            // The one tool strip that is not the menu strip; its first item is the task button and
            // its second the message button.
            ToolStrip toolBar = workbench.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
            ToolStripItem task = toolBar.Items[0];
            ToolStripItem message = toolBar.Items[1];
            System.Drawing.Bitmap flash = ResourceService.GetBitmap("Icons.16x16.AboutIcon");
            Assert.Same(ResourceService.GetBitmap("PadIcons.Output"), message.Image);

            // Both notifications are started, so both buttons flash until each is stopped on its
            // own.
            JTMessageService.NotifyNewMessage();
            JTTaskService.NotifyNewTask();
            // the button changes every half second: watch it for up to five seconds
            List<System.Drawing.Image> seen = new List<System.Drawing.Image>();
            // Stops once two different images have been seen, or after 50 rounds of 100 ms; for
            // example, with the Output icon up to about 500 ms and the flash image after, the loop
            // ends near its sixth round.
            for (int i = 0; i < 50 && seen.Distinct().Count() < 2; i++)
            {
                Pump(100);
                seen.Add(message.Image);
            }
            // Contains and Same compare against objects from GetBitmap, so these checks expect the
            // same object for a name on every call.
            Assert.Contains(flash, seen);
            Assert.Contains(ResourceService.GetBitmap("PadIcons.Output"), seen);
            // Stopping the message notification puts its icon back at once, while the task button
            // keeps flashing until its own stop.
            JTMessageService.StopNotifyMessage();
            Assert.Same(ResourceService.GetBitmap("PadIcons.Output"), message.Image);
            JTTaskService.StopNotifyMessage();
            Assert.Same(ResourceService.GetBitmap("PadIcons.TaskList"), task.Image);
            // 600 ms is longer than one half-second step, so a restart of the message flashing
            // would show here.
            Pump(600);
            Assert.Same(ResourceService.GetBitmap("PadIcons.Output"), message.Image);

            // The fifth item is the one UpdateRedoToolbarEnable switches; it starts disabled.
            Assert.False(toolBar.Items[4].Enabled);
            UndoRedoEnableService.UpdateRedoToolbarEnable(true);
            Assert.True(toolBar.Items[4].Enabled);
            UndoRedoEnableService.UpdateRedoToolbarEnable(false);
            Assert.False(toolBar.Items[4].Enabled);
            workbench.Close();
        }

        static DialogResult LogInAgain(LoginForm first, params string[] passwords)
        {
            // the login guards against a second login of the user while the first one lasts
            first.M.ReleaseMutex();
            first.M.Close();
            first.M = new Mutex(true);
            // a new start: no password kept from the first login to log in with
            PersonOptionService.UserInfo = new UserInfo();
            // ProgramTests.LogIn gets the passwords in the given order, so an earlier wrong one
            // can be answered by a box before a later one succeeds.
            return ProgramTests.LogIn(new LoginForm(), "demo", passwords);
        }

        [Fact]
        public void ChangePasswordSavesTheNewPasswordTheNextLoginNeeds() => InProgram(nameof(ChangePasswordSavesTheNewPasswordTheNextLoginNeedsBody));

        static void ChangePasswordSavesTheNewPasswordTheNextLoginNeedsBody()
        {
            Assert.True(SharpDevelopMain.Start());
            LoginForm login = new LoginForm();
            Assert.Equal(DialogResult.OK, ProgramTests.LogIn(login, "demo", "demo123"));
            // A single fill is enough here, so the turn is ignored: the old password, the new one
            // twice, then OK.
            bool changed = WithDialog<ChangePwd, bool>(ChangePwdService.ChangePassWord, (form, turn) =>
            {
                Fill(form, "textOldPwd", "demo123", "textNewPwd", "n3w-pass", "textNewPwd2", "n3w-pass");
                Click(form, "buttonOK");
            });
            Assert.True(changed);
            // A successful change shows no message box.
            Assert.Empty(ProgramTests.boxes);
            Assert.Equal("n3w-pass", PersonOptionService.UserInfo.SecurityPwd);
            // The old password is tried first and refused with one box, then the new one logs in;
            // the next check expects exactly that one box.
            Assert.Equal(DialogResult.OK, LogInAgain(login, "demo123", "n3w-pass"));
            Assert.True(new[] { "系统提示" }.SequenceEqual(ProgramTests.boxes), string.Join(";", ProgramTests.boxes));
        }

        [Fact]
        public void ChangePasswordKeepsThePasswordOnAWrongOldOneOrUnequalNewOnes() => InProgram(nameof(ChangePasswordKeepsThePasswordOnAWrongOldOneOrUnequalNewOnesBody));

        static void ChangePasswordKeepsThePasswordOnAWrongOldOneOrUnequalNewOnesBody()
        {
            // The last checks of this body expect SecurityPwd to be demo123 after this login.
            ProgramTests.StartAndLogIn();
            string stored = DemoUser.Password();
            List<string> oldAfterTurn = new List<string>();
            // Three turns: a wrong old password, then a right old one with unequal new ones, each
            // refused with a box; the third turn cancels, so ChangePassWord returns false.
            bool changed = WithDialog<ChangePwd, bool>(ChangePwdService.ChangePassWord, (form, turn) =>
            {
                if (turn == 0)
                {
                    Fill(form, "textOldPwd", "wrong", "textNewPwd", "x", "textNewPwd2", "x");
                    Click(form, "buttonOK");
                    // The check after the dialog expects this field to be empty again after the
                    // refusal.
                    oldAfterTurn.Add(form.Controls.Find("textOldPwd", true)[0].Text);
                }
                else if (turn == 1)
                {
                    Fill(form, "textOldPwd", "demo123", "textNewPwd", "x", "textNewPwd2", "y");
                    Click(form, "buttonOK");
                    // Despite the list's name, this turn records the second new-password field,
                    // which is also expected to be empty.
                    oldAfterTurn.Add(form.Controls.Find("textNewPwd2", true)[0].Text);
                }
                else
                {
                    Click(form, "buttonCancel");
                }
            });
            Assert.False(changed);
            // One box for each refused turn and none for the cancel.
            Assert.Equal(new[] { "系统提示", "系统提示" }, ProgramTests.boxes);
            Assert.Equal(new[] { "", "" }, oldAfterTurn);
            // Both the stored row and the in-memory user keep the password used before the dialog
            // opened.
            Assert.Equal(stored, DemoUser.Password());
            Assert.Equal("demo123", PersonOptionService.UserInfo.SecurityPwd);
        }

        [Fact]
        public void GotoChangePasswordOpensTheUsersPageInTheBrowserView() => InProgram(nameof(GotoChangePasswordOpensTheUsersPageInTheBrowserViewBody));

        static void GotoChangePasswordOpensTheUsersPageInTheBrowserViewBody()
        {
            ProgramTests.StartAndLogIn();
            WpfWorkbench workbench = OpenWorkbench();
            PersonOptionService.GotoChangePassword();
            // The session comes from the demo user's row, which the login is expected to have
            // filled.
            string session = DemoUser.Row()["Session_ID"].ToString();
            Assert.NotEqual("", session);
            BrowserView view = (BrowserView)workbench.ViewContentCollection.Single();
            // The page address carries the session of the row as its Session_ID query value.
            Assert.Equal("http://127.0.0.1/general/system/settings/user/changepwd.aspx?Session_ID=" + session, view.Address);
            // the same session again, in the view already open
            PersonOptionService.GotoChangePassword();
            Assert.Same(view, workbench.ViewContentCollection.Single());

            // home:// opens a file of the program's root; a missing one is reported
            WithDialog<ChangePwd, bool>(() => { WebBrowseService.OpenSite("home://Doc/none.html"); return true; }, (form, turn) => { });
            Assert.Single(ProgramTests.boxes);
            // The missing file opens no view, so the browser view stays the only one.
            Assert.Single(workbench.ViewContentCollection);
            workbench.Close();
        }

        [Fact]
        public void VersionCheckAgainstTheDatabaseListsTheAddInsToUpdate() => InProgram(nameof(VersionCheckAgainstTheDatabaseListsTheAddInsToUpdateBody));

        static void VersionCheckAgainstTheDatabaseListsTheAddInsToUpdateBody()
        {
            ProgramTests.StartAndLogIn();
            // With the version the program starts with, neither check reports anything to update.
            Assert.False(CheckVersionService.GetNew());
            Assert.False(CheckVersionService.FindNewVersion());

            PersonOptionService.AppVersion = "17.8.1.0";
            // Setting AppVersion lower than the version GetNew compares with makes it report a
            // newer one.
            Assert.True(CheckVersionService.GetNew());
            // After this change to the tblSoft row named ShareDevelop, FindNewVersion finds an
            // add-in to update.
            JsmSoapService.PubData.JsmService.UpdateOneDataInfo("soft_version", "1.0.0.0", "tblSoft", "soft_name", "ShareDevelop");
            Assert.True(CheckVersionService.FindNewVersion());
            string dir = PersonOptionService.configDirectory;
            // The file gets one line per program to update, name and path joined by "||": the core
            // assembly's location for ShareDevelop and SharpDevelop.exe in the config directory
            // for the platform.
            CheckVersionService.WriteUpdateProgramHash(dir, true);
            Assert.Equal(new[]
            {
                "ShareDevelop||" + typeof(AddInTree).Assembly.Location,
                "SharpDevelop平台||" + Path.Combine(dir, "SharpDevelop.exe"),
            }, File.ReadAllLines(Path.Combine(dir, "ProgramUpdateHash.txt")));

            // an add-in the user has no right to is not offered
            PersonOptionService.UserInfo.UserFunction = ",',";
            // With a function list that grants nothing, the same database state yields no update.
            Assert.False(CheckVersionService.FindNewVersion());
        }

        [Fact]
        public void TheVersionFileAndTheUpdateHandOverAreRead() => InProgram(nameof(TheVersionFileAndTheUpdateHandOverAreReadBody));

        static void TheVersionFileAndTheUpdateHandOverAreReadBody()
        {
            ProgramTests.StartAndLogIn();
            string dir = PersonOptionService.configDirectory;
            VersionService.InitAppVersion();
            Assert.Equal("17.8.1.1", PersonOptionService.AppVersion);
            File.WriteAllText(Path.Combine(dir, "ICSharpCode.SharpDevelop.Version.xml"), "<Config><Version>17.9.0.2</Version></Config>");
            VersionService.InitAppVersion();
            Assert.Equal("17.9.0.2", PersonOptionService.AppVersion);

            string handOver = Path.Combine(dir, "ICSharpCode.SharpDevelop.sdlgres.xml");
            // The hand-over file holds an UpdateTag; reading with that tag returns the logged-in
            // user's name, display name and functions and deletes the file.
            new VersionUpdateInfo().WriteUpdateLogin();
            XmlDocument doc = new XmlDocument();
            doc.Load(handOver);
            string tag = doc.SelectSingleNode("/Config/LoginInfo/UpdateTag").InnerText;
            UserInfo user = VersionService.ReadUpdateSuccess(tag);
            Assert.Equal("demo", user.Name);
            Assert.Equal("演示用户", user.Cname);
            Assert.Equal(PersonOptionService.UserInfo.UserFunction, user.UserFunction);
            Assert.False(File.Exists(handOver));

            // another token gets no user, and the hand-over is gone all the same
            new VersionUpdateInfo().WriteUpdateLogin();
            // A tag that does not match returns null and still deletes the file, so the once-valid
            // tag finds nothing afterwards either.
            Assert.Null(VersionService.ReadUpdateSuccess(Guid.NewGuid().ToString()));
            Assert.False(File.Exists(handOver));
            Assert.Null(VersionService.ReadUpdateSuccess(tag));
        }

        static int FreePort()
        {
            // Port 0 lets the system pick a free port; the listener is stopped at once and only
            // the number is kept.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// The update host stand-in with the versions of the platform given as folders, each with
        /// one file, at the program's setting UpdateHost.
        /// </summary>
        static UpdateHost.UpdateServer StartUpdateHost(params string[] versions)
        {
            // Versions go under updates, beside the config directory, as
            // SDPlatform/<version>/SharpDevelop.exe holding "build <version>", so a download can
            // be matched to its folder by its text.
            string folder = Path.Combine(PersonOptionService.configDirectory, "..", "updates");
            foreach (string version in versions)
            {
                string dir = Path.Combine(folder, "SDPlatform", version);
                Directory.CreateDirectory(dir);
                File.WriteAllText(Path.Combine(dir, "SharpDevelop.exe"), "build " + version);
            }
            // The server listens at the UpdateHost setting, so only bodies run with
            // UpdateHostSetting have one to reach; it is disposable and the bodies dispose it with
            // using.
            UpdateHost.UpdateServer server = new UpdateHost.UpdateServer(ConfigurationManager.AppSettings["UpdateHost"], folder);
            server.Start();
            return server;
        }

        [Fact]
        public void UpdateCheckReportsTheHostsNewerVersionAndListsItsFiles() => InProgram(nameof(UpdateCheckReportsTheHostsNewerVersionAndListsItsFilesBody), UpdateHostSetting());

        static void UpdateCheckReportsTheHostsNewerVersionAndListsItsFilesBody()
        {
            ProgramTests.StartAndLogIn();
            using (StartUpdateHost("17.8.1.1", "17.9.0.2"))
            {
                VersionUpdateInfo update = new VersionUpdateInfo();
                update.CheckAppVersion();
                Assert.Equal("17.9.0.2", update.UpdateInfo["Version"]);
                // The returned name picks the file under UpdateTool: a version tag line, then one
                // name||url line for each file of the version.
                string name = update.WriteUpdateHash();
                string[] lines = File.ReadAllLines(Path.Combine(PersonOptionService.configDirectory, "UpdateTool", name + ".txt"));
                Assert.Equal(2, lines.Length);
                Assert.Equal("AppVersionTag:17.9.0.2", lines[0]);
                // The url is everything after the first "||", so the next check only confirms that
                // the file name comes before it.
                string url = lines[1].Substring(lines[1].IndexOf("||") + 2);
                Assert.Equal("SharpDevelop.exe||" + url, lines[1]);

                string local = Path.Combine(PersonOptionService.configDirectory, "download", "SharpDevelop.exe");
                // DeownloadFile, named as it stands, saves to the local path; the text read back
                // names the newest version's folder.
                Assert.True(new AjaxServer().DeownloadFile(local, url));
                Assert.Equal("build 17.9.0.2", File.ReadAllText(local));
                // Swaps the file path in the update url for the AJAX page of the same host; the
                // reply is expected to contain the version as a quoted "Version" pair.
                Assert.Contains("\"Version\":\"17.9.0.2\"", HttpsPost.PostUrl(update.UpdateInfo["Url"].Replace("files/SDPlatform/17.9.0.2/SharpDevelop.exe", "AJAX/UpdateVer.aspx?softName=SDPlatform"), "softRole=demo"));
            }
        }

        [Fact]
        public void UpdateCheckFindsNothingWhenUpToDateOrTheHostIsDown() => InProgram(nameof(UpdateCheckFindsNothingWhenUpToDateOrTheHostIsDownBody), UpdateHostSetting());

        static void UpdateCheckFindsNothingWhenUpToDateOrTheHostIsDownBody()
        {
            ProgramTests.StartAndLogIn();
            VersionUpdateInfo update = new VersionUpdateInfo();
            using (StartUpdateHost("17.8.1.0", "17.8.1.1"))
            {
                update.CheckAppVersion();
                Assert.Null(update.UpdateInfo);
                Assert.Equal("", update.WriteUpdateHash());
            }
            // After the using block the server is disposed and nothing listens; the check leaves
            // UpdateInfo null and Ajax answers with text containing Error.
            update.CheckAppVersion();
            Assert.Null(update.UpdateInfo);
            Assert.Contains("Error", new AjaxServer().Ajax(ConfigurationManager.AppSettings["UpdateHost"]));
        }

        [Fact]
        public void BackUpServiceRunsTheAutoStartCommandsAndReportsCompletion() => InProgram(nameof(BackUpServiceRunsTheAutoStartCommandsAndReportsCompletionBody));

        static void BackUpServiceRunsTheAutoStartCommandsAndReportsCompletionBody()
        {
            Assert.True(SharpDevelopMain.Start());
            // the shipped add-in file has no backup commands
            BackUpService.AddBackUpTask("nothing");
            Assert.Empty(BackUpCommand.Runs);

            string file = Path.Combine(PersonOptionService.configDirectory, "BackUp.addin");
            // The add-in imports the test assembly and puts both commands under
            // /Workspace/AutoStartLoaded, BackUp first and Config second.
            File.WriteAllText(file, "<AddIn name=\"BackUp\"><Runtime><Import assembly=\"" + typeof(BackUpCommand).Assembly.GetName().Name + "\" /></Runtime>" +
                "<Path name=\"/Workspace/AutoStartLoaded\"><Class id=\"BackUp\" class=\"Tests.Services.BackUpCommand\" />" +
                "<Class id=\"Config\" class=\"Tests.Services.BackUpConfigCommand\" /></Path></AddIn>");
            AddInTree.Load(file);
            BackUpService.AddBackUpTask("{user-guid}");
            BackUpService.StartBackUpTask();
            BackUpService.StopBackUpTask();
            BackUpService.AddBackUpDir("D:\\backup");
            // Four calls give four entries, so each call runs one command picked by its id: the
            // task text, true and false reach BackUp as owner, and the folder reaches Config.
            Assert.Equal(new[] { "BackUp:{user-guid}", "BackUp:True", "BackUp:False", "Config:D:\\backup" }, BackUpCommand.Runs);

            int completed = 0;
            // The handler is removed before the second CompleteBackUp, so only the first raises it
            // and completed ends at 1.
            BackUpService.BackUpState done = () => completed++;
            BackUpService.BackUpCompleteEvent += done;
            BackUpService.CompleteBackUp();
            BackUpService.BackUpCompleteEvent -= done;
            BackUpService.CompleteBackUp();
            Assert.Equal(1, completed);

            // a failing command is reported and the others still run
            File.WriteAllText(file, File.ReadAllText(file).Replace("name=\"BackUp\"", "name=\"Failing\"")
                .Replace("<Class id=\"BackUp\" class=\"Tests.Services.BackUpCommand\" />", "<Class id=\"Fails\" class=\"Tests.Services.Failing.BackUpCommand\" /><Class id=\"BackUp\" class=\"Tests.Services.BackUpCommand\" />"));
            // The rewritten file is an add-in named Failing with the throwing command ahead of
            // another BackUp; the first add-in stays loaded too.
            AddInTree.Load(file);
            BackUpCommand.Runs.Clear();
            WithDialog<ChangePwd, bool>(() => { BackUpService.AddBackUpTask("again"); return true; }, (form, turn) => { });
            Assert.Single(ProgramTests.boxes);
            // One box reports the thrown IOException, and BackUp runs twice: once from each loaded
            // add-in, so the failure did not stop the other commands.
            Assert.Equal(new[] { "BackUp:again", "BackUp:again" }, BackUpCommand.Runs);
        }

        [Fact]
        public void ALicenceTheProgramDidNotIssueIsRefused() => InProgram(nameof(ALicenceTheProgramDidNotIssueIsRefusedBody), TimeServerSetting());

        static void ALicenceTheProgramDidNotIssueIsRefusedBody()
        {
            Assert.True(SharpDevelopMain.Start());
            // A freshly started program has no registration information.
            Assert.Null(Information.GetRegisterInformation());
            // Text encrypted with some other key is refused, and so is a null Information.
            Assert.False(Information.CheckRegister(AES.Encrypt("forged\\tlicence\\ttext", "a key of its own")));
            Assert.False(Information.CheckRegister((Information)null));

            Information info = new Information();
            info.Uuid = Tool.GetUUID();
            // The machine's own id with an end date already past is refused.
            info.RegDate = DateTime.Now.AddDays(-2).ToString();
            info.EndDate = DateTime.Now.AddDays(-1).ToString();
            Assert.False(Information.CheckRegister(info));
            // RegType 2 is refused even with a future end date; RegType 0 with an id encrypted
            // from another machine's text is refused too.
            info.RegType = "2";
            info.EndDate = DateTime.Now.AddDays(1).ToString();
            Assert.False(Information.CheckRegister(info));
            info.RegType = "0";
            info.Uuid = AES.Encrypt("another-machine", AES.sha1);
            Assert.False(Information.CheckRegister(info));
        }

        [Fact]
        public void DataServiceLoginRecordsAndNameHistory() => InProgram(nameof(DataServiceLoginRecordsAndNameHistoryBody));

        static void DataServiceLoginRecordsAndNameHistoryBody()
        {
            // the data service cannot be loaded before its database exists
            Assert.False(SoapService.LoadLoginSoapFirst());
            // Once the program has started, the same call succeeds.
            Assert.True(SharpDevelopMain.Start());
            Assert.True(SoapService.LoadLoginSoapFirst());

            // Eleven records, then user5 again: the list keeps the eight newest, and a repeated
            // name moves to the end with its new password, giving user4, user6 to user11, user5.
            for (int i = 1; i <= 11; i++)
            {
                LoginRecordInfo record = new LoginRecordInfo();
                record.Name = "user" + i;
                record.Pwd = "pwd" + i;
                record.JsmxId = "id" + i;
                record.CName = "用户" + i;
                LoginRecordService.WriteXml(record);
            }
            LoginRecordInfo again = new LoginRecordInfo();
            again.Name = "user5";
            again.Pwd = "new";
            LoginRecordService.WriteXml(again);
            List<LoginRecordInfo> records = LoginRecordService.ReadXml();
            Assert.Equal(new[] { "user4", "user6", "user7", "user8", "user9", "user10", "user11", "user5" }, records.Select(r => r.Name));
            // The record written first for user4 keeps its display name.
            Assert.Equal("用户4", records[0].CName);
            Assert.Equal("new", records.Last().Pwd);

            ICSharpCode.SharpDevelop.Login.ReadName_XML names = new ICSharpCode.SharpDevelop.Login.ReadName_XML();
            // The name history works the same way: ten names keep name3 to name10, and writing
            // name3 again moves it last.
            for (int i = 1; i <= 10; i++)
            {
                names.WriteXml("name" + i, "File");
            }
            names.WriteXml("name3", "File");
            ComboBox combo = new ComboBox();
            names.ReadXml(combo, "File");
            Assert.Equal(new[] { "name4", "name5", "name6", "name7", "name8", "name9", "name10", "name3" }, combo.Items.Cast<string>());

            LoginForm.LoginUserName = "demo";
            // The true argument gives the contact store of the current LoginUserName.
            ICSharpCode.SharpDevelop.Login.ReadName_XML contacts = new ICSharpCode.SharpDevelop.Login.ReadName_XML(true);
            UserInfo friend = new UserInfo();
            friend.Name = "li";
            friend.Cname = "李华";
            friend.MyM = "签名";
            friend.Ly = "留言";
            Assert.True(contacts.WriteXmlContact(friend, "File"));
            // Writing the same contact a second time returns false and adds nothing.
            Assert.False(contacts.WriteXmlContact(friend, "File"));
            List<UserInfo> list = new List<UserInfo>();
            contacts.ReadXmlContact(list, "File");
            Assert.Equal("李华", list.Single().Cname);
            Assert.Equal("留言", list.Single().Ly);
            // Constructing the contact store again empties the current user's contacts, so the
            // next read finds none.
            new ICSharpCode.SharpDevelop.Login.ReadName_XML(true);
            list.Clear();
            contacts.ReadXmlContact(list, "File");
            Assert.Empty(list);

            // a second user on the same machine keeps contacts of their own
            LoginForm.LoginUserName = "li";
            // Under another login name the same contact is new again, and the read shows only that
            // one, since the list was emptied before.
            Assert.True(contacts.WriteXmlContact(friend, "File"));
            contacts.ReadXmlContact(list, "File");
            Assert.Equal("李华", list.Single().Cname);
        }

        [Fact]
        public void PadCommandsBringTheirPadsToTheFront() => InProgram(nameof(PadCommandsBringTheirPadsToTheFrontBody));

        static void PadCommandsBringTheirPadsToTheFrontBody()
        {
            Assert.True(SharpDevelopMain.Start());
            WpfWorkbench workbench = OpenWorkbench();
            // Showing a view gives the property pad an object to select.
            TestView view = new TestView();
            view.TitleName = "页面";
            workbench.ShowView(view);
            PadDescriptor properties = workbench.PadContentCollection.Single(p => p.Class == "ICSharpCode.SharpDevelop.Gui.PropertyPad");
            PadDescriptor tools = workbench.PadContentCollection.Single(p => p.Class == "ICSharpCode.SharpDevelop.Gui.ToolsPad");
            // The pads share one TabControl, two parents above each pad's content.
            TabControl padTabs = (TabControl)tools.PadContent.Parent.Parent;
            ToolStripMenuItem viewMenu = (ToolStripMenuItem)workbench.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "视图");

            // Menu items are found by their text; clicking the property item selects its tab and
            // puts the view's control in the grid.
            viewMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "属性").PerformClick();
            Assert.Same(properties.PadContent.Parent, padTabs.SelectedTab);
            Assert.Same(view.Control, ((PropertyGrid)properties.PadContent).SelectedObject);
            viewMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "工具箱").PerformClick();
            Assert.Same(tools.PadContent.Parent, padTabs.SelectedTab);
            // The tool pad is a ListBox of Types, and Button is expected among them.
            Assert.Contains(typeof(Button), ((ListBox)tools.PadContent).Items.Cast<Type>());

            // the property pad's edits reach the subscribers of PropertySetingService
            List<object> changed = new List<object>();
            PropertySetingService.ProperyValueChanged += (s, e) => changed.Add(s);
            // OnPropertyValueChanged is protected, so reflection raises the grid's event without
            // an edit; the subscriber is expected to get the grid as sender.
            typeof(PropertyGrid).GetMethod("OnPropertyValueChanged", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .Invoke(properties.PadContent, new object[] { new PropertyValueChangedEventArgs(null, "old") });
            Assert.Equal(new object[] { properties.PadContent }, changed);
            workbench.Close();
        }
    }

    /// <summary>
    /// The demo user's row of UserMng.
    /// </summary>
    static class DemoUser
    {
        public static DataRow Row()
        {
            // Takes the first row of the SQL table whose login column is demo; a missing table or
            // row throws.
            return JsmSoapService.PubData.JsmService.GetDataInfo("UserMng", "登录名", "demo", "UserMng_ID").Tables["SQL"].Rows[0];
        }

        public static string Password()
        {
            // The password column as text, read again after each change to compare with the stored
            // value.
            return Row()["密码"].ToString();
        }
    }
}
