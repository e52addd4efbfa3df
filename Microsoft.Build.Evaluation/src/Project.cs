using System.Collections.Generic;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using System.Xml;
using System.Xml.Linq;

namespace Microsoft.Build.Evaluation
{
    public class Project
    {
        private readonly XDocument document;

        public string DirectoryPath { get; private set; }

        public Project(IFileSystem fileSystem, string fileName)
        {
            DirectoryPath = fileSystem.Path.GetDirectoryName(fileName);
            // The whole file is read through the injected file system so tests can supply an
            // in-memory project; the parser then sees only a string, never a path.
            var fileContents = fileSystem.File.ReadAllText(fileName);
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = null };
            using (var reader = XmlReader.Create(new StringReader(fileContents), settings))
            {
                document = XDocument.Load(reader);
            }
        }

        public string GetPropertyValue(string name)
        {
            // Elements are matched in the root's namespace, so a project with a default xmlns
            // still resolves. Only the first match counts, and a missing property yields an empty
            // string rather than null.
            var propertyElement = document
                .Descendants(document.Root.Name.Namespace + "PropertyGroup")
                .Descendants(document.Root.Name.Namespace + name)
                .FirstOrDefault();

            return propertyElement != null ? propertyElement.Value : string.Empty;
        }

        public ICollection<ProjectItem> GetItems(string itemType)
        {
            // Every matching element under any ItemGroup becomes an item, in document order.
            return document
                .Descendants(document.Root.Name.Namespace + "ItemGroup")
                .Descendants(document.Root.Name.Namespace + itemType)
                .Select(element => new ProjectItem(element))
                .ToList();
        }
    }
}
