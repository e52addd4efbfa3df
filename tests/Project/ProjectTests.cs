/*
 * Drives the main program's project-menu commands end to end against small library projects
 * written into new temporary folders. Most tests pass the name of a static body method to
 * ProgramTests.InProgram, which runs it in a started program. Each body loads a project through
 * ProjectService and then works a menu, the project browser tree or a command object. The helpers
 * write .csproj and .sln files, put a script named explorer first on PATH that logs its arguments,
 * and poll for that log. They also close modal dialogs, or press a button on them, from a WinForms
 * timer while a command runs. Tests that read the program's folders first compile and execute a
 * tiny program, so that Assembly.GetEntryAssembly points at a folder they control.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Project;
using ICSharpCode.SharpDevelop.Project.Commands;
using ICSharpCode.SharpDevelop.Project.Commands.Ralvedex;
using ICSharpCode.SharpZipLib.Zip;
using Mono.Data.Sqlite;
using Tests.Program;
using Xunit;
using static Tests.TestHelpers;

namespace Tests.Project
{
    /// <summary>
    /// The project commands of the main program on small electronic-menu projects written by the
    /// tests. The browser and build jobs run in a started program of their own
    /// (<see cref="ProgramTests.InProgram"/>); publishing and the folders read the folder of the
    /// entry assembly, which only the test process's own domain has.
    /// </summary>
    public class ProjectTests
    {
        static void InProgram(string body)
        {
            // Hands the body's name and this type on, so the body is looked up as a static method
            // of ProjectTests; every call here passes nameof of a Body method.
            ProgramTests.InProgram(body, null, typeof(ProjectTests));
        }

        static string NewDir()
        {
            // The GUID in N format (32 hex digits, no dashes) gives each call its own folder, so
            // files from one test cannot meet another's.
            string dir = Path.Combine(Path.GetTempPath(), "project-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes a net48 library project NAME\NAME.csproj (output folder Package, files listed
        /// in the project) and its files, each a small class, or the given text for a file
        /// written as "path=text".
        /// </summary>
        static string WriteProject(string dir, string name, params string[] files)
        {
            string projectDir = Path.Combine(dir, name);
            StringBuilder items = new StringBuilder();
            foreach (string file in files)
            {
                // The part before the first '=' is the project-relative path in backslash form, as
                // MSBuild items are written; "Program.cs=class Program { broken }" gives the
                // include "Program.cs".
                string include = file.Split('=')[0];
                // Backslashes become the local separator only for the file on disk; the Compile
                // item keeps the backslash form.
                string path = Path.Combine(projectDir, include.Replace('\\', Path.DirectorySeparatorChar));
                Directory.CreateDirectory(Path.GetDirectoryName(path));
                // Without '=', the file gets an empty public class named after the file, in
                // namespace NAME: Page1.cs in Menu gives namespace Menu { public class Page1 { }
                // }. With '=', everything after the first '=' is written as is.
                File.WriteAllText(path, file.Contains("=") ? file.Substring(include.Length + 1)
                    : "namespace " + name + " { public class " + Path.GetFileNameWithoutExtension(path) + " { } }");
                // Items keep the order of the arguments, so the browser test can pass pages out of
                // order and the tree's order must come from its own sorting.
                items.Append("    <Compile Include=\"" + include + "\" />\n");
            }
            string project = Path.Combine(projectDir, name + ".csproj");
            // OutputPath Package\ with AppendTargetFrameworkToOutputPath false puts the assembly
            // straight into NAME\Package, the folder the packaging and folder tests look in.
            // Default compile items are off, so only the listed files build. The
            // reference-assemblies package lets net48 build without that framework installed.
            File.WriteAllText(project, "<Project Sdk=\"Microsoft.NET.Sdk\">\n  <PropertyGroup>\n" +
                "    <TargetFramework>net48</TargetFramework>\n    <OutputPath>Package\\</OutputPath>\n" +
                "    <AppendTargetFrameworkToOutputPath>false</AppendTargetFrameworkToOutputPath>\n" +
                "    <EnableDefaultCompileItems>false</EnableDefaultCompileItems>\n  </PropertyGroup>\n  <ItemGroup>\n" +
                "    <PackageReference Include=\"Microsoft.NETFramework.ReferenceAssemblies.net48\" Version=\"1.0.3\" PrivateAssets=\"all\" />\n" +
                "  </ItemGroup>\n  <ItemGroup>\n" + items + "  </ItemGroup>\n</Project>\n");
            return project;
        }

        static string WriteSolution(string dir, params string[] projects)
        {
            string solution = Path.Combine(dir, "Menu.sln");
            // Each project line points at NAME\NAME.csproj relative to the solution, matching
            // WriteProject's layout, with a new random GUID. Projects appear in argument order, so
            // ("First", "Menu") makes Menu the second project.
            File.WriteAllLines(solution, new[] { "Microsoft Visual Studio Solution File, Format Version 12.00" }
                .Concat(projects.SelectMany(p => new[] { "Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"" + p + "\", \"" + p + "\\" + p + ".csproj\", \"{" + Guid.NewGuid() + "}\"", "EndProject" })));
            return solution;
        }

        /// <summary>
        /// Puts a stand-in "explorer" first on PATH that writes its arguments to the file returned.
        /// </summary>
        static string FakeExplorer()
        {
            string dir = NewDir();
            string log = Path.Combine(dir, "explorer.log");
            string script = Path.Combine(dir, "explorer");
            // The script appends all its arguments as one line to the log, so a second call adds a
            // line rather than replacing the first.
            File.WriteAllText(script, "#!/bin/sh\necho \"$*\" >> \"" + log + "\"\n");
            MakeExecutable(script);
            // Prepending the folder makes anything that starts "explorer" by name find this script
            // first; the change lasts for the rest of the process.
            Environment.SetEnvironmentVariable("PATH", dir + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            return log;
        }

        static void MakeExecutable(string file)
        {
            // Waits for chmod to end so the script can be started as soon as this returns.
            System.Diagnostics.Process.Start("chmod", "+x \"" + file + "\"").WaitForExit();
        }

        static string ReadWhenWritten(string file)
        {
            // Polls every 50 ms for up to 100 tries, about 5 seconds; if the file never appears,
            // ReadAllText throws and the test fails.
            for (int i = 0; i < 100 && !File.Exists(file); i++)
            {
                Thread.Sleep(50);
            }
            // The extra 100 ms gives the writer time to finish its line after creating the file.
            Thread.Sleep(100);
            // Trim drops the newline that echo adds, so the text compares exactly.
            return File.ReadAllText(file).Trim();
        }

        /// <summary>
        /// Runs the call while the dialogs it shows are answered: the text of each goes to the
        /// list returned, then its button with the given text is pressed, or it is closed.
        /// </summary>
        static List<string> Answering(Action call, string press = null)
        {
            List<string> texts = new List<string>();
            // A WinForms timer ticks on the thread pumping messages, so it still runs while a
            // modal dialog's own loop holds call() inside ShowDialog.
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer();
            answer.Interval = 100;
            answer.Tick += delegate
            {
                // ToArray copies the list because closing a form changes Application.OpenForms
                // during the loop; only modal forms count, so the workbench window is left alone.
                foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                {
                    // When the form's type has a private instance field msgbox_text, its value is
                    // the text; otherwise the texts of all labels at any depth are joined with
                    // '|'.
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
                    texts.Add(text != null ? (string)text.GetValue(form) : string.Join("|", AllControls(form).OfType<Label>().Select(l => l.Text)));
                    // When press is null or no button carries that text, the form is closed
                    // instead.
                    Button button = AllControls(form).OfType<Button>().FirstOrDefault(b => b.Text == press);
                    if (button != null)
                    {
                        button.PerformClick();
                    }
                    else
                    {
                        form.Close();
                    }
                }
            };
            answer.Start();
            try
            {
                call();
            }
            finally
            {
                // Disposing in finally stops the timer even when the call throws, so no later
                // dialog in the test is answered by it.
                answer.Dispose();
            }
            // Texts are in the order the dialogs were met; the tests compare them with exact
            // arrays, so each dialog must be seen once.
            return texts;
        }

        static IEnumerable<Control> AllControls(Control control)
        {
            // Depth first: each child comes before its own children, so buttons and labels nested
            // in panels are found too.
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (Control grandChild in AllControls(child))
                {
                    yield return grandChild;
                }
            }
        }

        /// <summary>
        /// Runs the build command and lets the window's messages (the build's output and its end)
        /// through until the command has had its results.
        /// </summary>
        static void RunBuild(AbstractProjectBuildMenuCommand command)
        {
            // Puts a WinForms synchronization context on this thread, so work the build posts back
            // lands in this thread's message queue and is run while the wait below lets messages
            // through.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            command.Run();
            // LastBuildResults stays null until the command has its results; after three minutes
            // the wait ends and the assert fails instead of the test hanging.
            PumpUntil(() => command.LastBuildResults != null, TimeSpan.FromMinutes(3));
            Assert.NotNull(command.LastBuildResults);
        }

        static List<string> Texts(TreeNodeCollection nodes)
        {
            // Texts of the direct child nodes only, in display order.
            return nodes.Cast<TreeNode>().Select(n => n.Text).ToList();
        }

        [Fact]
        public void ProjectBrowserComesToTheFrontWithFoldersAndPagesInOrder() => InProgram(nameof(ProjectBrowserComesToTheFrontWithFoldersAndPagesInOrderBody));

        static void ProjectBrowserComesToTheFrontWithFoldersAndPagesInOrderBody()
        {
            Assert.True(SharpDevelopMain.Start());
            string dir = NewDir();
            // The pages of 菜谱 and 图片 are given out of order, so the asserted order must come from
            // the browser's sorting.
            string project = WriteProject(dir, "Menu", @"屏保\Advert.cs", @"菜谱\Page2.cs", @"菜谱\Page10.cs", @"菜谱\Page1.cs", @"图片\封底.cs", @"图片\Page12.cs", @"图片\封面.cs", @"图片\Page3.cs", @"封面\Cover.cs", "Program.cs");
            // a stored page order comes before the numbers of the names
            using (SqliteConnection con = new SqliteConnection("Data Source=" + ConfigurationManager.AppSettings["DatabaseFile"]))
            {
                // The row is inserted before the project is loaded, so it is already in the
                // database file named by the DatabaseFile setting when the tree is built.
                con.Open();
                new SqliteCommand("INSERT INTO \"PageSort\" (\"foldername\", \"filename\", \"sortid\") VALUES ('菜谱', 'Page10.cs', 0)", con).ExecuteNonQuery();
            }
            ProjectService.LoadSolutionOrProject(project);
            WpfWorkbench workbench = OpenWorkbench();
            // Bringing another pad to the front first shows that the 项目浏览器 menu item, not
            // start-up, selected the browser's tab.
            workbench.PadContentCollection.Single(p => p.Class == typeof(CompilerMessageView).FullName).BringPadToFront();
            // The pad's parent is its tab page, and that page's parent is the tab control shared
            // with other pads.
            TabControl padTabs = (TabControl)ProjectBrowserPad.Instance.Parent.Parent;
            Assert.NotSame(ProjectBrowserPad.Instance.Parent, padTabs.SelectedTab);

            ToolStripMenuItem viewMenu = (ToolStripMenuItem)workbench.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "视图");
            viewMenu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "项目浏览器").PerformClick();
            Assert.Same(ProjectBrowserPad.Instance.Parent, padTabs.SelectedTab);
            TreeNode root = ProjectBrowserPad.Instance.ProjectBrowserControl.RootNode;
            Assert.Equal(new[] { "Menu" }, Texts(root.Nodes));
            TreeNode projectNode = root.Nodes[0];
            // All four folders come before the lone file, in an order that differs from the order
            // the files were written.
            Assert.Equal(new[] { "图片", "菜谱", "封面", "屏保", "Program.cs" }, Texts(projectNode.Nodes));
            // Page10 has sort id 0 and so leads; Page1 and Page2 have no row and follow by their
            // numbers, 1 then 2.
            Assert.Equal(new[] { "Page10.cs", "Page1.cs", "Page2.cs" }, Texts(projectNode.Nodes[1].Nodes));
            // the cover first and the back cover last, the other pages by the numbers of their names
            Assert.Equal(new[] { "封面.cs", "Page3.cs", "Page12.cs", "封底.cs" }, Texts(projectNode.Nodes[0].Nodes));
            workbench.Close();
        }

        [Fact]
        public void AnAdvertPageIsAddedToTheScreensaverFolderAndTheBrowser() => InProgram(nameof(AnAdvertPageIsAddedToTheScreensaverFolderAndTheBrowserBody));

        static void AnAdvertPageIsAddedToTheScreensaverFolderAndTheBrowserBody()
        {
            Assert.True(SharpDevelopMain.Start());
            WpfWorkbench workbench = OpenWorkbench();
            AddNewItemsAdvertToProject command = new AddNewItemsAdvertToProject();
            // the 项目 menu greys the page commands while no project is open
            ToolStripMenuItem projectMenu = (ToolStripMenuItem)workbench.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "项目");
            // UpdateStatus is called on each MenuCommand first so that Enabled reflects the
            // current state; separators and other item types are dropped by OfType.
            Func<string> enabled = () => string.Join(" ", projectMenu.DropDownItems.OfType<ICSharpCode.Core.WinForms.MenuCommand>().Where(i => { i.UpdateStatus(); return i.Enabled; }).Select(i => i.Text));
            // With no project open, 添加屏保页面 and 生成发布包 are missing from the list; loading a project
            // enables both.
            Assert.Equal("保存页面 发布 打开发布包文件夹 图片编辑", enabled());

            string project = WriteProject(NewDir(), "Menu", @"屏保\Advert.cs", "Program.cs");
            ProjectService.LoadSolutionOrProject(project);
            Assert.Equal("添加屏保页面 保存页面 生成发布包 发布 打开发布包文件夹 图片编辑", enabled());
            // Two runs show the numbering: the first makes FormAdvert1 and the second FormAdvert2,
            // each with its .Designer.cs file.
            command.Run();
            command.Run();

            string folder = Path.Combine(Path.GetDirectoryName(project), "屏保");
            // Ordinal order puts Advert.cs first; no other files are in the folder, so the command
            // added only the two pairs.
            Assert.Equal(new[] { "Advert.cs", "FormAdvert1.Designer.cs", "FormAdvert1.cs", "FormAdvert2.Designer.cs", "FormAdvert2.cs" },
                Directory.GetFiles(folder).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));
            Assert.Contains("namespace Menu", File.ReadAllText(Path.Combine(folder, "FormAdvert2.cs")));
            Assert.Contains("partial class FormAdvert2", File.ReadAllText(Path.Combine(folder, "FormAdvert2.Designer.cs")));
            // The project is loaded anew from disk, so the command must have saved it; the
            // designer item carries FormAdvert2.cs as its value and the form's item none.
            Assert.Contains(new KeyValuePair<string, string>(@"屏保\FormAdvert2.Designer.cs", "FormAdvert2.cs"), new MSBuildBasedProject(project).Items);
            Assert.Contains(new KeyValuePair<string, string>(@"屏保\FormAdvert2.cs", null), new MSBuildBasedProject(project).Items);
            // The saved file must still begin with the Project element, with nothing written
            // before it.
            Assert.StartsWith("<Project", File.ReadAllText(project));

            // Nodes[0].Nodes[0] is the project's first child, the 屏保 folder, the only folder in
            // this project.
            TreeNode screensaver = ProjectBrowserPad.Instance.ProjectBrowserControl.RootNode.Nodes[0].Nodes[0];
            // The form pages come before Advert.cs, and each designer file hangs under its form's
            // node instead of beside it.
            Assert.Equal(new[] { "FormAdvert1.cs", "FormAdvert2.cs", "Advert.cs" }, Texts(screensaver.Nodes));
            Assert.Equal(new[] { "FormAdvert2.Designer.cs" }, Texts(screensaver.Nodes[1].Nodes));
            // The newest page's node is selected and the browser's tab is in front after the
            // command.
            Assert.Same(screensaver.Nodes[1], screensaver.TreeView.SelectedNode);
            TabControl padTabs = (TabControl)ProjectBrowserPad.Instance.Parent.Parent;
            Assert.Same(ProjectBrowserPad.Instance.Parent, padTabs.SelectedTab);
            workbench.Close();
        }

        [Fact]
        public void PackagingRebuildsTheProjectAndKeepsOnlyThePackageInItsOutputFolder() => InProgram(nameof(PackagingRebuildsTheProjectAndKeepsOnlyThePackageInItsOutputFolderBody));

        static void PackagingRebuildsTheProjectAndKeepsOnlyThePackageInItsOutputFolderBody()
        {
            Assert.True(SharpDevelopMain.Start());
            string explorer = FakeExplorer();
            string dir = NewDir();
            WriteProject(dir, "First", "Program.cs");
            string project = WriteProject(dir, "Menu", @"菜谱\Page1.cs", "Program.cs");
            // The old folder and old.txt in Menu\Package must be cleared by packaging, while
            // First\Package\keep.txt belongs to the other project and must survive.
            string output = Path.Combine(Path.GetDirectoryName(project), "Package");
            Directory.CreateDirectory(Path.Combine(output, "old"));
            File.WriteAllText(Path.Combine(output, "old.txt"), "");
            string first = Path.Combine(dir, "First", "Package", "keep.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(first));
            File.WriteAllText(first, "");
            ProjectService.LoadSolutionOrProject(WriteSolution(dir, "First", "Menu"));
            // Projects[1] is Menu because the solution lists First then Menu; giving it to
            // PackageProject packages that project.
            IProject menu = ProjectService.OpenSolution.Projects[1];
            Assert.Equal(Path.Combine(output, "Menu.dll"), menu.OutputAssemblyFullPath);

            // the project given is packaged; the current project's output stays as it is
            PackageProject command = new PackageProject(menu);
            Assert.True(command.IsEnabled);
            RunBuild(command);
            Assert.Equal(BuildResultCode.Success, command.LastBuildResults.Result);
            string package = Path.Combine(output, "Menu.ralvedex");
            // After the rebuild the output folder holds Menu.ralvedex and nothing else: the old
            // entries and even Menu.dll are gone.
            Assert.Equal(new[] { package }, Directory.GetFileSystemEntries(output));
            // The package is a zip archive that must hold the built Menu.dll.
            using (ZipFile zip = new ZipFile(package))
            {
                Assert.Contains("Menu.dll", zip.Cast<ZipEntry>().Select(e => e.Name));
            }
            Assert.True(File.Exists(first));
            string text = TaskService.BuildMessageViewCategory.Text;
            Assert.Contains("Build succeeded", text);
            // The build pad shows the position message followed by the package path and ends with
            // the finish message.
            Assert.Contains(ResourceService.GetString("Z.ElbeVio.Package.GenPostion") + package, text);
            Assert.EndsWith(ResourceService.GetString("Z.ElbeVio.Package.Finish"), text.TrimEnd());
            // Explorer is started with /select, followed by the package path, so the package is
            // shown selected.
            Assert.Equal("/select," + package, ReadWhenWritten(explorer));
        }

        [Fact]
        public void AFailingBuildReportsItsErrorsAndMakesNoPackage() => InProgram(nameof(AFailingBuildReportsItsErrorsAndMakesNoPackageBody));

        static void AFailingBuildReportsItsErrorsAndMakesNoPackageBody()
        {
            Assert.True(SharpDevelopMain.Start());
            string explorer = FakeExplorer();
            string project = WriteProject(NewDir(), "Menu", "Program.cs=class Program { broken }");
            ProjectService.LoadSolutionOrProject(project);
            // The parameterless form works on what is loaded, here only Menu.
            PackageProject command = new PackageProject();
            RunBuild(command);
            Assert.Equal(BuildResultCode.Error, command.LastBuildResults.Result);
            string output = Path.Combine(Path.GetDirectoryName(project), "Package");
            Assert.Empty(Directory.GetFiles(output, "*.ralvedex"));
            string text = TaskService.BuildMessageViewCategory.Text;
            Assert.Contains(Path.Combine(Path.GetDirectoryName(project), "Program.cs") + "(1,24): error CS1519", text);
            Assert.EndsWith(ResourceService.GetString("Z.ElbeVio.Package.Error1"), text.TrimEnd());
            // Half a second gives a late explorer call time to write its log before the check that
            // none happened.
            Thread.Sleep(500);
            Assert.False(File.Exists(explorer));
        }

        [Fact]
        public void ThePackagerSaysWhyItMadeNoPackage()
        {
            string message;
            string missing = Path.Combine(NewDir(), "Menu.dll");
            // Runs without a started program: a missing Menu.dll makes Run return false, name the
            // missing path in message and write no Menu.ralvedex beside it.
            Assert.False(new ECommon.Package(missing).Run(out message));
            Assert.Contains(missing, message);
            Assert.False(File.Exists(Path.Combine(Path.GetDirectoryName(missing), "Menu.ralvedex")));
        }

        /// <summary>
        /// Makes a small program in a folder of its own the entry assembly of this domain (the
        /// commands find the program's folders beside it) and gives back that folder.
        /// </summary>
        static string SetEntryAssembly()
        {
            // The executable sits in a bin subfolder, so its parent folder is fresh too; the image
            // editor test puts tools beside bin.
            string exe = Path.Combine(NewDir(), "bin", "Entry.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(exe));
            System.CodeDom.Compiler.CompilerParameters parameters = new System.CodeDom.Compiler.CompilerParameters();
            parameters.GenerateExecutable = true;
            parameters.OutputAssembly = exe;
            // Main does nothing, so executing the program only changes the domain's entry
            // assembly.
            Assert.False(new Microsoft.CSharp.CSharpCodeProvider().CompileAssemblyFromSource(parameters, "class Entry { static void Main() { } }").Errors.HasErrors);
            // Executing it in the current domain is what makes GetEntryAssembly return it; loading
            // it alone would not.
            AppDomain.CurrentDomain.ExecuteAssembly(exe);
            Assert.Equal(exe, Assembly.GetEntryAssembly().Location);
            return Path.GetDirectoryName(exe);
        }

        [Fact]
        public void PublishingCopiesThePackageToTheUpdateFolderAndTellsWhetherTheDeviceServiceRuns() => InProgram(nameof(PublishingCopiesThePackageToTheUpdateFolderAndTellsWhetherTheDeviceServiceRunsBody));

        static void PublishingCopiesThePackageToTheUpdateFolderAndTellsWhetherTheDeviceServiceRunsBody()
        {
            // Publishing is expected to copy the project's Package\Menu.ralvedex to
            // update\ElbeVio.ralvedex in the entry assembly's folder.
            string updateFile = Path.Combine(SetEntryAssembly(), "update", "ElbeVio.ralvedex");
            string project = WriteProject(NewDir(), "Menu", "Program.cs");
            string package = Path.Combine(Path.GetDirectoryName(project), "Package", "Menu.ralvedex");
            Directory.CreateDirectory(Path.GetDirectoryName(package));
            File.WriteAllText(package, "package");
            ProjectService.LoadSolutionOrProject(project);
            // The listener answers a single request with the body "1" and records the path and
            // query asked; its thread ends after that one request.
            HttpListener service = new HttpListener();
            service.Prefixes.Add("http://localhost:18098/");
            service.Start();
            string asked = null;
            new Thread(delegate ()
            {
                HttpListenerContext context = service.GetContext();
                asked = context.Request.Url.PathAndQuery;
                byte[] answer = Encoding.UTF8.GetBytes("1");
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }).Start();
            try
            {
                // With the listener answering, one dialog says publishing is under way, and the
                // request asked must be /Device?o=test.
                Assert.Equal(new[] { "正在发布，您可以重启电子菜谱终端进行自动更新．．．．．．" }, Answering(() => new PublishRalvedexCommand().Run()));
                Assert.Equal("/Device?o=test", asked);
                Assert.Equal("package", File.ReadAllText(updateFile));
            }
            finally
            {
                // After the listener is closed nothing answers, so the second publish shows the
                // service-not-started message yet still copies "package 2" over the old file.
                service.Close();
            }
            File.WriteAllText(package, "package 2");
            Assert.Equal(new[] { "电子菜谱服务程序未启动，通过程序菜单【启动电子菜谱服务程序】运行后将自动更新" }, Answering(() => new PublishRalvedexCommand().Run()));
            Assert.Equal("package 2", File.ReadAllText(updateFile));
            // Publishing also writes its location line to the build pad.
            Assert.Contains("发布位置", TaskService.BuildMessageViewCategory.Text);
        }

        [Fact]
        public void PublishingWithoutAProjectSaysSo() => InProgram(nameof(PublishingWithoutAProjectSaysSoBody));

        static void PublishingWithoutAProjectSaysSoBody()
        {
            // With no project loaded, both commands show the same message instead of acting.
            Assert.Equal(new[] { "对不起，没有打开电子菜谱项目文件！" }, Answering(() => new PublishRalvedexCommand().Run()));
            Assert.Equal(new[] { "对不起，没有打开电子菜谱项目文件！" }, Answering(() => new OpenRalvedexFolderCommand().Run()));
        }

        [Fact]
        public void TheFolderCommandsOpenThePackageAndAppraisalFolders() => InProgram(nameof(TheFolderCommandsOpenThePackageAndAppraisalFoldersBody));

        static void TheFolderCommandsOpenThePackageAndAppraisalFoldersBody()
        {
            string programDir = SetEntryAssembly();
            string explorer = FakeExplorer();
            string project = WriteProject(NewDir(), "Menu", "Program.cs");
            ProjectService.LoadSolutionOrProject(project);
            new OpenRalvedexFolderCommand().Run();
            // StartsWith lets the command add a separator or more path after the Package folder.
            Assert.StartsWith(Path.Combine(Path.GetDirectoryName(project), "Package"), ReadWhenWritten(explorer));
            // Deleting the log makes ReadWhenWritten wait for the second call instead of reading
            // the first line.
            File.Delete(explorer);
            new AppraiseRecordCommand().Run();
            // The appraisal folder is Appraise beside the entry assembly, passed with a trailing
            // '/'.
            Assert.Equal(Path.Combine(programDir, "Appraise") + "/", ReadWhenWritten(explorer));
        }

        [Fact]
        public void TheImageEditorCommandOffersTheInstallerOfTheToolsFolderOrSaysItIsDamaged() => InProgram(nameof(TheImageEditorCommandOffersTheInstallerOfTheToolsFolderOrSaysItIsDamagedBody));

        static void TheImageEditorCommandOffersTheInstallerOfTheToolsFolderOrSaysItIsDamagedBody()
        {
            // tools sits beside the bin folder, inside the folder SetEntryAssembly made.
            string tools = Path.Combine(Path.GetDirectoryName(SetEntryAssembly()), "tools");
            string installer = Path.Combine(tools, "Paint.NET.Install.exe");
            Assert.False(File.Exists(installer));
            // With no installer present the command reports damage and starts nothing.
            Assert.Equal(new[] { "安装文件被破坏！" }, Answering(() => new PaintnetCommand().Run()));

            string ran = Path.Combine(NewDir(), "ran");
            Directory.CreateDirectory(tools);
            // The installer is a shell script that only creates the file ran, so whether it was
            // started can be seen.
            File.WriteAllText(installer, "#!/bin/sh\ntouch \"" + ran + "\"\n");
            MakeExecutable(installer);
            // Pressing 取消 on the confirmation must not start it; the half-second sleep gives a
            // started script time to create the file before the check.
            Assert.Equal(new[] { "您确定安装Paint.NET图形处理软件吗？" }, Answering(() => new PaintnetCommand().Run(), "取消"));
            Thread.Sleep(500);
            Assert.False(File.Exists(ran));
            // Pressing 确定 starts the installer; if ran does not appear within about 5 seconds,
            // ReadWhenWritten throws and the test fails.
            Answering(() => new PaintnetCommand().Run(), "确定");
            ReadWhenWritten(ran);
        }
    }
}
