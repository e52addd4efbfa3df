/*
 * Keeps a short list of recent logins in an XML file in the personal config directory. WriteXml
 * first calls ReadName_XML so the file exists, then loads it and finds the first File element
 * whose first child has CompareType "TwoCompare". It drops the oldest entry when the list is full,
 * removes an earlier entry with the same name and appends the new one as a ComBoxs element with
 * four children. ReadXml walks the same element and turns each entry into a LoginRecordInfo in
 * file order, so the most recent login comes last.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ICSharpCode.SharpDevelop
{
    public class LoginRecordService
    {
        public static List<LoginRecordInfo> ReadXml()
        {
            List<LoginRecordInfo> records = new List<LoginRecordInfo>();
            // A missing file gives an empty list, not an error; only WriteXml creates the file.
            String loginNumberPath = PersonOptionService.configDirectory + "\\LogionNumber.xml";
            if (!File.Exists(loginNumberPath))
            {
                return records;
            }
            else
            {
                XmlDocument xmlDocument = new XmlDocument();
                xmlDocument.Load(loginNumberPath);
                XmlNodeList nodelist = xmlDocument.GetElementsByTagName("File");
                foreach (XmlNode node in nodelist)
                {
                    // Only the first File whose first child has CompareType=TwoCompare is read;
                    // the break below skips any later match.
                    if (node.FirstChild.Attributes["CompareType"].Value == "TwoCompare")
                    {
                        // Child 0 is the DesCription element written by ReadName_XML, so entries
                        // start at index 1.
                        for (int j = 1; j <= node.FirstChild.ChildNodes.Count - 1; j++)
                        {

                            string name = node.FirstChild.ChildNodes[j].ChildNodes[0].InnerText;
                            LoginRecordInfo loginrecordinfo = new LoginRecordInfo();
                            loginrecordinfo.Name = name;
                            // An entry with four children (count 4 > 3) fills every field; a
                            // shorter one keeps only Name, leaving Pwd, JsmxId and CName null.
                            if (node.FirstChild.ChildNodes[j].ChildNodes.Count > 3)
                            {
                                string pwd = node.FirstChild.ChildNodes[j].ChildNodes[1].InnerText;
                                string jsmxId = node.FirstChild.ChildNodes[j].ChildNodes[2].InnerText;
                                string cname = node.FirstChild.ChildNodes[j].ChildNodes[3].InnerText;
                                loginrecordinfo.Pwd = pwd;
                                loginrecordinfo.JsmxId = jsmxId;
                                loginrecordinfo.CName = cname;
                            }
                            records.Add(loginrecordinfo);

                        }

                        break;
                    }
                }

                return records;
            }
        }
        public static void WriteXml(LoginRecordInfo loginRecordInfo)
        {
            // Must run before Load so the file exists; on a first write it creates the empty
            // skeleton.
            ReadName_XML();
            XmlDocument xmlDocument = new XmlDocument();
            string serverRoleStorePath = PersonOptionService.configDirectory + "\\LogionNumber.xml";
            xmlDocument.Load(serverRoleStorePath);
            XmlNodeList nodelist = xmlDocument.GetElementsByTagName("File");
            foreach (XmlNode node in nodelist)
            {
                if (node.FirstChild.Attributes["CompareType"].Value == "TwoCompare")
                {
                    // The count includes the DesCription node. With 10 children (9 entries) the
                    // oldest entry at index 1 is removed, giving 9, and the append below brings
                    // the total back to 10, so at most 9 logins are kept.
                    if (node.FirstChild.ChildNodes.Count >= 10)
                    {
                        node.FirstChild.RemoveChild(node.FirstChild.ChildNodes[1]);
                    }
                    // Removing the first entry with the same name before appending moves a
                    // repeated login to the end instead of storing it twice.
                    for (int j = 1; j <= node.ChildNodes[0].ChildNodes.Count - 1; j++)
                    {
                        if (node.ChildNodes[0].ChildNodes[j].ChildNodes[0].InnerText == loginRecordInfo.Name)
                        {
                            try
                            {
                                node.FirstChild.RemoveChild(node.ChildNodes[0].ChildNodes[j]);
                                break;
                            }
                            catch
                            {

                            }

                        }
                    }
                    // Children are written in the order that ReadXml reads them: name, password,
                    // id, display name.
                    XmlElement xeCombox = xmlDocument.CreateElement("ComBoxs");
                    XmlElement xeComBox1 = xmlDocument.CreateElement("ComBox1");
                    xeComBox1.InnerText = loginRecordInfo.Name;
                    XmlElement xeComBox2 = xmlDocument.CreateElement("ComBox2");
                    xeComBox2.InnerText = loginRecordInfo.Pwd;
                    XmlElement xeComBox3 = xmlDocument.CreateElement("ComBox3");
                    xeComBox3.InnerText = loginRecordInfo.JsmxId;
                    XmlElement xeComBox4 = xmlDocument.CreateElement("ComBox4");
                    xeComBox4.InnerText = loginRecordInfo.CName;
                    xeCombox.AppendChild(xeComBox1);
                    xeCombox.AppendChild(xeComBox2);
                    xeCombox.AppendChild(xeComBox3);
                    xeCombox.AppendChild(xeComBox4);
                    node.FirstChild.AppendChild(xeCombox);
                    xmlDocument.Save(serverRoleStorePath);
                    break;
                }
            }




        }

        /// <summary>
        /// Creates the file with a List root and a File element. File holds ComBoxList, which
        /// carries the TwoCompare attribute and a DesCription child, plus an empty Folder. Folder
        /// comes after ComBoxList, so ComBoxList stays the FirstChild that both readers look for.
        /// </summary>
        private static void ReadName_XML()
        {
            String loginNumberPath = PersonOptionService.configDirectory + "\\LogionNumber.xml";
            // Does nothing when the file already exists, so saved entries are kept.
            if (!File.Exists(loginNumberPath))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = "    ";
                using (XmlWriter w = XmlWriter.Create(loginNumberPath, settings))
                {
                    w.WriteStartElement("List");  //添加一个根节点
                    //添加第一个二级节点：文档信息
                    w.WriteStartElement("File");
                    w.WriteStartElement("ComBoxList");
                    w.WriteAttributeString("CompareType", "TwoCompare");
                    w.WriteElementString("DesCription", "登录名暂存");
                    w.WriteEndElement();
                    w.WriteStartElement("Folder");
                    w.WriteEndElement();
                    w.WriteEndElement();
                    //写入缓冲区
                    w.Flush();
                }
            }
        }
    }
}
