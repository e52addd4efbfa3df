using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Web.Services;
using JsmSoapService;
using System.Windows.Forms;
using System.Xml;
using ICSharpCode.Core.WinForms;
using ICSharpCode.SharpDevelop.Gui;
namespace ICSharpCode.SharpDevelop
{
	/// <summary>
	/// 个人选项定制
	/// </summary>
	public static class PersonOptionService
	{
		//配置路径
		public static string configDirectory = "";
		//配置文件名
		public static string configName = "OptionSetting.xml";
		public static UserInfo UserInfo = new UserInfo();
		/// <summary>
		/// 启动时需要激活的加载项，加载项编号以逗号隔开
		/// </summary>
		public static string StartAddinCommand = "";
		/// <summary>
		/// 是否自动打开菜单
		/// </summary>
		public static bool bStartAuto = false;
		public static string ServerIP = "";
		public static string HTTPIP = "";
		public static string TCPIP = "";
		/// <summary>
		/// 程序名称
		/// </summary>
		public static string AppName = "SharpDevelop.exe";
		/// <summary>
		/// 程序版本号
		/// </summary>
		public static string AppVersion = "17.8.1.1";
		/// <summary>
		///应用程序类型 local:表示普通应用程序 server服务端应用程序
		/// </summary>
		public static string AppEdition = "local";
		//普通程序启动后得到的GUI码，用于与服务端对话
		//如是服务端程程序，保存通服程序的GUID码 
		public static string StartGuid = "";
		public static string SysRootPath = "";//档案存放的路径盘符
		public static int ValidTime = 0;//锁屏时间
		public static int NeedChangePwd = 0;//是否强制要求改密
		/// <summary>
		/// 初始化个人选项
		/// </summary>
		/// <param name="dcFunctionList"></param>
		public static void UpdateFunctionList(Dictionary<string,string> dcFunctionList)
		{
		}

		/// <summary>
		/// 打开内网的修改密码页面
		/// </summary>
		public static void GotoChangePassword()
		{
			// The lookup is keyed by the display login name; any row found is taken as this user.
			DataSet ds = PubData.JsmService.GetDataInfo("UserMng", "登录名", UserInfo.Name, "UserMng_ID");
			string session_id = "";
			// When no row comes back, session_id stays empty and the page still opens, with an
			// empty Session_ID parameter.
			if (ds != null&&ds.Tables["SQL"]!=null)//存在该用户
			{
				if (ds.Tables["SQL"].Rows.Count > 0)
				{
					// Reads the Session_ID column, so the column must be present in the returned
					// table or this line throws.
					string Session_ID = ds.Tables["SQL"].Rows[0]["Session_ID"].ToString();//已有Session_ID号 
					if (Session_ID != "")
					{
						session_id = Session_ID;
					}
					else//如果没有Session_ID号
					{
						// A new id is generated only when the stored one is empty, so an existing
						// session is reused across calls.
						string strNewSession_ID = Guid.NewGuid().ToString();
						int number = PubData.JsmService.UpdateOneDataInfo("Session_ID", strNewSession_ID, "UserMng", "登录名", UserInfo.Name);
						// If the server reports no rows updated, the new id is discarded and the
						// page opens with an empty Session_ID.
						if (number > 0)
						{
							session_id = strNewSession_ID; 
						}
					}
				}
			}
			string url = string.Format("http://{0}/general/system/settings/user/changepwd.aspx?Session_ID={1}", ServerIP, session_id);
			WebBrowseService.OpenSite(url);
		}
		
		#region 字体大小
		public static float SetFontSize
		{
			get
			{
				// Any size string other than the two matched ones, including "小" or an unknown
				// value from the file, gives 9 points.
				float font = 9f;
				if (MyFontSize == "大")
				{
					font = 18f;
				}
				else if (MyFontSize == "中")
				{
					font = 12f;
				}
				return font;
			}
		}
		#endregion
		#region 文件路径
		/// <summary>
		/// 完整的配置文件路径
		/// </summary>
		public static String ConfigPath
		{
			get
			{
				// With configDirectory still empty, this resolves to a bare file name relative to
				// the current working directory.
				return Path.Combine(configDirectory, configName);
			}
		}
		#endregion

		#region 自定义方法
		private static String myFontName = "宋体";
		private static String myFontSize = "小";
        /// <summary>
        /// 字体名称
        /// </summary>
		public static String MyFontName
		{
            get { return myFontName; }
            set { myFontName = value; }
		}
        /// <summary>
        /// 字号
        /// </summary>
		public static String MyFontSize
		{
            get { return myFontSize; }
            set { myFontSize = value; }
		}
		/// <summary>
		/// Built from the field defaults at type initialization; MyFont rebuilds it once a name or
		/// size loaded later differs.
		/// </summary>
		private static Font myFont = new Font(myFontName, SetFontSize);
		private static String myFontBuiltName = myFontName;
		public static System.Drawing.Font MyFont
		{
			get
			{
				// Comparing against the requested name rather than the resolved family name, so an
				// unknown font that GDI+ replaces is built only once.
				if (myFontBuiltName != myFontName || myFont.Size != SetFontSize)//检查当前的字体名称是否发生更改
				{
					myFont = new Font(MyFontName, SetFontSize);
					myFontBuiltName = MyFontName;
				} 
				return myFont;
			}
		}
		public static bool AutoStart = false;
		/// <summary>
		/// 锁定标识
		/// </summary>
		public static string UpdateStartTag = "";
		/// <summary>
		/// 全局设置表格字体大小
		/// </summary>
		/// <param name="control"></param>
		public static void SetFont(Control control)
		{
			FlexCell.Grid grid;
			foreach (Control c in control.Controls)
			{
				// Exact type match, so subclasses of FlexCell.Grid are not updated.
				if (c.GetType() == typeof(FlexCell.Grid))
				{
					grid = c as FlexCell.Grid;
					grid.DefaultFont = MyFont;
				}
				// Recurses into every container so grids nested in panels or tabs also get the
				// font.
				if (c.Controls.Count > 0)
					SetFont(c);
			}
		}
		/// <summary>
		/// 当前程序使用的基线软件路径
		/// </summary>
		public static string JsmSoftPath = "";
		
		private static string loginName="";
        /// <summary>
        /// 登录名
        /// </summary>
		public static string LoginName
		{
			get { return PersonOptionService.loginName; }
			set { PersonOptionService.loginName = value; }
		}
		/// <summary>
		/// 从全局配置中读取
		/// </summary>
		public static void LoadOption()
		{
			if (File.Exists(PersonOptionService.ConfigPath))
			{
				XmlDocument xml = new XmlDocument();
				// Any parse error in the file propagates out of LoadOption; the server steps below
				// are then skipped.
				string str = cPublic.ReadXmlFile(PersonOptionService.ConfigPath);
				xml.LoadXml(str);
				XmlNode node = xml.DocumentElement;
			   
				// Attribute names must match exactly; unknown ones are ignored, and a missing one
				// leaves the current value.
				foreach (XmlAttribute att in node.Attributes)
				{
					string key= att.Name;
					string value=att.Value;
					switch (key)
					{
						case "MyFontName":
							{
								MyFontName = value;
								break;
							}
						case "MyFontSize":
							{
								MyFontSize = value;
								break;
							}
						case "AutoStart":
							{
								// Convert.ToBoolean accepts only "True"/"False" (any case) and
								// throws on other text.
								AutoStart = Convert.ToBoolean(value);
								break;
							}
						case "LoginName":
							{
								LoginName = value;
								break;
							}
						case "JsmSoftPath":
							{
								JsmSoftPath = value;
								break;
							}
						default :
							{
								break;
							}
					}
				}
				// Only ColorOption children are read; the text node that SaveOption writes is
				// skipped here.
				foreach (XmlNode child in node.ChildNodes)
				{
					switch (child.Name)
					{
						case "ColorOption":
							{
								LoadColorOption(child);
								break;
							}
						default:
							{
								break;
							}
					}
				}
			}
			// The disk root is fetched only for the server edition and even if no config file
			// exists.
			if (AppEdition == "server")
			{
				SysRootPath = PubData.JsmService.GetDiskRoot();//档案存放的路径盘符
			}
			// Runs on every load, so the timeout is refreshed from the server whether or not the
			// file exists.
			get_ValidTime();
		}

		/// <summary>
		/// 加载颜色配置
		/// </summary>
		/// <param name="xmlNode">XMLNODE节点</param>
		public static void LoadColorOption(XmlNode xmlNode)
		{
			foreach (XmlAttribute att in xmlNode.Attributes)
			{
				string key = att.Name;
				string value = att.Value;
				int iValue = -1;
				// Values are stored as signed ARGB integers, e.g. opaque white is -1.
				bool bINt=int.TryParse(value, out iValue);
				if (!bINt)
				{
					// A non-numeric value becomes red rather than failing the whole load.
					iValue = Color.Red.ToArgb();
				}
				switch (key)
				{
					case "AuditBackColor_TGSH":
						{
							AuditBackColor_TGSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_DDSH":
						{
							AuditBackColor_DDSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_ZZSH":
						{
							AuditBackColor_ZZSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_BHSH":
						{
							AuditBackColor_BHSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_WTTRSH":
						{
							AuditBackColor_WTTRSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_GD":
						{
							AuditBackColor_GD = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_TH":
						{
							AuditBackColor_TH = Color.FromArgb(iValue);
							break;
						}
					case "AuditBackColor_WTG":
						{
							AuditBackColor_WTG = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_TGSH":
						{
							AuditForeColor_TGSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_DDSH":
						{
							AuditForeColor_DDSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_ZZSH":
						{
							AuditForeColor_ZZSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_BHSH":
						{
							AuditForeColor_BHSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_WTTRSH":
						{
							AuditForeColor_WTTRSH = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_GD":
						{
							AuditForeColor_GD = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_TH":
						{
							AuditForeColor_TH = Color.FromArgb(iValue);
							break;
						}
					case "AuditForeColor_WTG":
						{
							AuditForeColor_WTG = Color.FromArgb(iValue);
							break;
						}
				}
				
			}
		}

		/// <summary>
		/// 全局文件保存格式
		/// </summary>
		public static void SaveOption()
		{
			if (!Directory.Exists(configDirectory))
			{
				Directory.CreateDirectory(configDirectory);
			}
			// Written as one root element: the general options as attributes, then a ColorOption
			// child, then a text node.
			string path = ConfigPath;
			XmlDocument doc = new XmlDocument();
			XmlElement node = doc.CreateElement("root");
			XmlAttribute myFontName = doc.CreateAttribute("MyFontName");
			XmlText txMyFontName = doc.CreateTextNode(MyFontName);
			XmlAttribute myFontSize = doc.CreateAttribute("MyFontSize");
			XmlText txMyFontSize = doc.CreateTextNode(MyFontSize);
			XmlAttribute autoStart = doc.CreateAttribute("AutoStart");
			XmlText txAutoStart = doc.CreateTextNode(AutoStart.ToString());
			XmlAttribute loginName = doc.CreateAttribute("LoginName");
			// The saved LoginName comes from UserInfo.Name, not from the LoginName property loaded
			// earlier.
			XmlText txLoginName = doc.CreateTextNode(PersonOptionService.UserInfo.Name);
			XmlAttribute jsmSoftPath = doc.CreateAttribute("JsmSoftPath");
			XmlText txJsmSoftPath = doc.CreateTextNode(JsmSoftPath);
			myFontName.AppendChild(txMyFontName);
			myFontSize.AppendChild(txMyFontSize);
			autoStart.AppendChild(txAutoStart);
			loginName.AppendChild(txLoginName);
			jsmSoftPath.AppendChild(txJsmSoftPath);
			node.Attributes.Append(myFontName);
			node.Attributes.Append(myFontSize);
			node.Attributes.Append(autoStart);
			node.Attributes.Append(loginName);
			node.Attributes.Append(jsmSoftPath);
			// Must be called before doc.AppendChild so the child is attached under root.
			SaveColorOption(doc, node);
			XmlText text = doc.CreateTextNode("个人选项配置");
			node.AppendChild(text);
			doc.AppendChild(node);
			// InnerXml carries no XML declaration; encoding is left to cPublic.WriteXmlFile.
			string str = doc.InnerXml;
			cPublic.WriteXmlFile(str, path);
		}

		/// <summary>
		/// 保存颜色配置信息
		/// </summary>
		///  <param name="doc">XmlDocument</param>
		/// <param name="xmlNode">XmlNode</param>
		public static void SaveColorOption(XmlDocument doc, XmlNode xmlNode)
		{
			XmlElement node = doc.CreateElement("ColorOption");
			XmlAttribute auditBackColorTGSH = doc.CreateAttribute("AuditBackColor_TGSH");
			// ToArgb keeps alpha, so the round trip through LoadColorOption returns the same
			// colour.
			XmlText txAuditBackColorTGSH = doc.CreateTextNode(PersonOptionService.AuditBackColor_TGSH.ToArgb().ToString());
			XmlAttribute auditBackColorDDSH = doc.CreateAttribute("AuditBackColor_DDSH");
			XmlText txAuditBackColorDDSH = doc.CreateTextNode(PersonOptionService.AuditBackColor_DDSH.ToArgb().ToString());
			XmlAttribute auditBackColorZZSH = doc.CreateAttribute("AuditBackColor_ZZSH");
			XmlText txAuditBackColorZZSH = doc.CreateTextNode(PersonOptionService.AuditBackColor_ZZSH.ToArgb().ToString());
			XmlAttribute auditBackColorBHSH = doc.CreateAttribute("AuditBackColor_BHSH");
			XmlText txAuditBackColorBHSH = doc.CreateTextNode(PersonOptionService.AuditBackColor_BHSH.ToArgb().ToString());
			XmlAttribute auditBackColorWTTRSH = doc.CreateAttribute("AuditBackColor_WTTRSH");
			XmlText txAuditBackColorWTTRSH = doc.CreateTextNode(PersonOptionService.AuditBackColor_WTTRSH.ToArgb().ToString());
			XmlAttribute auditBackColorGD = doc.CreateAttribute("AuditBackColor_GD");
			XmlText txAuditBackColorGD = doc.CreateTextNode(PersonOptionService.AuditBackColor_GD.ToArgb().ToString());
			XmlAttribute auditBackColorTH = doc.CreateAttribute("AuditBackColor_TH");
			XmlText txAuditBackColorTH = doc.CreateTextNode(PersonOptionService.AuditBackColor_TH.ToArgb().ToString());	
			XmlAttribute auditBackColorWTG = doc.CreateAttribute("AuditBackColor_WTG");
			XmlText txAuditBackColorWTG = doc.CreateTextNode(PersonOptionService.AuditBackColor_WTG.ToArgb().ToString());
			XmlAttribute auditForeColorTGSH = doc.CreateAttribute("AuditForeColor_TGSH");
			XmlText txAuditForeColorTGSH = doc.CreateTextNode(PersonOptionService.AuditForeColor_TGSH.ToArgb().ToString());
			XmlAttribute auditForeColorDDSH = doc.CreateAttribute("AuditForeColor_DDSH");
			XmlText txAuditForeColorDDSH = doc.CreateTextNode(PersonOptionService.AuditForeColor_DDSH.ToArgb().ToString());
			XmlAttribute auditForeColorZZSH = doc.CreateAttribute("AuditForeColor_ZZSH");
			XmlText txAuditForeColorZZSH = doc.CreateTextNode(PersonOptionService.AuditForeColor_ZZSH.ToArgb().ToString());
			XmlAttribute auditForeColorBHSH = doc.CreateAttribute("AuditForeColor_BHSH");
			XmlText txAuditForeColorBHSH = doc.CreateTextNode(PersonOptionService.AuditForeColor_BHSH.ToArgb().ToString());
			XmlAttribute auditForeColorWTTRSH = doc.CreateAttribute("AuditForeColor_WTTRSH");
			XmlText txAuditForeColorWTTRSH = doc.CreateTextNode(PersonOptionService.AuditForeColor_WTTRSH.ToArgb().ToString());
			XmlAttribute auditForeColorGD = doc.CreateAttribute("AuditForeColor_GD");
			XmlText txAuditForeColorGD = doc.CreateTextNode(PersonOptionService.AuditForeColor_GD.ToArgb().ToString());
			XmlAttribute auditForeColorTH = doc.CreateAttribute("AuditForeColor_TH");
			XmlText txAuditForeColorTH = doc.CreateTextNode(PersonOptionService.AuditForeColor_TH.ToArgb().ToString());
			XmlAttribute auditForeColorWTG = doc.CreateAttribute("AuditForeColor_WTG");
			XmlText txAuditForeColorWTG = doc.CreateTextNode(PersonOptionService.AuditForeColor_WTG.ToArgb().ToString());

			auditBackColorTGSH.AppendChild(txAuditBackColorTGSH);
			auditBackColorDDSH.AppendChild(txAuditBackColorDDSH);
			auditBackColorZZSH.AppendChild(txAuditBackColorZZSH);
			auditBackColorBHSH.AppendChild(txAuditBackColorBHSH);
			auditBackColorWTTRSH.AppendChild(txAuditBackColorWTTRSH);
			auditBackColorGD.AppendChild(txAuditBackColorGD);
			auditBackColorTH.AppendChild(txAuditBackColorTH);
			auditBackColorWTG.AppendChild(txAuditBackColorWTG);
			auditForeColorTGSH.AppendChild(txAuditForeColorTGSH);
			auditForeColorDDSH.AppendChild(txAuditForeColorDDSH);
			auditForeColorZZSH.AppendChild(txAuditForeColorZZSH);
			auditForeColorBHSH.AppendChild(txAuditForeColorBHSH);
			auditForeColorWTTRSH.AppendChild(txAuditForeColorWTTRSH);
			auditForeColorGD.AppendChild(txAuditForeColorGD);
			auditForeColorTH.AppendChild(txAuditForeColorTH);
			auditForeColorWTG.AppendChild(txAuditForeColorWTG);

			node.Attributes.Append(auditBackColorTGSH);
			node.Attributes.Append(auditBackColorDDSH);
			node.Attributes.Append(auditBackColorZZSH);
			node.Attributes.Append(auditBackColorBHSH);
			node.Attributes.Append(auditBackColorWTTRSH);
			node.Attributes.Append(auditBackColorGD);
			node.Attributes.Append(auditBackColorTH);
			node.Attributes.Append(auditBackColorWTG);
			node.Attributes.Append(auditForeColorTGSH);
			node.Attributes.Append(auditForeColorDDSH);
			node.Attributes.Append(auditForeColorZZSH);
			node.Attributes.Append(auditForeColorBHSH);
			node.Attributes.Append(auditForeColorWTTRSH);
			node.Attributes.Append(auditForeColorGD);
			node.Attributes.Append(auditForeColorTH);
			node.Attributes.Append(auditForeColorWTG);
			// Attaches under the caller's node; the attribute names must match the cases in
			// LoadColorOption.
			xmlNode.AppendChild(node);
		}

		/// <summary>
		/// 审核回发状态颜色
		/// </summary>
		public static Color AuditBackColor_TGSH;
		/// <summary>
		/// Left as Color.Empty until a ColorOption node sets them; saving that writes 0.
		/// </summary>
		public static Color AuditBackColor_DDSH;
		public static Color AuditBackColor_ZZSH;
		public static Color AuditBackColor_BHSH;
		public static Color AuditBackColor_WTTRSH;
		public static Color AuditBackColor_GD;
		public static Color AuditBackColor_TH;
		public static Color AuditBackColor_WTG;

		/// <summary>
		/// 审核回发状态文字颜色
		/// </summary>
		public static Color AuditForeColor_TGSH;
		public static Color AuditForeColor_DDSH;
		public static Color AuditForeColor_ZZSH;
		public static Color AuditForeColor_BHSH;
		public static Color AuditForeColor_WTTRSH;
		public static Color AuditForeColor_GD;
		public static Color AuditForeColor_TH;
		public static Color AuditForeColor_WTG;
		/// <summary>
		/// 重新登录时间
		/// </summary>
		public static void get_ValidTime()
		{
			try
			{
				// Row 0, column 0 of the query for the ValidTime setting is taken as minutes or
				// seconds as the caller treats it.
				DataSet ds = PubData.JsmService.GetDataInfo("syssettable", "TypeName", "ValidTime", "TypeName");
				// A non-numeric value throws and is swallowed, leaving the previous ValidTime.
				if (ds != null && ds.Tables["SQL"] != null && ds.Tables["SQL"].Rows.Count != 0)
					ValidTime = Convert.ToInt32(ds.Tables["SQL"].Rows[0][0].ToString());
			}
			catch
			{
			}
		}
		#endregion
	}
}
