using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Collections.Specialized;
using System.Xml;
using System.Text.RegularExpressions;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Description and per-argument texts read from an XML documentation comment.
    /// </summary>
    public class Summary : INotifyPropertyChanged
    {
        private string description = "";
        private NameValueCollection arguments = new NameValueCollection();

        public Summary()
        {

        }

        /// <summary>
        /// Parsing starts at the first "&lt;summary&gt;", and anything before it is dropped. Text
        /// without one gives an empty Description and no arguments.
        /// </summary>
        public Summary(string text)
        {
            XmlDocument xmlDocument = new XmlDocument();
            // With no resolver, no external DTD or entity is fetched while loading.
            xmlDocument.XmlResolver = null;

            if (text.IndexOf("<summary>") >= 0)
            {
                text = text.Substring(text.IndexOf("<summary>")).Replace("---", string.Empty);

                // Wrapping the text in one root lets summary and several argument elements form a
                // single document. Malformed markup makes LoadXml throw an XmlException.
                string xml = string.Format("<?xml version=\"1.0\" encoding=\"UTF-8\"?><member>{0}</member>", text);
                xmlDocument.LoadXml(xml);

                XmlNodeList textNodes = xmlDocument.DocumentElement.ChildNodes;

                foreach (XmlNode node in textNodes)
                {
                    if (node.Name == "summary")
                        Description = Regex.Unescape(node.InnerText);
                    else if (node.Name == "argument")
                    {
                        // A repeated name appends a value to the existing key rather than adding a
                        // new position.
                        Arguments.Add(node.Attributes["name"].Value, Regex.Unescape(node.InnerText));
                    }
                }
            }
        }

        public string Description
        {
            get { return description; }
            set
            {
                if (this.description != value)
                {
                    this.description = value;
                    OnPropertyChanged(() => Description);
                }
            }
        }
        public NameValueCollection Arguments
        {
            get { return arguments; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public void OnPropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler == null || propertyExpression == null)
                return;

            MemberExpression member = propertyExpression.Body as MemberExpression;
            if (member != null)
                handler(this, new PropertyChangedEventArgs(member.Member.Name));
        }
    }
}
