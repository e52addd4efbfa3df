using System.Collections.Generic;
using System.Xml;
using System.IO;

namespace ICSharpCode.TextEditor.Src.Document.CodeSnippets
{
    /// <summary>
    /// Holds one template: the keyword typed before Tab and the text that replaces it.
    /// </summary>
    public class CodeSnippet
    {
        private string key;
        private string body;

        public CodeSnippet(string key, string body)
        {
            this.key = key;
            this.body = body;
        }

        public string Key
        {
            get { return key; }
        }

        public string Body
        {
            get { return body; }
        }

        /// <summary>
        /// Every element named "Codes" anywhere in the file becomes a snippet; each must carry a
        /// "key" attribute or the lookup throws.
        /// </summary>
        public static IEnumerable<CodeSnippet> LoadFromXmlFile(string file)
        {
            XmlDocument d = new XmlDocument();
            d.Load(file);
            var codes = new List<CodeSnippet>();

            foreach (XmlNode codeNode in d.GetElementsByTagName("Codes"))
            {
                var key = codeNode.Attributes["key"].Value;
                var body = codeNode.InnerText;
                codes.Add(new CodeSnippet(key, body));
            }
            return codes;
        }

        public static void SaveCodeSnippetsInFile(IEnumerable<CodeSnippet> codes, string file)
        {
            // Overwrites the file as UTF-8; the body is escaped, keys are identifiers.
            var f = new StreamWriter(file);
            f.WriteLine("<?xml version=\"1.0\" encoding=\"utf-8\"?>");
            f.WriteLine("<CodeSnippets>");
            foreach (var codeSnippet in codes)
            {
                // ToString supplies the key attribute, giving <Codes key="...">body</Codes>, the
                // shape LoadFromXmlFile reads back.
                f.WriteLine("<Codes " + codeSnippet + ">" + System.Security.SecurityElement.Escape(codeSnippet.body) + "</Codes>");
            }
            f.WriteLine("</CodeSnippets>");
            f.Close();
        }

        public override string ToString()
        {
            return "key=\"" + key + "\"";
        }
    }
}
