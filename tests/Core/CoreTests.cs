/*
 * Loads a small add-in file through the ICSharpCode.Core services and checks what it builds: a
 * menu and a tree whose items run a command, labels from a string table, module rights that hide
 * items, conditions that drop or disable items, and errors for unknown paths. The setup runs once,
 * inside the static Lazy, the first time any test reads tree.Value, and every test reads it first
 * so the services are ready. OpenCommand, RefusingRight and FlagEvaluator are the classes the
 * add-in file names, created from this test assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Base;
using ICSharpCode.Core;
using Xunit;

namespace Tests.Core
{
    public class OpenCommand : AbstractMenuCommand
    {
        /// <summary>
        /// The list is static and never cleared, so it collects owners across all tests; each test
        /// only checks that its own owner is contained.
        /// </summary>
        public static readonly List<object> Runs = new List<object>();

        public override void Run()
        {
            // Owner is the caller passed when the menu or tree was built, which tells a test which
            // of them ran the command.
            Runs.Add(Owner);
        }
    }

    /// <summary>
    /// Allows every module but "M9".
    /// </summary>
    public class RefusingRight : BaseRight, IRight
    {
        /// <summary>
        /// The method is declared new, not override, but because the class lists IRight again,
        /// calls through IRight reach it. An empty string allows the module, and any other text
        /// refuses it.
        /// </summary>
        public new string HasModule(string moduleCode)
        {
            return moduleCode == "M9" ? "refused" : "";
        }
    }

    /// <summary>
    /// Holds when the condition's value attribute is "true".
    /// </summary>
    public class FlagEvaluator : IConditionEvaluator
    {
        public bool IsValid(object caller, Condition condition)
        {
            return condition.Properties["value"] == "true";
        }
    }

    public class CoreTests
    {
        static readonly Lazy<TreeViewEx> tree = new Lazy<TreeViewEx>(() =>
        {
            string dir = Path.Combine(Path.GetTempPath(), "core-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The string table is written as UTF-8 so the Chinese values read back unchanged for
            // the ${res:} labels.
            File.WriteAllText(Path.Combine(dir, ResourceService.StringTableFileName),
                "# test strings\nTest.File=文件\nTest.Open=打开\n", Encoding.UTF8);
            File.WriteAllText(Path.Combine(dir, "Test.addin"), @"<AddIn name=""CoreTest"">
  <Runtime>
    <Import assembly=""" + typeof(CoreTests).Assembly.GetName().Name + @""">
      <ConditionEvaluator name=""Flag"" class=""Tests.Core.FlagEvaluator""/>
    </Import>
    <Import assembly=""ICSharpCodeCore.dll"">
      <Doozer name=""TreeItem"" class=""ICSharpCode.Core.TreeItemDoozer""/>
    </Import>
  </Runtime>
  <Path name=""/Workspace"">
    <Class id=""Rights"" class=""Tests.Core.RefusingRight""/>
  </Path>
  <Path name=""/Test/MainMenu"">
    <MenuItem id=""File"" type=""Menu"" label=""${res:Test.File}"">
      <MenuItem id=""Open"" label=""Open"" class=""Tests.Core.OpenCommand""/>
    </MenuItem>
  </Path>
  <Path name=""/Test/Auto"">
    <Class id=""A"" class=""Tests.Core.OpenCommand""/>
    <Condition name=""Flag"" value=""false""><Class id=""B"" class=""Tests.Core.OpenCommand""/></Condition>
  </Path>
  <Path name=""/Test/ToolBar"">
    <ToolbarItem id=""Undo"" label=""Undo"" enable=""False"" class=""Tests.Core.OpenCommand""/>
    <Condition name=""Flag"" value=""false"" action=""Disable"">
      <ToolbarItem id=""Locked"" label=""Locked"" class=""Tests.Core.OpenCommand""/>
    </Condition>
  </Path>
  <Path name=""/Test/Tree"">
    <TreeItem id=""Root"" type=""Menu"" label=""Root"" moduleid=""M1"">
      <TreeItem id=""Open"" label=""${res:Test.Open}"" moduleid=""M1"" class=""Tests.Core.OpenCommand""/>
      <TreeItem id=""Secret"" label=""Secret"" moduleid=""M9"" class=""Tests.Core.OpenCommand""/>
    </TreeItem>
  </Path>
</AddIn>");
            // The string table is loaded before the add-in tree so that ${res:} labels can
            // resolve. RightManager.Init runs only after the add-in file, which holds the
            // /Workspace Rights class, is loaded.
            ResourceService.InitializeService(dir);
            AddInTree.Load(Path.Combine(dir, "Test.addin"));
            RightManager.Init();
            // The tree is built for the owner "tree owner" under the rights just set up, which is
            // why the M9 item is missing from it.
            return TreeService.CreateToolStrip("tree owner", "/Test/Tree");
        });

        [Fact]
        public void MenuFromAddInFileRunsItsCommand()
        {
            _ = tree.Value;
            ContextMenuStrip menu = new MenuServiceAdapter().CreateContextMenu("menu owner", "/Test/MainMenu");
            ToolStripMenuItem file = (ToolStripMenuItem)menu.Items[0];
            Assert.Equal("文件", file.Text);

            file.DropDownItems[0].PerformClick();

            Assert.Contains("menu owner", OpenCommand.Runs);
        }

        [Fact]
        public void TreeFromAddInFileRunsItsCommand()
        {
            TreeViewEx tv = tree.Value;
            TreeNode open = tv.Nodes[0].Nodes[0];
            // The control needs a handle before setting SelectedNode raises the selection event
            // that runs the command.
            tv.CreateControl();

            tv.SelectedNode = open;

            Assert.Contains("tree owner", OpenCommand.Runs);
        }

        [Fact]
        public void RightsFilterHidesRefusedModule()
        {
            TreeNode root = tree.Value.Nodes[0];

            // Secret, with module M9, is refused by RefusingRight, so only Open remains, labelled
            // from the string table.
            Assert.Equal("打开", Assert.Single(root.Nodes.Cast<TreeNode>()).Text);
        }

        [Fact]
        public void MissingPathRaisesTreePathNotFound()
        {
            _ = tree.Value;

            Assert.Throws<TreePathNotFoundException>(() => AddInTree.GetTreeNode("/Test/Nowhere"));
            Assert.Throws<TreePathNotFoundException>(() => AddInTree.BuildItem("/Workspace/Nothing", null));
            // With the last argument false, a missing path yields an empty result instead of
            // throwing.
            Assert.Empty(AddInTree.BuildItems<ICommand>("/Test/Nowhere", null, false));
        }

        [Fact]
        public void ConditionsAndEnablePropertyDecideItemState()
        {
            _ = tree.Value;
            // B sits under a Flag condition whose value is false, so only A is built.
            Assert.Single(AddInTree.BuildItems<ICommand>("/Test/Auto", null));

            ToolbarServiceAdapter service = new ToolbarServiceAdapter();
            ToolStrip bar = service.CreateToolStrip(null, "/Test/ToolBar");
            Assert.False(bar.Items[0].Enabled);
            // Undo is disabled by its enable attribute, and Locked by its condition's Disable
            // action.
            Assert.False(bar.Items[1].Enabled);

            AddInTree.GetTreeNode("/Test/ToolBar").Codons[0].Properties["enable"] = "True";
            // UpdateToolbar re-reads the codon, so Undo follows the changed attribute while Locked
            // stays disabled by its condition.
            service.UpdateToolbar(bar);

            Assert.True(bar.Items[0].Enabled);
            Assert.False(bar.Items[1].Enabled);
        }

        [Fact]
        public void ResLabelResolvesFromStringTable()
        {
            _ = tree.Value;

            // Only res: references are replaced; the unknown ${other} is left as written.
            Assert.Equal("<打开> ${other}", StringParser.Parse("<${res:Test.Open}> ${other}"));
        }
    }
}
