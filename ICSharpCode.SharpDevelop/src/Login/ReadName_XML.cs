/*
 * Keeps two XML files in PersonOptionService.configDirectory: LogionRecord.xml, a short list of
 * recently used login names loaded into a ComboBox, and ConcactRecord.xml, contact entries grouped
 * into ComBoxList elements whose CompareType attribute holds the owning login name. The
 * constructors create each file with its skeleton when it is missing; the read and write methods
 * then load, edit and save the whole document on every call. Entries are read by child position,
 * so the element order the writers use is the order the readers rely on. GetMachineInfoClass, also
 * here, gathers a MAC address and an IP address once in its static constructor and exposes them as
 * read-only properties.
 */
using System;
using System.IO;
using System.Xml;
using System.Net;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Management;

namespace ICSharpCode.SharpDevelop.Login
{ 
    class ReadName_XML
    {
        /// <summary>
        /// Creates LogionRecord.xml only if it is missing, as List &gt; File &gt; ComBoxList with
        /// CompareType "TwoCompare", whose first child is a DesCription element, followed by an
        /// empty Folder. That description sits at index 0, which is why WriteXml and ReadXml start
        /// counting names at 1. The List and File elements left open are closed when the writer is
        /// disposed.
        /// </summary>
        public ReadName_XML()
        {
            string configDirectory = PersonOptionService.configDirectory;
            if (!System.IO.File.Exists(configDirectory + "\\LogionRecord.xml"))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = ("    ");
                using (XmlWriter write = XmlWriter.Create(configDirectory + "\\LogionRecord.xml", settings))
                {
                    write.WriteStartElement("List"); //一级
                    write.WriteStartElement("File");
                    write.WriteStartElement("ComBoxList");
                    write.WriteAttributeString("CompareType", "TwoCompare");   // 放入属性
                    write.WriteElementString("DesCription", "登录名暂存");
                    write.WriteEndElement();
                    write.WriteStartElement("Folder");
                    write.WriteEndElement();
                    write.WriteEndElement();
                    write.Flush();
                }
            }
        }

        /// <summary>
        /// With delit true, first empties the current user's contact list in ConcactRecord.xml, if
        /// the file exists; in all cases the file is then created when missing.
        /// </summary>
        public ReadName_XML(bool delit)
        {
            if (delit == true)
            {
                string configDirectory = PersonOptionService.configDirectory;
                if (System.IO.File.Exists(configDirectory + "\\ConcactRecord.xml"))
                {
                    try
                    { 
                    XmlDocument doc = new XmlDocument();
                    doc.Load(configDirectory + "\\ConcactRecord.xml");
                    XmlNode root = doc.SelectSingleNode("List");
                    XmlNode node = root.SelectSingleNode("File");
                    bool found = false;
                    foreach (XmlNode userList in node.ChildNodes)
                    {
                        // Owners are matched case-insensitively. A child without a CompareType
                        // attribute throws here, and the empty catch then skips the rest of the
                        // clearing, save included.
                        if (userList.Attributes["CompareType"].Value.ToLower() == Login.LoginUserName.ToLower())
                        {
                            found = true; ;
                            // Removes the last child repeatedly until the list is empty; the list
                            // element itself is kept.
                            while (!(userList.ChildNodes.Count < 1))
                            {
                                userList.RemoveChild(userList.ChildNodes[userList.ChildNodes.Count - 1]);
                            }
                            break;
                        }

                    }
                    // Saved whether or not a matching list was found.
                    doc.Save( configDirectory + "\\ConcactRecord.xml");
                    }
                    catch
                    {
                    }
                }
            }

            string configDirectory2 = PersonOptionService.configDirectory;
            if (!System.IO.File.Exists(configDirectory2 + "\\ConcactRecord.xml"))
            {
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                settings.IndentChars = ("    ");
                using (XmlWriter write = XmlWriter.Create(configDirectory2 + "\\ConcactRecord.xml", settings))
                {

                    write.WriteStartElement("List"); //一级
                    write.WriteStartElement("File");
                    write.WriteStartElement("ComBoxList");
                    // A newly created file contains only one empty list, owned by the current
                    // login name.
                    write.WriteAttributeString("CompareType", Login.LoginUserName); 
                    write.WriteEndElement();
                    write.Flush();
                }
            }
        }


        //往XML中写数据
        public void WriteXml(string comboBox1Text, string thing)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("    ");

            // Only "File" is handled; any other value of thing does nothing.
            if (thing == "File")
            {
                XmlDocument doc = new XmlDocument();
                string configDirectory = PersonOptionService.configDirectory;
                string str = configDirectory + "\\LogionRecord.xml";
                // A missing file makes the method return quietly, whereas ReadXml throws from Load
                // in the same situation.
                if (!System.IO.File.Exists(str))
                {
                    return;
                }
                doc.Load(str);
                XmlNodeList elemList;
                elemList = doc.GetElementsByTagName("File");
                foreach (XmlNode TempLogin_XMLNode in elemList)
                {
                   
                    // Only the first child of each File element is inspected, which relies on the
                    // skeleton from the constructor.
                    if (TempLogin_XMLNode.FirstChild.Attributes["CompareType"].Value == "TwoCompare")
                    {
                         // Caps the list: with 10 or more children (the description plus 9 names)
                         // the oldest name at index 1 is removed before appending, so at most 9
                         // names are kept.
                         if (!(TempLogin_XMLNode.FirstChild.ChildNodes.Count < 10))
                        {
                            TempLogin_XMLNode.FirstChild.RemoveChild(TempLogin_XMLNode.FirstChild.ChildNodes[1]);
                        }
                        // An existing entry with the same text is removed so that the name moves
                        // to the end and becomes the most recent.
                        for (int i = 1; !(i > TempLogin_XMLNode.ChildNodes[0].ChildNodes.Count - 1); i++)
                        {
                            if (TempLogin_XMLNode.ChildNodes[0].ChildNodes[i].ChildNodes[0].InnerText == comboBox1Text)
                            {
                                try
                                {
                                    TempLogin_XMLNode.FirstChild.RemoveChild(TempLogin_XMLNode.ChildNodes[0].ChildNodes[i]);
                                    break;
                                }
                                catch
                                {
                                }
                            }
                        }
                        XmlElement subElem1 = doc.CreateElement("ComBoxs");
                        XmlElement ComBox1 = doc.CreateElement("ComBox1");
                        ComBox1.InnerText = comboBox1Text;
                        subElem1.AppendChild(ComBox1);
                        TempLogin_XMLNode.FirstChild.AppendChild(subElem1);
                        doc.Save(PersonOptionService.configDirectory + "\\LogionRecord.xml");
                        break;
                    }
                }
            }

        }
        
        //读出XML中的数据
        public void ReadXml(ComboBox comboBox1, string thing)
        {
            // Adds the names from index 1 upwards, that is oldest first, and stops after the first
            // matching list.
            if (thing == "File")
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(PersonOptionService.configDirectory + "\\LogionRecord.xml");
                XmlNodeList elemList;
                elemList = doc.GetElementsByTagName("File");
                foreach (XmlNode TempLogin_XMLNode in elemList)
                {
                    if (TempLogin_XMLNode.FirstChild.Attributes["CompareType"].Value == "TwoCompare")
                    {
                        for (int i = 1; !(i > TempLogin_XMLNode.FirstChild.ChildNodes.Count - 1); i++)
                        {
                            string loginName = TempLogin_XMLNode.FirstChild.ChildNodes[i].ChildNodes[0].InnerText;
                            comboBox1.Items.Add(loginName);
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the list whose CompareType equals the current login name, ignoring case, and moves
        /// it to the front, because callers then work on FirstChild. Nodes without attributes, such
        /// as text or comments, are skipped. When no list matches and create is true, a new empty
        /// list is put first.
        /// </summary>
        private static void MoveUserListFirst(XmlDocument doc, XmlNode fileNode, bool create)
        {
            foreach (XmlNode child in fileNode.ChildNodes)
            {
                XmlAttribute attr = child.Attributes == null ? null : child.Attributes["CompareType"];
                if (attr != null && attr.Value.ToLower() == Login.LoginUserName.ToLower())
                {
                    // PrependChild on a node already in the document moves it rather than copying
                    // it; the method returns at once, so the foreach does not continue over the
                    // changed collection.
                    fileNode.PrependChild(child);
                    return;
                }
            }
            if (create)
            {
                XmlElement list = doc.CreateElement("ComBoxList");
                list.SetAttribute("CompareType", Login.LoginUserName);
                fileNode.PrependChild(list);
            }
        }

        /// <summary>
        /// Returns true when a new contact is added and saved. If a contact with the same name
        /// already exists, ignoring case, that entry is removed in memory only and false is
        /// returned before any save, so the file stays as it was. A missing ConcactRecord.xml
        /// throws from Load.
        /// </summary>
        public bool WriteXmlContact(UserInfo user, string thing)
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Indent = true;
            settings.IndentChars = ("    ");
            

            if (thing == "File")
            {
                XmlDocument doc = new XmlDocument();
                string configDirectory = PersonOptionService.configDirectory;
                string str = configDirectory + "\\ConcactRecord.xml";
                doc.Load(str);
                XmlNodeList elemList;
                elemList = doc.GetElementsByTagName("File");
                foreach (XmlNode TempLogin_XMLNode in elemList)
                {
                    MoveUserListFirst(doc, TempLogin_XMLNode, true);
                    // After MoveUserListFirst with create set, the current user's list is the
                    // first child, so this test passes.
                    if (TempLogin_XMLNode.FirstChild.Attributes["CompareType"].Value.ToLower() == Login.LoginUserName.ToLower())
                    {
                        // Contact lists have no description element, so the scan starts at index
                        // 0.
                        for (int i = 0; !(i > TempLogin_XMLNode.ChildNodes[0].ChildNodes.Count - 1); i++)
                        {
                            if (TempLogin_XMLNode.ChildNodes[0].ChildNodes[i].ChildNodes[0].InnerText.ToUpper() == user.Name.ToUpper())
                            {
                                try
                                {
                                    TempLogin_XMLNode.FirstChild.RemoveChild(TempLogin_XMLNode.ChildNodes[0].ChildNodes[i]);
                                    return false;
                                }
                                catch
                                {
                                }
                            }
                        }
                        // Entry layout is UserName, Name, 个性签名, 留言 in that order; ReadXmlContact
                        // reads them back as indexes 0 to 3.
                        XmlElement subElem1 = doc.CreateElement("ComBoxs");
                        XmlElement ComBox1 = doc.CreateElement("UserName");
                        ComBox1.InnerText = user.Name;
                        XmlElement ComBox2 = doc.CreateElement("Name");
                        XmlElement ComBox3 = doc.CreateElement("个性签名");
                        XmlElement ComBox4 = doc.CreateElement("留言");
                        ComBox2.InnerText = user.Cname;
                        ComBox3.InnerText = user.MyM;
                        ComBox4.InnerText = user.Ly;
                        subElem1.AppendChild(ComBox1);
                        subElem1.AppendChild(ComBox2);
                        subElem1.AppendChild(ComBox3);
                        subElem1.AppendChild(ComBox4);
                        TempLogin_XMLNode.FirstChild.AppendChild(subElem1);
                        doc.Save(PersonOptionService.configDirectory + "\\ConcactRecord.xml");
                        return true;
                    }
                }

            }
            return false;

        }
        
        //读出XML中的数据
        public void ReadXmlContact(List<UserInfo> contacts, string thing)
        {
            if (thing == "File")
            {
                XmlDocument doc = new XmlDocument();
                doc.Load(PersonOptionService.configDirectory + "\\ConcactRecord.xml");
                XmlNodeList elemList;
                elemList = doc.GetElementsByTagName("File");
                foreach (XmlNode TempLogin_XMLNode in elemList)
                {
                    // With create set to false no list is added, and the reordering stays in
                    // memory because this method never saves.
                    MoveUserListFirst(doc, TempLogin_XMLNode, false);
                    // An empty File has no FirstChild; when the user has no list, the first list
                    // belongs to someone else, the test fails and nothing is added.
                    if (TempLogin_XMLNode.FirstChild != null && TempLogin_XMLNode.FirstChild.Attributes["CompareType"].Value.ToLower() == Login.LoginUserName.ToLower())
                    {
                        for (int i = 0; !(i > TempLogin_XMLNode.FirstChild.ChildNodes.Count - 1); i++)
                        {
                            string Mystring1 = TempLogin_XMLNode.FirstChild.ChildNodes[i].ChildNodes[0].InnerText;
                            UserInfo MyUserInfo = new UserInfo();
                            MyUserInfo.Name = TempLogin_XMLNode.FirstChild.ChildNodes[i].ChildNodes[0].InnerText;
                            MyUserInfo.Cname = TempLogin_XMLNode.FirstChild.ChildNodes[i].ChildNodes[1].InnerText;
                            // Index 3 holds the 留言 element and index 2 the 个性签名 element, matching
                            // the order WriteXmlContact appends them.
                            MyUserInfo.Ly = TempLogin_XMLNode.FirstChild.ChildNodes[i].ChildNodes[3].InnerText;;
                            MyUserInfo.MyM = TempLogin_XMLNode.FirstChild.ChildNodes[i].ChildNodes[2].InnerText;;

                            contacts.Add(MyUserInfo);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary> 
    /// 获取机器信息 
    /// </summary> 
    public static class GetMachineInfoClass
    {
        /// <summary>
        /// Filled once by the static constructor and only read afterwards; cpu_id_ stays an empty
        /// string.
        /// </summary>
        private static String cpu_id_;
        private static String mac_;
        private static String ip_;
        /// <summary>
        /// Runs once, on first use of the class; an exception thrown here surfaces as a
        /// TypeInitializationException from that use.
        /// </summary>
        static GetMachineInfoClass()
        {
            cpu_id_ = "";
            mac_ = "";
            ip_ = "";
            cpu_id_ = "";
            // Takes the MAC address of the first WMI network adapter configuration with IPEnabled
            // set; with none, mac_ stays empty.
            ManagementClass mc = new ManagementClass("Win32_NetworkAdapterConfiguration");
            ManagementObjectCollection moc = mc.GetInstances();
            foreach (ManagementObject mo in moc)
            {
                if ((bool)(mo["IPEnabled"]) == true)
                {
                    mac_ = mo["MacAddress"].ToString();
                    break;
                }
            }
            //获取IP地址 
            String HostName = Dns.GetHostName();   //获取主机名称 
            // Resolves the local host name and keeps the last entry of the returned address list,
            // whatever its address family.
            IPHostEntry IpEntry = Dns.Resolve(HostName);
            IPAddress[] addr = IpEntry.AddressList;
            ip_ = addr[addr.Length - 1].ToString();
        }
        /// <summary> 
        /// CPU序列号 
        /// </summary> 
        public static String CPU_ID
        {
            get { return cpu_id_; }
        }
        /// <summary> 
        /// 网卡Mac 
        /// </summary> 
        public static String MAC
        {
            get { return mac_; }
        }
        /// <summary> 
        /// IP地址 
        /// </summary> 
        public static String IP
        {
            get { return ip_; }
        }
    }

}
