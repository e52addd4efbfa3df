/*
 * Shows the open solution as a tree. The pad registers itself as the static instance, hosts the
 * tree control and redraws it whenever a solution loads. The control builds each project's branch
 * from project.Items: AddItems first splits items into plain files grouped by folder and dependent
 * files keyed by their parent. AddFolder then walks that folder map recursively, putting sorted
 * subfolders before sorted files. RefreshProject rebuilds one project's branch and selects a file
 * in it. Each node's Tag path is what double-click, lookup and refresh use.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Project
{
    /// <summary>
    /// The project browser pad: the tree of the open solution.
    /// </summary>
    public class ProjectBrowserPad : UserControl
    {
        /// <summary>
        /// Holds the most recently constructed pad; each new pad replaces it.
        /// </summary>
        static ProjectBrowserPad instance;

        readonly ProjectBrowserControl projectBrowserControl = new ProjectBrowserControl();

        /// <summary>
        /// The pad, once the workbench has made it.
        /// </summary>
        public static ProjectBrowserPad Instance
        {
            get { return instance; }
        }

        public ProjectBrowserPad()
        {
            instance = this;
            projectBrowserControl.Dock = DockStyle.Fill;
            Controls.Add(projectBrowserControl);
            projectBrowserControl.ViewSolution(ProjectService.OpenSolution);
            // The handler is removed again in Dispose, so a disposed pad stops reacting to
            // solution loads.
            ProjectService.SolutionLoaded += SolutionLoaded;
        }

        public ProjectBrowserControl ProjectBrowserControl
        {
            get { return projectBrowserControl; }
        }

        void SolutionLoaded(object sender, EventArgs e)
        {
            projectBrowserControl.ViewSolution(ProjectService.OpenSolution);
        }

        /// <summary>
        /// Shows the pad in front of the other pads of the workbench.
        /// </summary>
        public new void BringToFront()
        {
            // The workbench's descriptor for this pad type is preferred; with no workbench or no
            // descriptor, the control falls back to the ordinary control BringToFront.
            PadDescriptor pad = WorkbenchSingleton.Workbench == null ? null : WorkbenchSingleton.Workbench.PadContentCollection.FirstOrDefault(p => p.Class == GetType().FullName);
            if (pad != null)
            {
                pad.BringPadToFront();
            }
            else
            {
                base.BringToFront();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                ProjectService.SolutionLoaded -= SolutionLoaded;
            }
            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// The tree of a solution: its projects, their folders (in the order of
    /// <see cref="SortManager.GetFolderSortOrder"/>) and files (pages in the order of
    /// <see cref="FileInfoSortByNumber"/>); a file's dependent files (DependentUpon) below it.
    /// A node's Tag is the full path of its folder or file.
    /// </summary>
    public class ProjectBrowserControl : UserControl
    {
        readonly TreeView treeView = new TreeView();

        public ProjectBrowserControl()
        {
            treeView.Dock = DockStyle.Fill;
            treeView.HideSelection = false;
            // The Tag is passed as a string, so solution and project nodes pass their file names
            // too.
            treeView.NodeMouseDoubleClick += delegate(object sender, TreeNodeMouseClickEventArgs e) { PageDesignerView.OpenPage(e.Node.Tag as string); };
            Controls.Add(treeView);
        }

        /// <summary>
        /// The node of the solution; null when no solution is shown.
        /// </summary>
        public TreeNode RootNode
        {
            get { return treeView.Nodes.Count == 0 ? null : treeView.Nodes[0]; }
        }

        public void ViewSolution(Solution solution)
        {
            // BeginUpdate and EndUpdate suppress a repaint per node. Clearing first means a null
            // solution leaves an empty tree.
            treeView.BeginUpdate();
            treeView.Nodes.Clear();
            if (solution != null)
            {
                TreeNode root = new TreeNode(solution.Name);
                root.Tag = solution.FileName;
                foreach (IProject project in solution.Projects)
                {
                    TreeNode projectNode = new TreeNode(project.Name);
                    projectNode.Tag = project.FileName;
                    AddItems(projectNode, project);
                    root.Nodes.Add(projectNode);
                }
                treeView.Nodes.Add(root);
                root.ExpandAll();
            }
            treeView.EndUpdate();
        }

        /// <summary>
        /// Shows the project's items again (after the project file changed) and selects the node
        /// of the file, when given.
        /// </summary>
        public void RefreshProject(IProject project, string selectFileName)
        {
            // The project's node is matched by an exact comparison of its Tag with
            // project.FileName. When no solution is shown or the project isn't in it, nothing
            // changes.
            TreeNode projectNode = RootNode == null ? null : RootNode.Nodes.Cast<TreeNode>().FirstOrDefault(n => (string)n.Tag == project.FileName);
            if (projectNode == null)
            {
                return;
            }
            treeView.BeginUpdate();
            projectNode.Nodes.Clear();
            AddItems(projectNode, project);
            projectNode.ExpandAll();
            treeView.EndUpdate();
            // The search covers only this project's branch. A name that isn't found, or null,
            // leaves the current selection as it was.
            TreeNode selected = FindNode(projectNode.Nodes, selectFileName);
            if (selected != null)
            {
                treeView.SelectedNode = selected;
            }
        }

        /// <summary>
        /// A depth-first, pre-order search; the first node whose Tag equals the name wins.
        /// </summary>
        static TreeNode FindNode(TreeNodeCollection nodes, string fileName)
        {
            foreach (TreeNode node in nodes)
            {
                if ((string)node.Tag == fileName)
                {
                    return node;
                }
                TreeNode found = FindNode(node.Nodes, fileName);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        static void AddItems(TreeNode projectNode, IProject project)
        {
            // folder (relative, "" for the project folder) -> its files
            SortedDictionary<string, List<string>> folders = new SortedDictionary<string, List<string>>();
            // Keyed by the parent's path relative to the project. For example,
            // "Pages\A1.Designer.cs" with DependentUpon "A1.cs" is listed under "Pages\A1.cs".
            Dictionary<string, List<string>> dependents = new Dictionary<string, List<string>>();
            foreach (KeyValuePair<string, string> item in project.Items)
            {
                string include = item.Key.Replace('\\', Path.DirectorySeparatorChar);
                // An item in the project folder itself gets "", the key of the root.
                string folder = Path.GetDirectoryName(include);
                if (item.Value != null)
                {
                    // Dependent items are kept out of the folder map, so they appear only beneath
                    // their parent file.
                    string parent = Path.Combine(folder, item.Value.Replace('\\', Path.DirectorySeparatorChar));
                    if (!dependents.ContainsKey(parent))
                    {
                        dependents[parent] = new List<string>();
                    }
                    dependents[parent].Add(include);
                    continue;
                }
                // Registers the folder and every missing ancestor, stopping at the first one
                // already known. For example, the first "A\B\x.cs" adds "A\B", "A" and "". The
                // break at "" is needed because the root has no parent to step to.
                for (string f = folder; !folders.ContainsKey(f); f = Path.GetDirectoryName(f))
                {
                    folders[f] = new List<string>();
                    if (f == "")
                    {
                        break;
                    }
                }
                folders[folder].Add(include);
            }
            AddFolder(projectNode, "", folders, dependents, project.Directory);
        }

        static void AddFolder(TreeNode node, string folder, SortedDictionary<string, List<string>> folders, Dictionary<string, List<string>> dependents, string projectDirectory)
        {
            // Direct subfolders are the keys whose parent is this folder. The root "" is excluded,
            // since it is nobody's child. They are ordered by GetFolderSortOrder of the folder
            // name, lower first, with ties broken by ordinal path.
            List<string> subFolders = folders.Keys.Where(f => f != "" && Path.GetDirectoryName(f) == folder).ToList();
            subFolders.Sort((x, y) => SortManager.GetFolderSortOrder(Path.GetFileName(x)) != SortManager.GetFolderSortOrder(Path.GetFileName(y))
                ? SortManager.GetFolderSortOrder(Path.GetFileName(x)) - SortManager.GetFolderSortOrder(Path.GetFileName(y))
                : string.CompareOrdinal(x, y));
            foreach (string subFolder in subFolders)
            {
                TreeNode folderNode = new TreeNode(Path.GetFileName(subFolder));
                folderNode.Tag = Path.Combine(projectDirectory, subFolder);
                // The subfolder is filled recursively before being attached, so deeper folders are
                // complete when added.
                AddFolder(folderNode, subFolder, folders, dependents, projectDirectory);
                node.Nodes.Add(folderNode);
            }
            // An ArrayList is used because FileInfoSortByNumber is a non-generic IComparer. Each
            // FileInfoEx reads its stored page order while it is constructed.
            ArrayList files = new ArrayList();
            // The root has no entry when every item is a dependent, hence the empty fallback.
            // Subfolders always have an entry, because they come from the map's own keys.
            foreach (string file in folders.ContainsKey(folder) ? folders[folder] : new List<string>())
            {
                files.Add(new FileInfoEx(Path.Combine(projectDirectory, file)));
            }
            files.Sort(new FileInfoSortByNumber());
            foreach (FileInfoEx file in files)
            {
                TreeNode fileNode = new TreeNode(file.File.Name);
                fileNode.Tag = file.File.FullName;
                // Removes the project directory prefix to recover the relative path used as the
                // dependents key. For example, "C:\p\Pages\A1.cs" under "C:\p" gives
                // "Pages\A1.cs".
                string include = file.File.FullName.Substring(projectDirectory.Length).TrimStart(Path.DirectorySeparatorChar);
                if (dependents.ContainsKey(include))
                {
                    // Dependents are added in the order of the project's items, unsorted.
                    foreach (string dependent in dependents[include])
                    {
                        TreeNode dependentNode = new TreeNode(Path.GetFileName(dependent));
                        dependentNode.Tag = Path.Combine(projectDirectory, dependent);
                        fileNode.Nodes.Add(dependentNode);
                    }
                }
                node.Nodes.Add(fileNode);
            }
        }
    }
}
