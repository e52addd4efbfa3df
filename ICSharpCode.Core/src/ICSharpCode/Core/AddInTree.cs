using System;
using System.Collections;
using System.Collections.Generic;

namespace ICSharpCode.Core
{
    /// <summary>
    /// The tree of paths and codons read from the add-in files. Paths are '/'-separated;
    /// the codons nested inside a codon live at the path "&lt;parent path&gt;/&lt;codon id&gt;".
    /// </summary>
    public static class AddInTree
    {
        static readonly List<AddIn> addIns = new List<AddIn>();
        static readonly AddInTreeNode rootNode = new AddInTreeNode();
        static readonly Dictionary<string, IDoozer> doozers = new Dictionary<string, IDoozer>();
        static readonly Dictionary<string, IConditionEvaluator> conditionEvaluators = new Dictionary<string, IConditionEvaluator>();

        static AddInTree()
        {
            doozers.Add("Class", new ClassDoozer());
            doozers.Add("MenuItem", new ICSharpCode.Core.WinForms.MenuItemDoozer());
            doozers.Add("ToolbarItem", new ICSharpCode.Core.WinForms.ToolbarItemDoozer());
        }

        public static IList<AddIn> AddIns
        {
            get { return addIns.AsReadOnly(); }
        }

        /// <summary>
        /// Doozers by codon element name; the add-in files add theirs with &lt;Doozer name class&gt;.
        /// </summary>
        public static Dictionary<string, IDoozer> Doozers
        {
            get { return doozers; }
        }

        public static Dictionary<string, IConditionEvaluator> ConditionEvaluators
        {
            get { return conditionEvaluators; }
        }

        /// <summary>
        /// Reads an add-in file, registers its doozers and condition evaluators and merges its
        /// paths into the tree.
        /// </summary>
        public static AddIn Load(string fileName)
        {
            AddIn addIn = AddIn.Load(fileName);
            foreach (Runtime runtime in addIn.Runtimes)
            {
                foreach (KeyValuePair<string, string> pair in runtime.DoozerClasses)
                {
                    doozers[pair.Key] = (IDoozer)runtime.CreateInstance(pair.Value);
                }
                foreach (KeyValuePair<string, string> pair in runtime.ConditionEvaluatorClasses)
                {
                    conditionEvaluators[pair.Key] = (IConditionEvaluator)runtime.CreateInstance(pair.Value);
                }
            }
            foreach (KeyValuePair<string, List<Codon>> path in addIn.Paths)
            {
                CreatePath(path.Key).Codons.AddRange(path.Value);
            }
            addIns.Add(addIn);
            return addIn;
        }

        static AddInTreeNode CreatePath(string path)
        {
            AddInTreeNode node = rootNode;
            foreach (string part in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                AddInTreeNode child;
                if (!node.ChildNodes.TryGetValue(part, out child))
                {
                    child = new AddInTreeNode();
                    node.ChildNodes.Add(part, child);
                }
                node = child;
            }
            return node;
        }

        /// <summary>
        /// Gets the node at the path; throws <see cref="TreePathNotFoundException"/> when it does not exist.
        /// </summary>
        public static AddInTreeNode GetTreeNode(string path)
        {
            AddInTreeNode node = rootNode;
            foreach (string part in path.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries))
            {
                if (!node.ChildNodes.TryGetValue(part, out node))
                {
                    throw new TreePathNotFoundException(path);
                }
            }
            return node;
        }

        /// <summary>
        /// Builds the one item named by the last part of the path from the codon of that id
        /// in the parent node (e.g. "/Workspace/Rights" is codon "Rights" in "/Workspace").
        /// </summary>
        public static object BuildItem(string path, object caller)
        {
            int pos = path.LastIndexOf('/');
            AddInTreeNode parent = GetTreeNode(path.Substring(0, pos));
            return parent.BuildChildItem(path.Substring(pos + 1), caller);
        }

        /// <summary>
        /// Builds the items of all codons in the path. A missing path gives an empty list when
        /// throwOnNotFound is false.
        /// </summary>
        public static List<T> BuildItems<T>(string path, object caller, bool throwOnNotFound = true)
        {
            AddInTreeNode node;
            try
            {
                node = GetTreeNode(path);
            }
            catch (TreePathNotFoundException)
            {
                if (throwOnNotFound)
                    throw;
                return new List<T>();
            }
            return node.BuildChildItems<T>(caller);
        }
    }

    public class AddInTreeNode
    {
        readonly Dictionary<string, AddInTreeNode> childNodes = new Dictionary<string, AddInTreeNode>();
        readonly List<Codon> codons = new List<Codon>();

        public Dictionary<string, AddInTreeNode> ChildNodes
        {
            get { return childNodes; }
        }

        public List<Codon> Codons
        {
            get { return codons; }
        }

        /// <summary>
        /// Builds every codon of this node in order; items a doozer or condition drops (null) are left out.
        /// </summary>
        public ArrayList BuildChildItems(object caller)
        {
            ArrayList items = new ArrayList(codons.Count);
            foreach (Codon codon in codons)
            {
                object result = BuildCodon(codon, caller);
                if (result != null)
                {
                    items.Add(result);
                }
            }
            return items;
        }

        public List<T> BuildChildItems<T>(object caller)
        {
            List<T> items = new List<T>();
            foreach (object item in BuildChildItems(caller))
            {
                items.Add((T)item);
            }
            return items;
        }

        public object BuildChildItem(string childItemID, object caller)
        {
            foreach (Codon codon in codons)
            {
                if (codon.Id == childItemID)
                {
                    return BuildCodon(codon, caller);
                }
            }
            throw new TreePathNotFoundException(childItemID);
        }

        object BuildCodon(Codon codon, object caller)
        {
            ArrayList subItems = null;
            AddInTreeNode subNode;
            if (codon.Id != null && childNodes.TryGetValue(codon.Id, out subNode))
            {
                subItems = subNode.BuildChildItems(caller);
            }
            return codon.BuildItem(caller, subItems);
        }
    }

    [Serializable]
    public class TreePathNotFoundException : Exception
    {
        public TreePathNotFoundException(string path) : base("Treepath not found: " + path)
        {
        }
    }
}
