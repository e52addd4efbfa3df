using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;
using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Project
{
    /// <summary>
    /// A project of the open solution: its project file, read through the project-file reader.
    /// </summary>
    public interface IProject
    {
        string Name { get; }

        string FileName { get; }

        /// <summary>
        /// The folder of the project file.
        /// </summary>
        string Directory { get; }

        /// <summary>
        /// The assembly the build writes: OutputPath (with the target framework appended for SDK
        /// projects) + AssemblyName + .exe or .dll.
        /// </summary>
        string OutputAssemblyFullPath { get; }

        string RootNamespace { get; }

        /// <summary>
        /// The file items of the project (Compile, EmbeddedResource, None, Content), paths relative
        /// to the project folder, with the file each depends on (DependentUpon) or null.
        /// </summary>
        IList<KeyValuePair<string, string>> Items { get; }

        /// <summary>
        /// Adds a Compile item (depending on the given file when not null) to the project file.
        /// </summary>
        void AddCompileItem(string include, string dependentUpon);
    }

    /// <summary>
    /// A project file of the MSBuild format.
    /// </summary>
    public class MSBuildBasedProject : IProject
    {
        static readonly string[] itemTypes = { "Compile", "EmbeddedResource", "None", "Content" };

        readonly string fileName;
        Microsoft.Build.Evaluation.Project project;

        public MSBuildBasedProject(string fileName)
        {
            this.fileName = Path.GetFullPath(fileName);
            project = new Microsoft.Build.Evaluation.Project(new System.IO.Abstractions.FileSystem(), this.fileName);
        }

        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(fileName); }
        }

        public string FileName
        {
            get { return fileName; }
        }

        public string Directory
        {
            get { return Path.GetDirectoryName(fileName); }
        }

        string Property(string name, string defaultValue)
        {
            string value = project.GetPropertyValue(name);
            return value == "" ? defaultValue : value;
        }

        public string RootNamespace
        {
            get { return Property("RootNamespace", Name); }
        }

        public string OutputAssemblyFullPath
        {
            get
            {
                string outputPath = Property("OutputPath", @"bin\Debug\");
                if (XDocument.Load(fileName).Root.Attribute("Sdk") != null && Property("AppendTargetFrameworkToOutputPath", "true").ToLower() != "false")
                {
                    outputPath = Path.Combine(outputPath, Property("TargetFramework", ""));
                }
                string outputType = Property("OutputType", "Library").ToLower();
                string extension = outputType == "exe" || outputType == "winexe" ? ".exe" : ".dll";
                return Path.GetFullPath(Path.Combine(Directory, outputPath.Replace('\\', Path.DirectorySeparatorChar), Property("AssemblyName", Name) + extension));
            }
        }

        public IList<KeyValuePair<string, string>> Items
        {
            get
            {
                List<KeyValuePair<string, string>> items = new List<KeyValuePair<string, string>>();
                foreach (string itemType in itemTypes)
                {
                    foreach (Microsoft.Build.Evaluation.ProjectItem item in project.GetItems(itemType))
                    {
                        if (item.EvaluatedInclude != null)
                        {
                            items.Add(new KeyValuePair<string, string>(item.EvaluatedInclude, item.HasMetadata("DependentUpon") ? item.GetMetadataValue("DependentUpon") : null));
                        }
                    }
                }
                return items;
            }
        }

        public void AddCompileItem(string include, string dependentUpon)
        {
            XDocument document = XDocument.Load(fileName);
            XNamespace ns = document.Root.Name.Namespace;
            XElement item = new XElement(ns + "Compile", new XAttribute("Include", include));
            if (dependentUpon != null)
            {
                item.Add(new XElement(ns + "DependentUpon", dependentUpon));
            }
            XElement group = document.Root.Elements(ns + "ItemGroup").FirstOrDefault(g => g.Elements(ns + "Compile").Any());
            if (group == null)
            {
                group = new XElement(ns + "ItemGroup");
                document.Root.Add(group);
            }
            group.Add(item);
            // the file keeps its form: an XML declaration and a byte order mark only if it had them
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.OmitXmlDeclaration = document.Declaration == null;
            settings.Encoding = new UTF8Encoding(File.ReadAllBytes(fileName).Take(3).SequenceEqual(new byte[] { 0xEF, 0xBB, 0xBF }));
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                document.Save(writer);
            }
            project = new Microsoft.Build.Evaluation.Project(new System.IO.Abstractions.FileSystem(), fileName);
        }
    }

    /// <summary>
    /// The open solution: a .sln file with its projects, or a single project file.
    /// </summary>
    public class Solution
    {
        readonly List<IProject> projects = new List<IProject>();

        public Solution(string fileName)
        {
            FileName = Path.GetFullPath(fileName);
            if (Path.GetExtension(fileName).ToLower() == ".sln")
            {
                // Project("{type}") = "Name", "relative\path.csproj", "{guid}"
                Regex projectLine = new Regex("^Project\\(\"[^\"]*\"\\)\\s*=\\s*\"[^\"]*\"\\s*,\\s*\"([^\"]*)\"");
                foreach (string line in File.ReadAllLines(FileName))
                {
                    Match m = projectLine.Match(line);
                    string path = m.Success ? Path.Combine(Directory, m.Groups[1].Value.Replace('\\', Path.DirectorySeparatorChar)) : null;
                    if (path != null && File.Exists(path))
                    {
                        projects.Add(new MSBuildBasedProject(path));
                    }
                }
            }
            else
            {
                projects.Add(new MSBuildBasedProject(FileName));
            }
        }

        public string FileName { get; private set; }

        public string Name
        {
            get { return Path.GetFileNameWithoutExtension(FileName); }
        }

        public string Directory
        {
            get { return Path.GetDirectoryName(FileName); }
        }

        public IList<IProject> Projects
        {
            get { return projects; }
        }
    }

    /// <summary>
    /// The open solution and its current project, and the build events.
    /// </summary>
    public static class ProjectService
    {
        /// <summary>
        /// The open solution; null when none is open.
        /// </summary>
        public static Solution OpenSolution { get; private set; }

        /// <summary>
        /// The project the commands work on: the first project of the open solution.
        /// </summary>
        public static IProject CurrentProject { get; set; }

        public static event EventHandler SolutionLoaded;

        public static event EventHandler BuildStarted;

        public static event EventHandler<BuildEventArgs> BuildFinished;

        /// <summary>
        /// Opens a .sln file or a project file as the open solution; an error is shown when the
        /// file cannot be read.
        /// </summary>
        public static void LoadSolutionOrProject(string fileName)
        {
            Solution solution;
            try
            {
                solution = new Solution(fileName);
            }
            catch (Exception e)
            {
                MessageService.ShowError(e, fileName);
                return;
            }
            OpenSolution = solution;
            CurrentProject = solution.Projects.FirstOrDefault();
            if (SolutionLoaded != null)
            {
                SolutionLoaded(null, EventArgs.Empty);
            }
        }

        public static void RaiseEventStartBuild()
        {
            if (BuildStarted != null)
            {
                BuildStarted(null, EventArgs.Empty);
            }
        }

        public static void RaiseEventEndBuild(BuildEventArgs e)
        {
            if (BuildFinished != null)
            {
                BuildFinished(null, e);
            }
        }
    }
}
