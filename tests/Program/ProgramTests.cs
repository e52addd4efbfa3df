/*
 * Runs the program's start, login, workbench, option file and closing, each test in a fresh
 * application domain. InProgram writes a temporary program.config whose appSettings point the
 * database, config folder and servers into a new temp folder. It then creates the domain with that
 * config and calls a private static body method there through Runner, which sends back an
 * exception's text. Inside the domain, LogIn fills in and submits the login form from its Shown
 * event while timers close other forms and record their captions in boxes. Static fields such as
 * boxes and loggedIn are per domain, so each test starts with them empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui;
using Xunit;
using static Tests.TestHelpers;
using LoginForm = ICSharpCode.SharpDevelop.Login.Login;

namespace Tests.Program
{
    /// <summary>
    /// A pad for the workbench test.
    /// </summary>
    public class TestPad : UserControl
    {
    }

    /// <summary>
    /// A view whose control is just a label, enough for ShowView to put it in a tab.
    /// </summary>
    public class TestView : AbstractViewContentWithoutFile
    {
        readonly Label label = new Label();

        public override Control Control
        {
            get { return label; }
        }
    }

    /// <summary>
    /// Each test runs the program's start in an application domain of its own, with its own
    /// .config (settings pointing at a fresh folder) and the program's static state fresh.
    /// </summary>
    public class ProgramTests
    {
        /// <summary>
        /// Runs a static method of this class in the program's domain and gives back the failure.
        /// </summary>
        public class Runner : MarshalByRefObject
        {
            public string Run(string type, string method)
            {
                try
                {
                    // Only private or internal static methods are found, which is what the body
                    // methods are. An assertion failing in the body arrives wrapped in
                    // TargetInvocationException, and its inner text becomes the failure message.
                    // Any other exception, such as one from an unknown type, crosses back to the
                    // caller.
                    Type.GetType(type).GetMethod(method, System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).Invoke(null, null);
                    return null;
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    return e.InnerException.ToString();
                }
                finally
                {
                    // the login's guard against a second login of the user lasts as long as the
                    // process; give it up so the next test can log in
                    foreach (LoginForm login in loggedIn)
                    {
                        // Runner runs inside the program's domain, so loggedIn here is that
                        // domain's list of full logins.
                        login.M.ReleaseMutex();
                        login.M.Close();
                    }
                }
            }
        }

        internal static void InProgram(string body, string optionsXml = null, Type type = null, string settings = "")
        {
            // A GUID-named folder keeps each test's database and options apart from every other
            // run.
            string dir = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
            string configDir = Path.Combine(dir, "config");
            Directory.CreateDirectory(configDir);
            if (optionsXml != null)
            {
                // The options are written as UTF-8 without a byte-order mark under the name the
                // service looks for.
                File.WriteAllText(Path.Combine(configDir, PersonOptionService.configName), optionsXml, new UTF8Encoding(false));
            }
            string config = Path.Combine(dir, "program.config");
            // settings is inserted raw into appSettings, so a test can add keys after the fixed
            // ones.
            File.WriteAllText(config, "<?xml version=\"1.0\" encoding=\"utf-8\"?><configuration><appSettings>" +
                "<add key=\"DatabaseFile\" value=\"" + Path.Combine(dir, "program.db3") + "\" />" +
                "<add key=\"AddInFile\" value=\"ShareDevelop.addin\" />" +
                "<add key=\"ResourceDirectory\" value=\"resources\" />" +
                "<add key=\"ConfigDirectory\" value=\"" + configDir + "\" />" +
                "<add key=\"ServerIP\" value=\"127.0.0.1\" /><add key=\"HTTPIP\" value=\"http://127.0.0.1/\" /><add key=\"TCPIP\" value=\"127.0.0.1\" />" + settings +
                "</appSettings></configuration>");
            AppDomainSetup setup = new AppDomainSetup();
            // The test's own base directory lets the new domain load the same assemblies, while
            // ConfigurationFile makes its configuration come from the file just written.
            setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
            setup.ConfigurationFile = config;
            AppDomain domain = AppDomain.CreateDomain("program", null, setup);
            try
            {
                Runner runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
                string failure = runner.Run((type ?? typeof(ProgramTests)).AssemblyQualifiedName, body);
                // A null result passes; otherwise the body's exception text is shown as the
                // failure.
                Assert.True(failure == null, failure);
            }
            finally
            {
                // Unloading drops all of the program's static state; the temp folder is left on
                // disk.
                AppDomain.Unload(domain);
            }
        }

        /// <summary>
        /// Captions of the message boxes the program showed (each is answered with OK).
        /// </summary>
        internal static readonly List<string> boxes = new List<string>();

        /// <summary>
        /// Full logins whose mutex Runner gives up at the end of the test.
        /// </summary>
        static readonly List<LoginForm> loggedIn = new List<LoginForm>();

        /// <summary>
        /// Shows the login and, once it is on screen, enters the name and each password in turn
        /// as a user does, then gives back how the dialog ended.
        /// </summary>
        internal static DialogResult LogIn(LoginForm login, string user, params string[] passwords)
        {
            Timer answer = new Timer();
            answer.Interval = 100;
            // Every form other than the login is recorded and closed, for example the 系统提示 box
            // shown for a wrong password.
            answer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToArray())
                {
                    if (form != login)
                    {
                        boxes.Add(form.Text);
                        form.Close();
                    }
                }
            };
            // The entries are made from Shown, inside the login's own modal loop, so the timer
            // ticks while each button click shows its boxes.
            login.Shown += delegate
            {
                answer.Start();
                foreach (string password in passwords)
                {
                    if (user != null)
                    {
                        // A null user leaves the form's own name, as a re-validation does.
                        login.Controls.Find("comboBox1", true)[0].Text = user;
                    }
                    login.Controls.Find("textBox1", true)[0].Text = password;
                    ((Button)login.Controls.Find("buttonXP3", true)[0]).PerformClick();
                }
                if (login.DialogResult != DialogResult.OK)
                {
                    // Closing a modal form that has no OK result ends ShowDialog with Cancel.
                    login.Close();
                }
            };
            DialogResult result = login.ShowDialog();
            answer.Dispose();
            // Re-validations are not kept, so only full logins have their mutex released.
            if (result == DialogResult.OK && !login.OnlyValid)
            {
                loggedIn.Add(login);
            }
            return result;
        }

        internal static void StartAndLogIn()
        {
            Assert.True(SharpDevelopMain.Start());
            // The captions of any boxes seen go into the failure message.
            Assert.True(DialogResult.OK == LogIn(new LoginForm(), "demo", "demo123"), string.Join(";", boxes));
        }

        [Fact]
        public void StartRefusesAWrongPasswordThenOpensTheWorkbenchWithEveryCommand() => InProgram(nameof(StartRefusesAWrongPasswordThenOpensTheWorkbenchWithEveryCommandBody));

        static void StartRefusesAWrongPasswordThenOpensTheWorkbenchWithEveryCommandBody()
        {
            Assert.True(SharpDevelopMain.Start());
            LoginForm login = new LoginForm();
            Assert.Equal(DialogResult.OK, LogIn(login, "demo", "wrong", "demo123"));
            Assert.Equal(new[] { "系统提示" }, boxes);
            DataTable log = JsmSoapService.PubData.JsmService.GetDataInfo("SysLog", "登录名", "demo", "操作时间").Tables[0];
            // The log, ordered by 操作时间, holds the failed attempt before the successful one.
            Assert.Equal(new[] { "登陆失败", "登陆成功" }, log.Rows.Cast<DataRow>().Select(r => r["操作结果"].ToString()));

            WpfWorkbench workbench = new WpfWorkbench();
            WorkbenchSingleton.Workbench = workbench;
            List<string> labels = new List<string>();
            List<string> classes = new List<string>();
            CollectMenu(AddInTree.GetTreeNode(WpfWorkbench.MainMenuPath), classes);
            CollectTexts(workbench.MainMenuStrip.Items, labels);
            Assert.Contains("餐台管理", labels);
            Assert.Contains("做法设置", labels);
            Assert.Contains("左对齐", labels);
            // Every ToolStripMenuItem at any depth is counted once, 50 in all.
            Assert.Equal(5 + 12 + 6 + 21 + 3 + 3, labels.Count);
            // every command class of the program is on the main menu (the WPF converter's type
            // cannot load here, there is no WPF)
            Type[] types;
            try
            {
                types = typeof(SharpDevelopMain).Assembly.GetTypes();
            }
            catch (System.Reflection.ReflectionTypeLoadException e)
            {
                // When a type fails to load, GetTypes throws, and the exception's Types array
                // holds null in place of each failed type; the rest are kept.
                types = e.Types.Where(t => t != null).ToArray();
            }
            foreach (Type type in types.Where(t => typeof(ICommand).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface))
            {
                Assert.Contains(type.FullName, classes);
            }
            // MenuStrip derives from ToolStrip, so it is excluded to find the single toolbar.
            ToolStrip toolBar = workbench.Controls.OfType<ToolStrip>().Single(t => !(t is MenuStrip));
            Assert.Equal(new[] { "任务", "消息", "", "撤销", "重做" }, toolBar.Items.Cast<ToolStripItem>().Select(i => i.Text));
            // a button without a command class does nothing on click
            Timer closer = new Timer();
            closer.Interval = 100;
            closer.Tick += delegate
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    boxes.Add(box.Text);
                    box.Close();
                }
            };
            closer.Start();
            toolBar.Items[0].PerformClick();
            closer.Dispose();
            // boxes still holds only the login's box, so the click opened nothing.
            Assert.Equal(new[] { "系统提示" }, boxes);
            // Undo, item 3, starts disabled until the service enables it.
            Assert.False(toolBar.Items[3].Enabled);
            UndoRedoEnableService.UpdateUndoToolbarEnable(true);
            Assert.True(toolBar.Items[3].Enabled);
        }

        static void CollectMenu(AddInTreeNode node, List<string> classes)
        {
            foreach (Codon codon in node.Codons)
            {
                // Only codons with a class attribute name a command; separators and submenus
                // without one are skipped.
                if (codon.Properties.Contains("class"))
                {
                    classes.Add(codon.Properties["class"]);
                }
            }
            foreach (AddInTreeNode child in node.ChildNodes.Values)
            {
                CollectMenu(child, classes);
            }
        }

        static void CollectTexts(ToolStripItemCollection items, List<string> labels)
        {
            foreach (ToolStripItem item in items)
            {
                // Separators are not menu items, so they are neither counted nor searched.
                if (item is ToolStripMenuItem)
                {
                    labels.Add(item.Text);
                    CollectTexts(((ToolStripMenuItem)item).DropDownItems, labels);
                }
            }
        }

        [Fact]
        public void WorkbenchShowsViewsAsTabsAndPadsInThePadPanel() => InProgram(nameof(WorkbenchShowsViewsAsTabsAndPadsInThePadPanelBody));

        static void WorkbenchShowsViewsAsTabsAndPadsInThePadPanelBody()
        {
            Assert.True(SharpDevelopMain.Start());
            string pads = Path.Combine(PersonOptionService.configDirectory, "Pads.addin");
            // The add-in imports this test assembly so its pad class can be created, and registers
            // a pad under the workbench's pad path.
            File.WriteAllText(pads, "<AddIn name=\"Pads\"><Runtime><Import assembly=\"" + typeof(TestPad).Assembly.GetName().Name + "\" /></Runtime>" +
                "<Path name=\"" + WpfWorkbench.PadsPath + "\"><Pad id=\"Test\" class=\"Tests.Program.TestPad\" title=\"${res:MainMenu.View.Tools}\" /></Path></AddIn>");
            AddInTree.Load(pads);
            WpfWorkbench workbench = new WpfWorkbench();
            WorkbenchSingleton.Workbench = workbench;
            workbench.Show();

            PadDescriptor pad = workbench.PadContentCollection.Single(p => p.Class == "Tests.Program.TestPad");
            Assert.Equal("Tests.Program.TestPad", pad.Class);
            Assert.IsType<TestPad>(pad.PadContent);
            // The pad's title resource resolves to 工具箱, which is shown as the tab text of the page
            // that holds the pad.
            Assert.Equal("工具箱", ((TabPage)pad.PadContent.Parent).Text);
            Assert.True(pad.PadContent.Parent.Parent.Visible);

            TestView first = new TestView();
            first.TitleName = "一";
            TestView second = new TestView();
            second.TitleName = "二";
            workbench.ShowView(first);
            workbench.ShowView(second);
            Assert.Equal(new IViewContent[] { first, second }, workbench.ViewContentCollection);
            // The view shown last becomes the active window.
            Assert.Same(second, workbench.ActiveWorkbenchWindow.ViewContents.Single());
            first.WorkbenchWindow.SelectWindow();
            Assert.Same(first.WorkbenchWindow, workbench.ActiveWorkbenchWindow);
            // Each view's window is a TabPage titled with the view's TitleName.
            Assert.Equal("一", ((TabPage)first.WorkbenchWindow).Text);
            workbench.NotifyTrayIcon("消息", "你有新的消息，请到消息窗口查看");
            // The tray notice must only not throw; Close then ends the workbench.
            workbench.Close();
        }

        [Fact]
        public void LoginFillsTheUserProfileFromTheDatabase() => InProgram(nameof(LoginFillsTheUserProfileFromTheDatabaseBody));

        static void LoginFillsTheUserProfileFromTheDatabaseBody()
        {
            StartAndLogIn();
            UserInfo user = PersonOptionService.UserInfo;
            Assert.Equal("demo", user.Name);
            Assert.Equal("演示用户", user.Cname);
            Assert.Equal("信息中心", user.department);
            Assert.Equal("系统管理员", user.UserRole);
            // Every value here comes from the seeded demo user.
            Assert.Equal(1, user.Mj);
            Assert.True(user.isSendMsg && user.isSendFile && user.isMenu && user.isChangeTheme);
            Assert.Equal("demo123", user.SecurityPwd);
            Assert.Equal(30, PersonOptionService.ValidTime);
            DataRow row = JsmSoapService.PubData.JsmService.GetDataInfo("UserMng", "登录名", "demo", "UserMng_ID").Tables[0].Rows[0];
            // The login stores the user's address in the user table's IM_IP column.
            Assert.Equal(user.Ip, row["IM_IP"]);
            // The host matches the TCPIP setting InProgram wrote.
            Assert.Equal("net.tcp://127.0.0.1:10000/IM/JTService/JTService", JsmSoapService.JTInstace.Channel.Address.ToString());
        }

        [Fact]
        public void AMissingUserIsRefusedAndHasAnEmptyProfile() => InProgram(nameof(AMissingUserIsRefusedAndHasAnEmptyProfileBody));

        static void AMissingUserIsRefusedAndHasAnEmptyProfileBody()
        {
            Assert.True(SharpDevelopMain.Start());
            Assert.Equal(DialogResult.Cancel, LogIn(new LoginForm(), "nobody", "demo123"));
            Assert.Equal(new[] { "系统提示" }, boxes);
            // A refused login leaves the service's profile without a name.
            Assert.Null(PersonOptionService.UserInfo.Name);

            UserInfo nobody = new UserInfo("nobody");
            Assert.Equal("nobody", nobody.Name);
            // A profile of a missing user keeps its name, with the other fields unset or false.
            Assert.Null(nobody.Cname);
            Assert.Equal(",',", nobody.UserFunction);
            Assert.False(nobody.isSendMsg || nobody.isMenu);
        }

        const string PlainOptions = "<root MyFontName=\"黑体\" MyFontSize=\"大\" AutoStart=\"True\" LoginName=\"demo\" JsmSoftPath=\"D:\\soft\">" +
            "<ColorOption AuditBackColor_TGSH=\"-16711936\" AuditForeColor_WTG=\"abc\" />个人选项配置</root>";

        [Fact]
        public void APlainOptionsFileIsLoadedAtStartAndWrittenBackEncrypted() => InProgram(nameof(APlainOptionsFileIsLoadedAtStartAndWrittenBackEncryptedBody), PlainOptions);

        static void APlainOptionsFileIsLoadedAtStartAndWrittenBackEncryptedBody()
        {
            Assert.True(SharpDevelopMain.Start());
            Assert.Equal("黑体", PersonOptionService.MyFontName);
            // The font size 大 maps to 18 points.
            Assert.Equal(18f, PersonOptionService.SetFontSize);
            // Repeated reads of MyFont give back the same font object.
            Assert.Same(PersonOptionService.MyFont, PersonOptionService.MyFont);
            Assert.True(PersonOptionService.AutoStart);
            Assert.Equal("demo", PersonOptionService.LoginName);
            Assert.Equal(@"D:\soft", PersonOptionService.JsmSoftPath);
            Assert.Equal(-16711936, PersonOptionService.AuditBackColor_TGSH.ToArgb());
            Assert.Equal(System.Drawing.Color.Red.ToArgb(), PersonOptionService.AuditForeColor_WTG.ToArgb());
            byte[] file = File.ReadAllBytes(PersonOptionService.ConfigPath);
            // After start the file begins with this ASCII header and no longer holds the attribute
            // names as text.
            Assert.Equal("JSM120901", Encoding.ASCII.GetString(file, 0, 9));
            Assert.DoesNotContain("MyFontName", Encoding.UTF8.GetString(file));
        }

        [Fact]
        public void AnEncryptedOptionsFileKeepsTheSavedOptions() => InProgram(nameof(AnEncryptedOptionsFileKeepsTheSavedOptionsBody), PlainOptions);

        static void AnEncryptedOptionsFileKeepsTheSavedOptionsBody()
        {
            StartAndLogIn();
            PersonOptionService.MyFontSize = "中";
            PersonOptionService.AutoStart = false;
            PersonOptionService.SaveOption();
            // The in-memory values are scrambled before LoadOption, so the asserts can only pass
            // if the values were read back from the file.
            PersonOptionService.MyFontSize = "";
            PersonOptionService.AutoStart = true;
            PersonOptionService.LoadOption();
            // The size 中 maps to 12 points, and the colour from the plain file has survived the
            // save.
            Assert.Equal(12f, PersonOptionService.SetFontSize);
            Assert.False(PersonOptionService.AutoStart);
            Assert.Equal(-16711936, PersonOptionService.AuditBackColor_TGSH.ToArgb());
        }

        [Fact]
        public void ReValidationAcceptsTheLoggedInUsersPasswordOnly() => InProgram(nameof(ReValidationAcceptsTheLoggedInUsersPasswordOnlyBody));

        static void ReValidationAcceptsTheLoggedInUsersPasswordOnlyBody()
        {
            StartAndLogIn();
            LoginForm valid = new LoginForm();
            valid.OnlyValid = true;
            // With no user given, the re-validation checks the logged-in user; a wrong password is
            // refused with a box and the dialog ends with Cancel.
            Assert.Equal(DialogResult.Cancel, LogIn(valid, null, "demo"));
            Assert.Equal(new[] { "系统提示" }, boxes);
            Assert.Equal("demo", valid.UserName);

            valid = new LoginForm();
            valid.OnlyValid = true;
            Assert.Equal(DialogResult.OK, LogIn(valid, null, "demo123"));
        }

        [Fact]
        public void AfterValidTimeWithoutInputTheLoginAsksForThePasswordAgain() => InProgram(nameof(AfterValidTimeWithoutInputTheLoginAsksForThePasswordAgainBody));

        static void AfterValidTimeWithoutInputTheLoginAsksForThePasswordAgainBody()
        {
            StartAndLogIn();
            Assert.Equal(30, PersonOptionService.ValidTime);
            // One minute; the changes of lastInput below step it past that.
            PersonOptionService.ValidTime = 1;
            WpfWorkbench workbench = new WpfWorkbench();
            WorkbenchSingleton.Workbench = workbench;
            workbench.Show();
            List<LoginForm> locks = new List<LoginForm>();
            Timer answer = new Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                // Each lock form is handled once: the first gets the right password, and any later
                // one is closed without it.
                LoginForm open = Application.OpenForms.OfType<LoginForm>().FirstOrDefault(f => f.Visible && !locks.Contains(f));
                if (open == null)
                {
                    return;
                }
                locks.Add(open);
                if (locks.Count == 1)
                {
                    open.Controls.Find("textBox1", true)[0].Text = "demo123";
                    ((Button)open.Controls.Find("buttonXP3", true)[0]).PerformClick();
                }
                else
                {
                    open.Close();
                }
            };
            answer.Start();
            System.Reflection.FieldInfo lastInput = typeof(WpfWorkbench).GetField("lastInput", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            // Two seconds of pumping with recent input must open no lock.
            PumpUntil(() => false, TimeSpan.FromSeconds(2));
            Assert.Empty(locks);

            // a minute without input: the right password returns to the workbench
            lastInput.SetValue(workbench, DateTime.Now.AddMinutes(-1));
            PumpUntil(() => locks.Count == 1 && !locks[0].Visible, TimeSpan.FromSeconds(5));
            // The lock is a re-validation login.
            Assert.True(locks[0].OnlyValid);
            Assert.Equal(DialogResult.OK, locks[0].DialogResult);
            Assert.False(workbench.IsDisposed);

            // the lock closed without the password closes the program
            lastInput.SetValue(workbench, DateTime.Now.AddMinutes(-1));
            // Closing the second lock without a password must dispose the workbench.
            PumpUntil(() => workbench.IsDisposed, TimeSpan.FromSeconds(5));
            Assert.Equal(2, locks.Count);
            Assert.True(workbench.IsDisposed);
            answer.Dispose();
        }

        [Fact]
        public void ClosingGoesThroughWorkBenchServiceAndItsVeto() => InProgram(nameof(ClosingGoesThroughWorkBenchServiceAndItsVetoBody));

        static void ClosingGoesThroughWorkBenchServiceAndItsVetoBody()
        {
            Assert.True(SharpDevelopMain.Start());
            WpfWorkbench workbench = new WpfWorkbench();
            WorkbenchSingleton.Workbench = workbench;
            workbench.Show();
            List<object> closing = new List<object>();
            WorkBenchService.WorkBenchClosing += (sender, e) => closing.Add(sender);
            // A veto that returns false keeps the window open and raises no WorkBenchClosing.
            WorkBenchService.IsWorkBeanchClose = sender => false;

            WorkBenchService.CloseWindow();
            Assert.False(workbench.IsDisposed);
            Assert.True(workbench.Visible);
            Assert.Empty(closing);

            // The veto now allows the workbench itself, so CloseWindow disposes it and raises
            // WorkBenchClosing once with it as sender.
            WorkBenchService.IsWorkBeanchClose = sender => sender == workbench;
            WorkBenchService.CloseWindow();
            Assert.True(workbench.IsDisposed);
            Assert.Equal(new object[] { workbench }, closing);
        }
    }
}
