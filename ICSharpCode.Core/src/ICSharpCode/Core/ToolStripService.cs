using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using ICSharpCode.Core;
namespace ICSharpCode.Core
{
    /// <summary>
    /// This class creates auto-run commands from add-in tree structures.
    /// </summary>
    public static class AutoService
    {
        /// <summary>
        /// Creates <see cref="AutoCommand"/>s for an
        /// <see cref="AddInTreeNode"/>.
        /// </summary>
        public static AutoCommand[] CreateToolStripItems(object owner, AddInTreeNode treeNode)
        {
            return (AutoCommand[])treeNode.BuildChildItems(owner).ToArray(typeof(AutoCommand));
        }

        public static AutoCommand[] CreateToolStripItems(object owner, string addInTreePath)
        {
            return CreateToolStripItems(owner, AddInTree.GetTreeNode(addInTreePath));
        }
    }

    public class TreeCommand : TreeNodeEx, IStatusUpdate
    {
        public static System.Converter<string, ICommand> LinkCommandCreator;

        object caller;
        Codon codon;

        ICommand menuCommand = null;

        string description = "";

        EventHandler clickHandler;

        ArrayList subItems;

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        /// <summary>
        /// Gets the <see cref="T:ICSharpCode.Core.ICommand">command</see>
        /// associated with this item.
        /// This property will create the command if it has not been done yet.
        /// </summary>
        public ICommand Command
        {
            get
            {
                if (menuCommand == null)
                {
                    CreateCommand();
                }
                return menuCommand;
            }
        }

        void CreateCommand()
        {
            try
            {
                string link = codon.Properties["link"];
                if (link != null && link.Length > 0)
                {
                    if (LinkCommandCreator == null)
                        throw new NotSupportedException("TreeCommand.LinkCommandCreator is not set, cannot create LinkCommands.");
                    menuCommand = LinkCommandCreator(codon.Properties["link"]);
                }
                else
                {
                    if (codon.Properties["type"] == "Menu")
                    {
                        // menu has no ICommand
                    }
                    else
                    {
                        menuCommand = (ICommand)codon.AddIn.CreateObject(codon.Properties["class"]);
                    }
                }

                if (menuCommand != null)
                {
                    menuCommand.Owner = caller;
                }
            }
            catch (Exception e)
            {
                MessageService.ShowError(e, "Can't create menu command : " + codon.Id);
            }
        }

        public TreeCommand(Codon codon, object caller) : this(codon, caller, false)
        {
        }

        public TreeCommand(Codon codon, object caller, bool createCommand) : this(codon, caller, createCommand, null)
        {
        }

        public TreeCommand(Codon codon, object caller, bool createCommand, ArrayList subItems)
        {
            this.caller = caller;
            this.codon = codon;
            this.subItems = subItems;
            if (createCommand)
            {
                CreateCommand();
            }
            UpdateText();
            if (subItems != null)
            {
                CreateDropDownItems();
            }
        }

        public TreeCommand(string label, EventHandler handler)
            : this(label)
        {
            this.clickHandler = handler;
        }
        
        public TreeCommand(string label)
        {
            codon = null;
            caller = null;
            this.Text = StringParser.Parse(label);
        }


        void CreateDropDownItems()
        {
            Nodes.Clear();
            foreach (object item in subItems)
            {
                if (item is TreeNodeEx)
                {
                    Nodes.Add((TreeNodeEx)item);
                    if (item is IStatusUpdate)
                    {
                        ((IStatusUpdate)item).UpdateStatus();
                        ((IStatusUpdate)item).UpdateText();
                    }
                }
                else
                {
                    ISubmenuBuilder builder = (ISubmenuBuilder)item;
                }

            }
        }

        public void DoClick(System.EventArgs e)
        {
            if (codon != null)
            {
                if (GetVisible() && Enabled)
                {
                    ICommand runCommand = Command;
                    if (runCommand != null)
                        runCommand.Run();
                }
            }
            else if (clickHandler != null)
            {
                clickHandler(this, e);
            }
        }

        public override bool Enabled
        {
            get
            {
                if (codon == null)
                {
                    return base.Enabled;
                }

                ConditionFailedAction action = codon.GetFailedAction(caller);
                bool enabled = !(action == ConditionFailedAction.Disable);
                if (menuCommand != null && menuCommand is ITreeCommand)
                    enabled &= (menuCommand as ITreeCommand).IsEnabled;
                return enabled;
            }
        }

        bool GetVisible()
        {
            if (codon == null)
                return true;
            return codon.GetFailedAction(caller) != ConditionFailedAction.Exclude;
        }

        public virtual void UpdateStatus()
        {
            if (codon != null)
            {
                if (String.IsNullOrEmpty(StateImageKey))
                {
                    if (codon.Properties.Contains("icon") && this.TreeView != null && this.TreeView.StateImageList != null)
                    {
                        if (!this.TreeView.StateImageList.Images.Keys.Contains(codon.Properties["icon"]))
                        {
                            System.Drawing.Image image = ResourceService.GetBitmap(codon.Properties["icon"]);
                            if (image != null)
                                this.TreeView.StateImageList.Images.Add(codon.Properties["icon"], image);
                        }
                        if (this.TreeView.StateImageList.Images.Keys.Contains(codon.Properties["icon"]))
                            this.StateImageKey = codon.Properties["icon"];
                    }
                }
            }

        }

        public virtual void UpdateText()
        {
            if (codon != null)
            {
                this.Text = StringParser.Parse(codon.Properties["label"]);
            }
        }

        public bool Visible
        {
            get
            {
                return GetVisible();
            }
            set
            {
                if (value) { /* Not do anything if set visible */ }
                else
                    this.Remove();//setting not visible causes it to be removed
            }
        }
    }
    /// <summary>
    /// Used inside the Workbench for the autorun=".." attribute of the codons.
    /// </summary>
    public class AutoItemDoozer : IDoozer
    {
        /// <summary>
        /// Handles conditions for itself.
        /// </summary>
        public bool HandleConditions
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the auto-run item from the specified codon.
        /// </summary>
        /// <param name="caller">
        /// The object that (indirectly) caused this doozer to build, e.g. a <see cref="Workbench"/>
        /// object when the menu is built within a workbench, or null when unknown.
        /// </param>
        /// <param name="codon">The codon to build the item from.</param>
        /// <param name="subItems">Contains the sub menu or toolbar items of this
        /// item.</param>
        /// <returns>
        /// The item that was built.
        /// </returns>
        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            return new AutoCommand(codon, caller, true);
        }
    }

    public class TreeItemDoozer : IDoozer
    {
        /// <summary>
        /// Handles conditions for itself.
        /// </summary>
        public bool HandleConditions
        {
            get
            {
                return true;
            }
        }
        /// <summary>
        /// Builds the tree item from the specified codon.
        /// </summary>
        /// <param name="caller">
        /// The object that (indirectly) caused this doozer to build, e.g. a <see cref="Workbench"/>
        /// object when the menu is built within a workbench, or null when unknown.
        /// </param>
        /// <param name="codon">The codon to build the item from.</param>
        /// <param name="subItems">Contains the sub menu or toolbar items of this
        /// item.</param>
        /// <returns>
        /// The item that was built.
        /// </returns>
        public object BuildItem(object caller, Codon codon, ArrayList subItems)
        {
            string type = codon.Properties.Contains("type") ? codon.Properties["type"] : "Item";
            if (!codon.Properties.Contains("moduleid") || Base.RightManager.RightInfo.HasModule(codon.Properties["moduleid"]) != "")
            {
                return null;
            }
            bool createCommand = (codon.Properties["loadclasslazy"] == "false");
            switch (type)
            {
                case "Item":
                    return new TreeCommand(codon, caller, createCommand, subItems);
                case "Menu":
                    return new TreeCommand(codon, caller, createCommand, subItems);
                default:
                    throw new System.NotSupportedException("unsupported tree node type : " + type);
            }
        }
    }


    public class AutoCommand : IStatusUpdate
    {
        object caller;
        Codon codon;

        ICommand menuCommand = null;

        public AutoCommand(Codon codon, object caller, bool createCommand)
        {
            this.caller = caller;
            this.codon = codon;
            if (createCommand)
            {
                CreateCommand();
            }
        }

        /// <summary>
        /// Gets the <see cref="T:ICSharpCode.Core.ICommand">command</see>
        /// associated with this item.
        /// This property will create the command if it has not been done yet.
        /// </summary>
        public ICommand Command
        {
            get
            {
                if (menuCommand == null)
                {
                    CreateCommand();
                }
                return menuCommand;
            }
        }

        void CreateCommand()
        {
            try
            {
                menuCommand = (ICommand)codon.AddIn.CreateObject(codon.Properties["class"]);

                if (menuCommand != null)
                {
                    menuCommand.Owner = caller;
                }
                
            }
            catch (Exception e)
            {
                MessageService.ShowError(e, "Can't create AutoRun command : " + codon.Id);
            }
        }

        public virtual void UpdateStatus()
        {
        }

        public virtual void UpdateText()
        {
        }

    }
}
