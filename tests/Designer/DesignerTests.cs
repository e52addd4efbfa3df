/*
 * Drives the page designer through the program's own UI objects. WritePage writes a tiny project
 * and loads it, OpenFromBrowser opens a page as a double-click in the project browser does, Item
 * finds and refreshes a Format menu entry, and Layout and ZOrder turn control state into
 * comparable strings. Each Fact only passes the name of a static Body method to InProgram, and the
 * body starts the program, writes the page, runs menu commands and asserts on the view and on the
 * saved designer file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.Core.WinForms;
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Project;
using Tests.Program;
using Xunit;
using static Tests.TestHelpers;

namespace Tests.Designer
{
    /// <summary>
    /// The page designer of the main program: a page of a small project opened from the project
    /// browser, the layout commands of the Format menu and saving with the project menu's
    /// BuildPackage; each test runs in a started program of its own.
    /// </summary>
    public class DesignerTests
    {
        /// <summary>
        /// This order must match the MenuCommand entries of the Format menu, because Item picks an
        /// entry by this array's index; a name not in the array gives index -1, and ElementAt then
        /// throws.
        /// </summary>
        static readonly string[] commands =
        {
            "AlignLeft", "AlignHorizontalCenters", "AlignRight", "AlignTop", "AlignVerticalCenters", "AlignBottom",
            "SizeToControlWidth", "SizeToControlHeight", "SizeToControl",
            "HorizSpaceMakeEqual", "HorizSpaceIncrease", "HorizSpaceDecrease", "VertSpaceMakeEqual", "VertSpaceIncrease", "VertSpaceDecrease",
            "CenterHorizontally", "CenterVertically", "BringToFront", "BringForward", "SendBackward", "SendToBack",
        };

        static void InProgram(string body)
        {
            ProgramTests.InProgram(body, null, typeof(DesignerTests));
        }

        /// <summary>
        /// The property lines use CRLF endings, as the rest of the designer file does. Tests edit
        /// this text with Replace, so a replaced fragment must match character for character.
        /// </summary>
        const string Controls =
            "            this.a.Location = new System.Drawing.Point(10, 10);\r\n" +
            "            this.a.Name = \"a\";\r\n" +
            "            this.a.Size = new System.Drawing.Size(40, 20);\r\n" +
            "            this.a.Text = \"点菜\";\r\n" +
            "            this.b.Location = new System.Drawing.Point(100, 50);\r\n" +
            "            this.b.Name = \"b\";\r\n" +
            "            this.b.Size = new System.Drawing.Size(60, 30);\r\n" +
            "            this.c.Location = new System.Drawing.Point(200, 120);\r\n" +
            "            this.c.Name = \"c\";\r\n" +
            "            this.c.Size = new System.Drawing.Size(20, 40);\r\n";

        /// <summary>
        /// Writes the project Menu with the page 屏保\Page1.cs (Page1.Designer.cs with a
        /// button a, a label b and a picture box c on a 400x300 page unless other lines are given)
        /// and opens it as the program does; gives back the page's file.
        /// </summary>
        static string WritePage(string news = null, string lines = Controls, string adds = null, bool bom = false)
        {
            // A GUID folder for each call keeps the pages of different tests apart, while the
            // project folder itself is always named Menu.
            string dir = Path.Combine(Path.GetTempPath(), "designer-test-" + Guid.NewGuid().ToString("N"), "Menu");
            Directory.CreateDirectory(Path.Combine(dir, "屏保"));
            // Default compile items are off, so the project holds only the two listed files, with
            // the designer file marked as DependentUpon the page.
            File.WriteAllText(Path.Combine(dir, "Menu.csproj"), "<Project Sdk=\"Microsoft.NET.Sdk\">\n  <PropertyGroup>\n" +
                "    <TargetFramework>net48</TargetFramework>\n    <EnableDefaultCompileItems>false</EnableDefaultCompileItems>\n  </PropertyGroup>\n  <ItemGroup>\n" +
                "    <Compile Include=\"屏保\\Page1.cs\" />\n    <Compile Include=\"屏保\\Page1.Designer.cs\">\n      <DependentUpon>Page1.cs</DependentUpon>\n    </Compile>\n" +
                "  </ItemGroup>\n</Project>\n");
            string page = Path.Combine(dir, "屏保", "Page1.cs");
            File.WriteAllText(page, "namespace Menu { public partial class Page1 : System.Windows.Forms.Form { public Page1() { InitializeComponent(); } } }");
            // news, lines and adds replace the creation lines, the property lines and the
            // Controls.Add lines respectively, and the 400x300 ClientSize always sits between
            // lines and adds. With bom true the file starts with a UTF-8 byte order mark.
            File.WriteAllText(Path.Combine(dir, "屏保", "Page1.Designer.cs"), "namespace Menu\r\n{\r\n    partial class Page1\r\n    {\r\n        private void InitializeComponent()\r\n        {\r\n" +
                (news ?? "            this.a = new System.Windows.Forms.Button();\r\n            this.b = new System.Windows.Forms.Label();\r\n            this.c = new System.Windows.Forms.PictureBox();\r\n") +
                "            this.SuspendLayout();\r\n" + lines +
                "            this.ClientSize = new System.Drawing.Size(400, 300);\r\n" +
                (adds ?? "            this.Controls.Add(this.a);\r\n            this.Controls.Add(this.b);\r\n            this.Controls.Add(this.c);\r\n") +
                "            this.Name = \"Page1\";\r\n            this.Text = \"Page1\";\r\n            this.ResumeLayout(false);\r\n        }\r\n    }\r\n}\r\n", new UTF8Encoding(bom));
            // Loading the project is what lets the project browser list its files for
            // OpenFromBrowser.
            ProjectService.LoadSolutionOrProject(Path.Combine(dir, "Menu.csproj"));
            return page;
        }

        /// <summary>
        /// Double-clicks the node of the file in the project browser, as the user opens a page.
        /// </summary>
        static PageDesignerView OpenFromBrowser(string fileName)
        {
            TreeView tree = ProjectBrowserPad.Instance.ProjectBrowserControl.Controls.OfType<TreeView>().Single();
            TreeNode node = Find(tree.Nodes, fileName);
            // OnNodeMouseDoubleClick is protected, so it is invoked by reflection with a
            // left-button event of two clicks, as a real double-click would raise it.
            typeof(TreeView).GetMethod("OnNodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(tree, new object[] { new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0) });
            // Single fails unless the active window holds exactly one view, the page just opened.
            return (PageDesignerView)WorkbenchSingleton.Workbench.ActiveWorkbenchWindow.ViewContents.Single();
        }

        static TreeNode Find(TreeNodeCollection nodes, string fileName)
        {
            foreach (TreeNode node in nodes)
            {
                // The search is depth-first: a node whose Tag is the file name wins before its
                // children are searched, and null comes back when nothing matches.
                TreeNode found = (string)node.Tag == fileName ? node : Find(node.Nodes, fileName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// The Format menu's entry of the command, its enable updated as when the menu opens.
        /// </summary>
        static MenuCommand Item(WpfWorkbench workbench, string command)
        {
            ToolStripMenuItem format = (ToolStripMenuItem)workbench.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "格式");
            // OfType skips entries that are not MenuCommand, so the index counts commands only.
            MenuCommand item = format.DropDownItems.OfType<MenuCommand>().ElementAt(Array.IndexOf(commands, command));
            // UpdateStatus sets Enabled from the current selection, as opening the menu would.
            item.UpdateStatus();
            return item;
        }

        static string Layout(PageDesignerView view)
        {
            // For example, a at 10,10 with size 40x20 gives "a10,10,40x20", and the three controls
            // are always listed in the order a, b, c.
            return string.Join(" ", new[] { "a", "b", "c" }.Select(n => view.Controls[n]).Select(c => c.Name + c.Bounds.X + "," + c.Bounds.Y + "," + c.Width + "x" + c.Height));
        }

        static string ZOrder(PageDesignerView view)
        {
            // Lists the names of the controls in a's parent in collection order; in Windows Forms
            // index 0 is the front of the z-order.
            return string.Concat(view.Controls["a"].Parent.Controls.Cast<Control>().Select(c => c.Name));
        }

        [Fact]
        public void EachLayoutCommandMovesOrSizesTheSelectedControlsAsItsNameSays() => InProgram(nameof(EachLayoutCommandMovesOrSizesTheSelectedControlsAsItsNameSaysBody));

        static void EachLayoutCommandMovesOrSizesTheSelectedControlsAsItsNameSaysBody()
        {
            Assert.True(SharpDevelopMain.Start());
            string page = WritePage();
            WpfWorkbench workbench = OpenWorkbench();
            // With a as primary, AlignHorizontalCenters puts every center at a's 30, so b (width
            // 60) moves to 0 and c (width 20) to 20. HorizSpaceMakeEqual takes the span from 10 to
            // 220, subtracts the widths 40+60+20=120, and splits the remaining 90 into two gaps of
            // 45, so b starts at 50+45=95.
            Dictionary<string, string> expected = new Dictionary<string, string>
            {
                { "AlignLeft", "a10,10,40x20 b10,50,60x30 c10,120,20x40" },
                { "AlignHorizontalCenters", "a10,10,40x20 b0,50,60x30 c20,120,20x40" },
                { "AlignRight", "a10,10,40x20 b-10,50,60x30 c30,120,20x40" },
                { "AlignTop", "a10,10,40x20 b100,10,60x30 c200,10,20x40" },
                { "AlignVerticalCenters", "a10,10,40x20 b100,5,60x30 c200,0,20x40" },
                { "AlignBottom", "a10,10,40x20 b100,0,60x30 c200,-10,20x40" },
                { "SizeToControlWidth", "a10,10,40x20 b100,50,40x30 c200,120,40x40" },
                { "SizeToControlHeight", "a10,10,40x20 b100,50,60x20 c200,120,20x20" },
                { "SizeToControl", "a10,10,40x20 b100,50,40x20 c200,120,40x20" },
                { "HorizSpaceMakeEqual", "a10,10,40x20 b95,50,60x30 c200,120,20x40" },
                { "HorizSpaceIncrease", "a10,10,40x20 b108,50,60x30 c216,120,20x40" },
                { "HorizSpaceDecrease", "a10,10,40x20 b92,50,60x30 c184,120,20x40" },
                { "VertSpaceMakeEqual", "a10,10,40x20 b100,60,60x30 c200,120,20x40" },
                { "VertSpaceIncrease", "a10,10,40x20 b100,58,60x30 c200,136,20x40" },
                { "VertSpaceDecrease", "a10,10,40x20 b100,42,60x30 c200,104,20x40" },
                { "CenterHorizontally", "a95,10,40x20 b185,50,60x30 c285,120,20x40" },
                { "CenterVertically", "a10,75,40x20 b100,115,60x30 c200,185,20x40" },
            };
            // Each command starts from a new view of the unchanged file, so one command's result
            // never feeds into the next.
            foreach (string command in commands)
            {
                // each command on the page as the file has it, with a (the primary), b and c selected
                PageDesignerView view = new PageDesignerView(page);
                workbench.ShowView(view);
                // The four z-order commands have no entry in expected; for them only b is
                // selected, and the layout must stay as the file has it.
                bool zOrder = !expected.ContainsKey(command);
                if (zOrder)
                {
                    view.Select(view.Controls["b"]);
                }
                else
                {
                    view.Select(view.Controls["a"], view.Controls["b"], view.Controls["c"]);
                }
                MenuCommand item = Item(workbench, command);
                Assert.True(item.Enabled, command);
                item.PerformClick();
                Assert.True(view.IsDirty, command);
                // CenterHorizontally moves the selection, which spans 10 to 220, to start at
                // (400-210)/2=95, shifting each control by 85. The Increase and Decrease rows
                // change each gap by 8, so c moves twice as far as b.
                Assert.Equal(zOrder ? "a10,10,40x20 b100,50,60x30 c200,120,20x40" : expected[command], Layout(view));
                if (zOrder)
                {
                    // The controls are added a, b, c, so the order starts as abc. Bringing b
                    // forward or to the front gives bac, and sending it backward or to the back
                    // gives acb.
                    Assert.Equal(command.StartsWith("Bring") ? "bac" : "acb", ZOrder(view));
                }
            }
            workbench.Close();
        }

        [Fact]
        public void CommandsAreDisabledWhenTheSelectionDoesNotAllowThem() => InProgram(nameof(CommandsAreDisabledWhenTheSelectionDoesNotAllowThemBody));

        static void CommandsAreDisabledWhenTheSelectionDoesNotAllowThemBody()
        {
            Assert.True(SharpDevelopMain.Start());
            // a and b touch (no gap to narrow)
            string page = WritePage(lines: Controls.Replace("Point(100, 50)", "Point(50, 30)"));
            WpfWorkbench workbench = OpenWorkbench();
            // no page open
            Assert.All(commands, c => Assert.False(Item(workbench, c).Enabled, c));
            PageDesignerView view = OpenFromBrowser(page);
            Func<string> enabled = () => string.Join(" ", commands.Where(c => Item(workbench, c).Enabled));
            // With a page open but nothing selected, no command is enabled.
            Assert.Equal("", enabled());
            view.Select(view.Controls["a"]);
            // a is first in the z-order, so BringForward is off for it; for c, which is last,
            // SendBackward is off. The to-front and to-back commands stay on in both cases.
            Assert.Equal("CenterHorizontally CenterVertically BringToFront SendBackward SendToBack", enabled());
            view.Select(view.Controls["c"]);
            Assert.Equal("CenterHorizontally CenterVertically BringToFront BringForward SendToBack", enabled());
            view.Select(view.Controls["a"], view.Controls["b"]);
            // Two selected controls enable every command except MakeEqual and Decrease, and here
            // there is no gap for Decrease to narrow.
            Assert.Equal(string.Join(" ", commands.Where(c => !c.EndsWith("MakeEqual") && !c.EndsWith("Decrease"))), enabled());
            view.Select(view.Controls["a"], view.Controls["c"]);
            // a and c are apart, so Decrease is enabled, while MakeEqual stays off for two
            // controls.
            Assert.Equal(string.Join(" ", commands.Where(c => !c.EndsWith("MakeEqual"))), enabled());
            // Changing the selection alone does not mark the page as changed.
            Assert.False(view.IsDirty);
            workbench.Close();
        }

        [Fact]
        public void BuildPackageSavesTheChangedPageAndReopeningShowsTheChange() => InProgram(nameof(BuildPackageSavesTheChangedPageAndReopeningShowsTheChangeBody));

        static void BuildPackageSavesTheChangedPageAndReopeningShowsTheChangeBody()
        {
            Assert.True(SharpDevelopMain.Start());
            string page = WritePage();
            string designer = Path.ChangeExtension(page, ".Designer.cs");
            WpfWorkbench workbench = OpenWorkbench();
            PageDesignerView view = OpenFromBrowser(page);
            // Opening the designer file gives back the same view as opening its page.
            Assert.Same(view, OpenFromBrowser(designer));
            view.Select(view.Controls["a"], view.Controls["b"]);
            // a is primary, so b moves up to a's top of 10, while the unselected c stays where it
            // is.
            Item(workbench, "AlignTop").PerformClick();
            ToolStripMenuItem project = (ToolStripMenuItem)workbench.MainMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == "项目");
            // The project menu and its save entry are found by their texts.
            project.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "保存页面").PerformClick();
            Assert.False(view.IsDirty);
            Assert.Contains("            this.b.Location = new System.Drawing.Point(100, 10);\r\n", File.ReadAllText(designer));
            // A new view reads the saved file, so b's new position must come from the file itself.
            Assert.Equal("a10,10,40x20 b100,10,60x30 c200,120,20x40", Layout(new PageDesignerView(page)));
            workbench.Close();
        }

        [Fact]
        public void SavingWritesOnlyWhatChangedInTheFormOfTheFile() => InProgram(nameof(SavingWritesOnlyWhatChangedInTheFormOfTheFileBody));

        static void SavingWritesOnlyWhatChangedInTheFormOfTheFileBody()
        {
            Assert.True(SharpDevelopMain.Start());
            // b has no location line (0, 0) and c no size line; c sits in the panel p; a timer is
            // no control and Menu.PriceTag is a control of the project (shown as a stand-in)
            string page = WritePage(
                "            this.a = new System.Windows.Forms.Button();\r\n            this.b = new System.Windows.Forms.Label();\r\n" +
                "            this.c = new Menu.PriceTag();\r\n            this.p = new System.Windows.Forms.Panel();\r\n            this.t = new System.Windows.Forms.Timer(this.components);\r\n",
                Controls.Replace("            this.b.Location = new System.Drawing.Point(100, 50);\r\n", "").Replace("            this.c.Size = new System.Drawing.Size(20, 40);\r\n", "") +
                "            this.p.Location = new System.Drawing.Point(5, 100);\r\n            this.p.Name = \"p\";\r\n            this.p.Size = new System.Drawing.Size(300, 150);\r\n            this.p.Controls.Add(this.c);\r\n",
                "            this.Controls.Add(this.p);\r\n            this.Controls.Add(this.a);\r\n            this.Controls.Add(this.b);\r\n", true);
            string designer = Path.ChangeExtension(page, ".Designer.cs");
            // These are the bytes before any edit, so a save with no changes can be checked to
            // leave the file byte for byte the same.
            byte[] before = File.ReadAllBytes(designer);
            WpfWorkbench workbench = OpenWorkbench();
            PageDesignerView view = OpenFromBrowser(page);
            // The timer t is not a control, so the view holds only a, b, c and p.
            Assert.Equal(new[] { "a", "b", "c", "p" }, view.Controls.Keys.OrderBy(k => k));
            Assert.Same(view.Controls["p"], view.Controls["c"].Parent);
            // c has no Text line in the file and shows its name.
            Assert.Equal("c", view.Controls["c"].Text);
            // nothing changed: nothing written
            Assert.False(view.IsDirty);
            // Nothing is selected, so AlignTop changes nothing and BuildPackage finds nothing to
            // write.
            Item(workbench, "AlignTop").PerformClick();
            new ICSharpCode.SharpDevelop.Project.Commands.BuildPackage().Run();
            Assert.Equal(before, File.ReadAllBytes(designer));

            view.Select(view.Controls["b"], view.Controls["c"]);
            // b is primary, so c takes b's size of 60x30, which is written as a new Size line for
            // c.
            Item(workbench, "SizeToControl").PerformClick();
            view.Select(view.Controls["c"], view.Controls["b"]);
            // c is primary now, so b takes c's X of 200, which is c's own location inside p. b
            // keeps Y 0, since it had no location line, and gains a new Location line.
            Item(workbench, "AlignLeft").PerformClick();
            view.Select(view.Controls["a"]);
            // a goes behind p and b, so the Controls.Add lines are rewritten in the order p, b, a.
            Item(workbench, "SendToBack").PerformClick();
            Assert.True(view.SaveCommand());
            string text = File.ReadAllText(designer);
            // 0xEF is the first byte of the byte order mark the file was written with, so saving
            // keeps it.
            Assert.Equal(0xEF, File.ReadAllBytes(designer)[0]);
            string[] expected =
            {
                "            this.a.Location = new System.Drawing.Point(10, 10);",
                "            this.b.Location = new System.Drawing.Point(200, 0);",
                "            this.b.Name = \"b\";",
                "            this.b.Size = new System.Drawing.Size(60, 30);",
                "            this.c.Location = new System.Drawing.Point(200, 120);",
                "            this.c.Name = \"c\";",
                "            this.c.Size = new System.Drawing.Size(60, 30);",
                "            this.p.Controls.Add(this.c);",
                "            this.Controls.Add(this.p);",
                "            this.Controls.Add(this.b);",
                "            this.Controls.Add(this.a);",
            };
            // Filters the saved text to the listed lines plus any line touching b, c or
            // Controls.Add. New lines must sit among their own control's lines, a's lines stay
            // untouched, and no other b or c line may appear.
            Assert.Equal(expected, text.Split(new[] { "\r\n" }, StringSplitOptions.None).Where(l => expected.Contains(l) || l.Contains(".b.") || l.Contains(".c.") || l.Contains("Controls.Add")));
            workbench.Close();
        }
    }
}
