using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Build.Evaluation
{
    public class ProjectItem
    {
        private XElement Element;

        public ProjectItem(XElement element)
        {
            this.Element = element;
        }

        public string EvaluatedInclude
        {
            get
            {
                // Include is percent-decoded, so "My%20File.cs" becomes "My File.cs"; an item
                // without Include returns null.
                var value = (string)Element.Attribute("Include");
                if (value == null)
                    return null;
                return System.Uri.UnescapeDataString(value);
            } 
        }

        public bool HasMetadata(string name)
        {
            return Element.Descendants(Element.Document.Root.Name.Namespace + name).Any();
        }

        public string GetMetadataValue(string name)
        {
            // Throws when the metadata is absent, so check HasMetadata first.
            return Element.Descendants(Element.Document.Root.Name.Namespace + name).First().Value;
        }

    }
}
