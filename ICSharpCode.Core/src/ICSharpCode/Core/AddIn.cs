/*
 * Reads one add-in XML file into memory. The root element's attributes become properties, each
 * Runtime child yields Runtime objects for imported assemblies, and each Path element is walked
 * into codon lists keyed by path string. Codons inside Condition elements carry the accumulated
 * conditions. A codon's child elements are stored under a sub-path named after its id. Loading the
 * file creates Runtime objects without loading their assemblies; an assembly is resolved when an
 * object is first created from it. CreateObject asks the runtimes in file order and takes the
 * first one that knows the class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;

namespace ICSharpCode.Core
{
    /// <summary>
    /// One add-in file: &lt;AddIn name=".."&gt; with &lt;Runtime&gt;&lt;Import assembly=".."&gt; entries
    /// (which may declare &lt;Doozer name class/&gt; and &lt;ConditionEvaluator name class/&gt;) and
    /// &lt;Path name=".."&gt; elements holding codons, optionally inside &lt;Condition name action&gt;.
    /// </summary>
    public class AddIn
    {
        /// <summary>
        /// Properties yields an empty string for a missing key, so Name is empty when the root has
        /// no name attribute.
        /// </summary>
        readonly Properties properties = new Properties();
        readonly List<Runtime> runtimes = new List<Runtime>();
        /// <summary>
        /// A path that appears more than once in the file reuses the same list, so its codons
        /// append in file order.
        /// </summary>
        readonly Dictionary<string, List<Codon>> paths = new Dictionary<string, List<Codon>>();
        string fileName;

        public string Name
        {
            get { return properties["name"]; }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public Properties Properties
        {
            get { return properties; }
        }

        public List<Runtime> Runtimes
        {
            get { return runtimes; }
        }

        /// <summary>
        /// Codons of this file by path, in file order.
        /// </summary>
        public Dictionary<string, List<Codon>> Paths
        {
            get { return paths; }
        }

        /// <summary>
        /// Creates an object of the named class from the first runtime assembly that holds it.
        /// </summary>
        public object CreateObject(string className)
        {
            foreach (Runtime runtime in runtimes)
            {
                // A runtime whose assembly lacks the class returns null and the next runtime is
                // tried. Loading that runtime's assembly happens inside this call and can throw.
                object o = runtime.CreateInstance(className);
                if (o != null)
                {
                    return o;
                }
            }
            // After logging, the caller receives null instead of an exception.
            LoggingService.Error("Cannot create object: " + className + " (add-in " + Name + ")");
            return null;
        }

        public static AddIn Load(string fileName)
        {
            AddIn addIn = new AddIn();
            // The absolute path is stored and its folder becomes the hint path for this file's
            // assemblies.
            addIn.fileName = Path.GetFullPath(fileName);
            string hintPath = Path.GetDirectoryName(addIn.fileName);
            XmlDocument doc = new XmlDocument();
            doc.Load(fileName);
            // Every root attribute is copied, not only name.
            foreach (XmlAttribute attribute in doc.DocumentElement.Attributes)
            {
                addIn.properties[attribute.Name] = attribute.Value;
            }
            // Child elements other than Runtime and Path are skipped.
            foreach (XmlElement element in ChildElements(doc.DocumentElement))
            {
                switch (element.Name)
                {
                    case "Runtime":
                        // Every element child of Runtime is read as an import, whatever its
                        // element name.
                        foreach (XmlElement import in ChildElements(element))
                        {
                            addIn.runtimes.Add(Runtime.Read(import, hintPath));
                        }
                        break;
                    case "Path":
                        // The top-level codons of a path start with no conditions.
                        addIn.ReadCodons(element, element.GetAttribute("name"), new List<Condition>());
                        break;
                }
            }
            return addIn;
        }

        void ReadCodons(XmlElement parent, string path, List<Condition> conditions)
        {
            List<Codon> codons;
            if (!paths.TryGetValue(path, out codons))
            {
                codons = new List<Codon>();
                paths.Add(path, codons);
            }
            foreach (XmlElement element in ChildElements(parent))
            {
                if (element.Name == "Condition")
                {
                    // The outer list is copied before adding, so a Condition's entry does not leak
                    // to its sibling elements, while nested Conditions pile up from outer to
                    // inner.
                    List<Condition> inner = new List<Condition>(conditions);
                    inner.Add(new Condition(element.GetAttribute("name"), ReadProperties(element)));
                    ReadCodons(element, path, inner);
                    continue;
                }
                // Each codon gets its own array snapshot of the conditions; its element name later
                // picks the doozer that builds it.
                Codon codon = new Codon(this, element.Name, ReadProperties(element), conditions.ToArray());
                codons.Add(codon);
                if (ChildElements(element).Count > 0)
                {
                    // Children go under the sub-path parent/id, without the enclosing conditions:
                    // codon "File" under "/Menu/" puts them at "/Menu/File", and TrimEnd avoids a
                    // double slash.
                    ReadCodons(element, path.TrimEnd('/') + "/" + codon.Id, new List<Condition>());
                }
            }
        }

        static Properties ReadProperties(XmlElement element)
        {
            Properties properties = new Properties();
            foreach (XmlAttribute attribute in element.Attributes)
            {
                properties[attribute.Name] = attribute.Value;
            }
            return properties;
        }

        /// <summary>
        /// Text, comment and whitespace nodes are filtered out, leaving only element nodes in
        /// document order.
        /// </summary>
        internal static List<XmlElement> ChildElements(XmlElement parent)
        {
            List<XmlElement> elements = new List<XmlElement>();
            foreach (XmlNode node in parent.ChildNodes)
            {
                if (node is XmlElement)
                {
                    elements.Add((XmlElement)node);
                }
            }
            return elements;
        }
    }

    /// <summary>
    /// One imported assembly of an add-in. It is loaded on first use: an assembly of that name
    /// already in the process, else the file beside the add-in file, else by name.
    /// </summary>
    public class Runtime
    {
        readonly string assembly;
        readonly string hintPath;
        Assembly loadedAssembly;
        readonly Dictionary<string, string> doozerClasses = new Dictionary<string, string>();
        readonly Dictionary<string, string> conditionEvaluatorClasses = new Dictionary<string, string>();

        public Runtime(string assembly, string hintPath)
        {
            this.assembly = assembly;
            this.hintPath = hintPath;
        }

        public string Assembly
        {
            get { return assembly; }
        }

        public Dictionary<string, string> DoozerClasses
        {
            get { return doozerClasses; }
        }

        public Dictionary<string, string> ConditionEvaluatorClasses
        {
            get { return conditionEvaluatorClasses; }
        }

        public Assembly LoadedAssembly
        {
            get
            {
                if (loadedAssembly == null)
                {
                    // A .dll or .exe extension is dropped to get the simple name, so "Foo.dll"
                    // matches a loaded assembly named "Foo"; a name without an extension is used
                    // as it is.
                    string name = assembly.EndsWith(".dll", StringComparison.OrdinalIgnoreCase) || assembly.EndsWith(".exe", StringComparison.OrdinalIgnoreCase)
                        ? Path.GetFileNameWithoutExtension(assembly) : assembly;
                    foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
                    {
                        // Reusing an assembly already in the process avoids loading a second copy
                        // from the file.
                        if (a.GetName().Name == name)
                        {
                            loadedAssembly = a;
                            return a;
                        }
                    }
                    string file = Path.Combine(hintPath, assembly);
                    // Otherwise the file next to the add-in is loaded if present, else the
                    // assembly is loaded by name. If either throws, loadedAssembly stays null and
                    // the next access tries again.
                    loadedAssembly = File.Exists(file) ? System.Reflection.Assembly.LoadFrom(file) : System.Reflection.Assembly.Load(name);
                }
                return loadedAssembly;
            }
        }

        /// <summary>
        /// Creates an instance of the class when this assembly holds it, otherwise returns null.
        /// </summary>
        public object CreateInstance(string className)
        {
            // GetType needs the namespace-qualified name and returns null when the type is absent;
            // Activator needs a public parameterless constructor.
            Type type = LoadedAssembly.GetType(className);
            if (type == null)
            {
                return null;
            }
            return Activator.CreateInstance(type);
        }

        internal static Runtime Read(XmlElement import, string hintPath)
        {
            Runtime runtime = new Runtime(import.GetAttribute("assembly"), hintPath);
            foreach (XmlElement element in AddIn.ChildElements(import))
            {
                if (element.Name == "Doozer")
                {
                    // A repeated name within one import keeps the last class given.
                    runtime.doozerClasses[element.GetAttribute("name")] = element.GetAttribute("class");
                }
                else if (element.Name == "ConditionEvaluator")
                {
                    runtime.conditionEvaluatorClasses[element.GetAttribute("name")] = element.GetAttribute("class");
                }
            }
            return runtime;
        }
    }
}
