/*
 * Shows a borderless login window that authenticates a user against a SOAP back end and publishes
 * the session for the rest of the application. The constructor loads the background image and
 * wires all events; Login_Load fills the name list from saved XML, switches to verification mode
 * when OnlyValid is set, and logs on at once if a stored encrypted password exists. Enter or the
 * button then calls Logon, or Valid in verification mode. Logon claims a named mutex per user,
 * waits for the service flag, calls LoginSD, logs the outcome, saves the name, fills
 * PersonOptionService.UserInfo and opens the IM channel before returning DialogResult.OK. Valid
 * sends only the encrypted name and the MD5 hash of the password.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Reflection;
using System.Data.OleDb;
using System.IO;
using System.Management;
using System.Text;
using System.Threading;
using JsmSoapService;
using System.Runtime.InteropServices;
using JsmResources;

using ICSharpCode.SharpDevelop;
using JsmJTService;
using ICSharpCode.SharpDevelop.Widgets;
using System.Security.Cryptography;
using System.Xml;
namespace ICSharpCode.SharpDevelop.Login
{
	/// <summary>
	/// Login 的摘要说明。
	/// </summary>
	public class Login : Form
	{
		/// <summary>
		/// ReleaseCapture and SendMessage let a press anywhere on the form start a native window
		/// drag, which the borderless form otherwise could not do.
		/// </summary>
		[DllImport("user32.dll", EntryPoint = "ReleaseCapture")]
		public static extern bool ReleaseCapture();
		[DllImport("user32.dll", EntryPoint = "SendMessage")]
		public static extern bool SendMessage(IntPtr hwnd, int wMsg, int wParam, int lParam);
		/// <summary>
		/// WM_SYSCOMMAND with SC_MOVE + HTCAPTION (0xF010 + 0x2 = 0xF012) asks Windows to move the
		/// window as if its caption were being dragged.
		/// </summary>
		public const int WM_SYSCOMMAND = 0x0112;
		public const int SC_MOVE = 0xF010;
		public const int HTCAPTION = 0x0002;


		//公用数据
		private Button buttonXP3;
		private Label label3;
		private TextBox textBox1;
		private ComboBox comboBox1;
		public DataSet userDS;

		public string Session_ID = "";
		/// <summary>
		/// Set by Logon and Valid from the combo box, with the name lower-cased; PassWord keeps the
		/// text exactly as typed.
		/// </summary>
		public string UserName = "";
		public string PassWord = "";
		public string CCName = "";
		
		/// <summary>
		/// Named "SD" plus the user name and kept owned after a successful logon, so a second logon
		/// with the same name in the same session is refused.
		/// </summary>
		public Mutex M=null;
		public string SoftName="登录界面.exe";
		public string Version=Assembly.GetExecutingAssembly().GetName().Version.ToString();
		
		public bool isDebug=false;
		bool IsValidate = false ;
		public bool isAD = false ;
		/// <summary>
		/// When true and both fields are filled, Login_Shown logs on without any user action.
		/// </summary>
		public bool autoRun=false;
		public string ExeDirectory="";
		/// <summary>
		/// Verification mode: the button reads "验证", the name is locked to the current user, and
		/// Enter or the button call Valid instead of Logon.
		/// </summary>
		public bool OnlyValid = false ;
		private string headPngPath="";
		private string bodyPngPath="";
		private string DomainIp = "";
		private string DomainBackIp = "";
		public bool isHD=false;

		/// <summary>
		/// Static so other code can read it; it is set before the password is checked, so it also
		/// holds the name of a failed attempt.
		/// </summary>
		public static string LoginUserName="";
		public static string allLoginSetIP="";
		private System.ComponentModel.IContainer components = null;
		private Panel panelBody;
        private Panel panelHead;
		private Panel panelClose;
        public UserInfo ui = null;

		public Login()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
	        // Image paths hang off the folder before the last "bin" in the assembly path, e.g.
	        // C:\App\bin\Debug gives C:\App\ plus data\resources\...; with no "bin" past index 0
	        // the paths stay empty and the embedded resource image is used.
	        Assembly CurAssembly=typeof(Login).Assembly;
		 
		 	ExeDirectory=System.IO.Path.GetDirectoryName(CurAssembly.Location);
		 	int BinIndex=ExeDirectory.LastIndexOf("bin");
			if (BinIndex > 0)
			{
				string RootPath = ExeDirectory.Substring(0,BinIndex);
				 string myImagepath = RootPath+ @"\data\resources\image\BitmapResources\JsmLayout";
				headPngPath= System.IO.Path.Combine(myImagepath,"ShareDevelopLoginHead.png");
				bodyPngPath=System.IO.Path.Combine(myImagepath,"ShareDevelopLoginBody.png");
				
			}
			if (System.IO.File.Exists(this.bodyPngPath)) 
			{
				System.Drawing.Image img=System.Drawing.Image.FromFile(this.bodyPngPath);
				this.panelBody.BackgroundImage=img;
				
			}
			else 
			{
				this.panelBody.BackgroundImage=(System.Drawing.Image)JsmResources.ResourceManage.GetImage("ShareDevelopLogin724");
			}
			// None draws the image at its native size from the top-left corner, with no
			// stretching.
			this.panelBody.BackgroundImageLayout=ImageLayout.None;
			this.panelBody.Paint+=new PaintEventHandler(panelBody_Paint);
			// The same drag handler sits on the form, the head and the body; panelClose gets its
			// own handler so its clicks close or minimize instead of dragging.
			this.MouseDown += new MouseEventHandler(LoginFrm_MouseDown);
			this.panelHead.MouseDown +=new MouseEventHandler(LoginFrm_MouseDown);
	        this.panelBody.MouseDown +=new MouseEventHandler(LoginFrm_MouseDown);
	        this.panelClose.MouseDown+=new MouseEventHandler(panelClose_MouseDown);
			this.panelHead.Invalidate();
			this.panelBody.Invalidate();
			Application.DoEvents();
	 		buttonXP3.Click+=new EventHandler(buttonXP3_Click);
	 		// Enter in either the password box or the name combo submits the form.
	 		textBox1.KeyDown+=new KeyEventHandler(TextBox1_KeyDown);
	 		comboBox1.KeyDown+=new KeyEventHandler(TextBox1_KeyDown);
			// Load runs before Shown, so Login_Load may already have logged on by the time
			// Login_Shown checks autoRun.
			Load +=new EventHandler(Login_Load);
			this.comboBox1.SelectedIndexChanged+=new EventHandler(comboBox1_SelectedIndexChanged);
			this.Shown+=new EventHandler(Login_Shown);
			this.comboBox1.KeyUp+=new KeyEventHandler(comboBox1_KeyUp);
		}

	//底部图片适应绘画
		private void panelBody_Paint(object sender, PaintEventArgs e)
		{
			if (System.IO.File.Exists(this.bodyPngPath)) 
			{
			// The file is reopened on every paint and disposed by using, so this copy of the image
			// is not kept.
			using (System.Drawing.Image img=System.Drawing.Image.FromFile(this.bodyPngPath))
			 e.Graphics.DrawImage(img,0,0);
			}
		}
		
		//添加移动窗体事件
		private void LoginFrm_MouseDown(object sender, MouseEventArgs e)
		{
			try
			{
				ReleaseCapture();
				SendMessage(this.Handle, WM_SYSCOMMAND, SC_MOVE + HTCAPTION, 0);
			}
			catch (TypeLoadException)
			{
				// no user32 here: the window is not dragged
			}
		}
		
		
		private void panelClose_MouseDown(object sender, MouseEventArgs e)
		{
			// With the designed width of 59, clicks at X 30..58 close the form and X 0..29
			// minimize it.
			if (e.X > ((Panel)sender).Width - 60)
			{
				
				if (e.X > ((Panel)sender).Width - 30)
				{
					this.Close();
				}
				
				else {
					this.WindowState=FormWindowState.Minimized;
					
				}
			}
			
		    
		}
		
		private void comboBox1_KeyUp(object sender, KeyEventArgs e)
		{
		
		}
		
		private void Login_Shown(object sender, EventArgs e)
		{
			// Auto logon needs both a name and a password; otherwise the user fills them in.
			if (textBox1.Text.Trim()=="" || this.comboBox1.Text.Trim()=="") return;
			if (autoRun)  Logon();
	    }
		

		private void checkBox2_Click(object sender, EventArgs e)
		{
		
		}

		private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
		{

		}
		private void checkBox1_Click(object sender, EventArgs e)
		{
		}


		public string AssemblyDescription
		{
			get{
				object[] attributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
				if(attributes.Length == 0){
					return "";
				}
				return ((AssemblyDescriptionAttribute)attributes[0]).Description;
			}
		}
		
		/// <summary>
		/// Verification mode reads the name from PersonOptionService.UserInfo, so that object must
		/// already be set.
		/// </summary>
		private void TitleShow()
		{
			buttonXP3.Focus();
			if (OnlyValid)
			{
				buttonXP3.Text="验证";
				comboBox1.Text=ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.Name;
				comboBox1.Enabled=false;
				
			}
		}
		
		private void InsertLoginIP()
		{
		}
		
		private void LoadLoginIP()
		{
		}
		
		private void Login_Load(object sender, EventArgs e)
		{
			LoadName();
			TitleShow();
			
			textBox1.Focus();
			// The stored SecurityPwd goes into the password box as is and is passed to Logon,
			// skipping any typing.
			if (ICSharpCode.SharpDevelop.PersonOptionService.UserInfo!=null)
			{
			
				if (!string.IsNullOrEmpty(ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.SecurityPwd)
				  && !OnlyValid)
				{
					string name=ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.Name;
					string pwd=ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.SecurityPwd;
				    comboBox1.Text=name;
					textBox1.Text=pwd;
					Logon();
				}
				
			}
	    }

		private void LoadName()
		{
			try
			{
				ReadName_XML rxml=new ReadName_XML();
				// ReadName_XML fills the combo from "File", and the last item is shown as the
				// default, since Logon appends each successful name there. Without items, the
				// Windows user name is used unless it contains "admin" (e.g. "Administrator"
				// leaves it empty); any exception leaves the combo as it is.
				rxml.ReadXml(this.comboBox1,"File");
				if (this.comboBox1.Items.Count>0)
				{
					this.comboBox1.Text=this.comboBox1.Items[this.comboBox1.Items.Count-1].ToString();
				}
				else
					this.comboBox1.Text=System.Environment.UserName.ToString().ToLower().Contains("admin") ==false ?System.Environment.UserName.ToString():"";
				
			}
			catch {}
		}
		
		
		
		private void TextBox1_KeyDown(object sender, KeyEventArgs e)
		{
			// KeyValue 13 is the Enter key.
			if (e.KeyValue==13)
			{
				if(OnlyValid)
				{
					Valid();
					
				}
				else 
				{
					Logon();
				}
			}
		}
		


		private void buttonXP3_Click(object sender, EventArgs e)
		{
			if (OnlyValid)
			{
				Valid();
				
			}
			else 
			{
				Logon();
			}
		}
		
		/// <summary>
		/// Only index 2 (MAC of the first IP-enabled adapter) and index 3 (an IP) are filled; 0 and
		/// 1 stay null. With several addresses the first non-IPv6 one wins, falling back to index 1
		/// if all are IPv6; an empty list throws and, like any failure, leaves both as "".
		/// </summary>
		public string [] GetMoc()
		{
			string[] macS=new string[4];
			//取MAC网卡号
			try
			{
				System.Management.ManagementClass adapters = new System.Management.ManagementClass("Win32_NetworkAdapterConfiguration");
				System.Management.ManagementObjectCollection moc = adapters.GetInstances();
				foreach(System.Management.ManagementObject mo in moc)
				{
					if((bool)mo["IPEnabled"]==true)
					{
						macS[2]=mo["MacAddress"].ToString();
						break;
					}
				}
				
				//获取IP
				string hostName = System.Net.Dns.GetHostName();
				System.Net.IPHostEntry myIpHost = System.Net.Dns.GetHostEntry(hostName);
				System.Net.IPAddress[] myAddrs = myIpHost.AddressList;
				if (myAddrs.Length>1)
				{
					for (int i=0;i<myAddrs.Length;i++)
					{
						if (myAddrs[i].AddressFamily.ToString().ToLower().Contains("internetworkv6"))
						{
							continue;
						}
						else 
						{
							macS[3]=myAddrs[i].ToString();
							break;
						}
					}
					if ((macS[3]??"")=="")
					{
						macS[3]=myAddrs[1].ToString();
					}
				}
				else 
				{
						macS[3]=myAddrs[0].ToString();
				}
				
				macS[2]=macS[2]==null?"":macS[2];
			}
			catch 
			{
				macS[2]="";
				macS[3]="";
			}
			return macS;
		}
		
		private bool IsMac(string [] macS)
		{
			foreach (string s in macS)
			{
				if (s==null)
					continue;
				else
				{
					if (s.ToString()!="")
					{
						return true;
					}
				}
			}
			return false;
		}

		private void Logon()
		{
			// Tracks whether this call still owns the mutex, so the catch block releases only a
			// mutex it holds; ReleaseMutex on an unowned mutex throws.
			bool mutexOwned=false;
			try 
			{
				this.Cursor=Cursors.WaitCursor;
				Application.DoEvents();
				this.isHD=false;
				
				// Disabled so clicks pumped by DoEvents cannot start a second logon; ClearLog and
				// the error path enable it again.
				buttonXP3.Enabled=false;

				UserName=comboBox1.Text;
				PassWord=textBox1.Text;
				UserName=UserName.ToLower();
				if (UserName=="")
				{
					MessageBox.Show("用户名不能为空!!!", "错误提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					ClearLog();
					return;
				}
				LoginUserName=UserName;
				bool isAppRuning;
				// If the mutex already exists, isAppRuning comes back false and this thread does
				// not own it, so it must not be released.
				M=new Mutex(true,"SD"+UserName ,out isAppRuning);		
				mutexOwned=isAppRuning;
				if (!isAppRuning)
				{
					ClearLog();
					MessageBox.Show("该用户已登录！请换用户名登录。");
					return;
				}
				// The password is checked after the mutex is taken, so this path releases and
				// closes it before returning.
				if (PassWord=="")
				{
					MessageBox.Show("密码不能为空!!!", "错误提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					M.ReleaseMutex();
					M.Close(); 
					ClearLog();
					return;
				}

				label3.Visible = true;
				label3.Text = "连接后台中";
				buttonXP3.Text="登录中...";
				 Application.DoEvents();
				
				// Pumps messages until the service flag is set, adding a dot per 100 DoEvents
				// calls; there is no timeout.
				while(!JsmSoapService.PubData.bAllSoapLoaded)
				{
					label3.Text +=".";
					for (int i=0;i<100;i++)
						Application.DoEvents();
               	}
				
				label3.Text = "系统认证中...";
   	            Application.DoEvents();
			
				string error = "";
				string mac=GetMachineInfoClass.MAC;
				string ip=GetMachineInfoClass.IP;
				bool loggedIn = JsmSoapService.PubData.JsmService.LoginSD(out error, UserName, PassWord, mac,ip);
				string localIp=GetMachineInfoClass.IP;
				// Failure is judged by a non-empty error string, not by the value LoginSD returns.
				if (error != "")
				{
					System.Windows.Forms.MessageBox.Show(error, "系统提示");
					buttonXP3.Enabled=true;
					textBox1.Text = "";
					label3.Text = "";
					buttonXP3.Text="登录";
				
					this.Cursor=Cursors.Default;
					// Releasing here lets the same name try again right away.
					M.ReleaseMutex();
					M.Close(); 
					
					mutexOwned=false;
					JsmSoapService.PubData.JsmService.WriteLog(this.UserName,"","登陆系统",localIp,"登陆窗体","登陆失败","登陆窗体",this.Text.Trim());
					return;
					
				}
				JsmSoapService.PubData.JsmService.WriteLog(this.UserName,"","登陆系统",localIp,"登陆窗体","登陆成功","登陆窗体",this.Text.Trim());
				string startTime=System.DateTime.Now.ToString();
				// Records this machine's IP and logon time on the Usermng row whose 登录名 matches
				// the user.
				JsmSoapService.PubData.JsmService.UpdateDataInfo(new string[]{"IM_IP","IMLogonTime"},new object[]{localIp,startTime},"Usermng","登录名",UserName);
				
				label3.Text = "保存用户名...";
				Application.DoEvents();
				// A failure to save the name is ignored so the logon still completes.
				try
				{
					ReadName_XML rxml=new ReadName_XML();
					rxml.WriteXml(UserName,"File");
				}
				catch {}	
				Application.DoEvents();
				Session_ID="";
				//登录本系统返回的登录参数
			
				ui=new UserInfo(UserName);
				// The session is published through PersonOptionService; the encrypted password
				// saved here is what Login_Load uses for automatic logon next time.
				PersonOptionService.UserInfo=ui;
				Gui.Ralvedex.PublicClass.LoginUser=UserName;
				ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.Ip=localIp;
				ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.Mac=GetMachineInfoClass.MAC;
				ICSharpCode.SharpDevelop.PersonOptionService.UserInfo.SecurityPwd=cPublic.EncrypString(PassWord);
				PersonOptionService.StartGuid = Guid.NewGuid().ToString();

	            #region init IM RemotingChannel

	            // The IM channel address is built from PersonOptionService.TCPIP on port 10000.
	            JsmSoapService.JTInstace.InitRemoteChannel("net.tcp://" + PersonOptionService.TCPIP + ":10000/IM/JTService/JTService");
	            #endregion
			
				// Setting DialogResult closes a form shown with ShowDialog; the mutex stays owned
				// and keeps the user name taken.
				DialogResult = DialogResult.OK;
				this.Cursor=Cursors.Default;
			} 
			catch(Exception ex) 
			{
				MessageBox.Show("请检查网络后再登录！"+ex.Message);
				// Only a mutex this call still owns is released, so an exception after the
				// ownership check does not leave the name locked.
				if (mutexOwned && M!=null)
				{
					M.ReleaseMutex();
					M.Close();
				}
				ClearLog();
			}
		}
		

		/// <summary>
		/// Unlike Logon it takes no mutex and writes no log; it only checks the name and password
		/// against the service.
		/// </summary>
		public void Valid()//验证
		{
			bool isReg=false;

				UserName=comboBox1.Text;
				PassWord=textBox1.Text;
				UserName=UserName.ToLower();
				if (UserName=="")
				{
					MessageBox.Show("用户名不能为空!!!", "错误提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					ClearLog();
					return;
				}
				LoginUserName=UserName;
				if (PassWord=="")
				{
					MessageBox.Show("密码不能为空!!!", "错误提示：", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
					ClearLog();
					return;
				}

				label3.Visible = true;
				label3.Text = "连接后台中";
				buttonXP3.Text="登录中...";
				 Application.DoEvents();
				
				while(!JsmSoapService.PubData.bAllSoapLoaded)
				{
					label3.Text +=".";
					for (int i=0;i<100;i++)
						Application.DoEvents();
               	}
               	
               	label3.Text = "系统认证中...";
   	            Application.DoEvents();
   	            
   	            // The password is hashed as UTF-8 and written as upper-case hex, e.g. "abc" gives
   	            // 900150983CD24FB0D6963F7D28E17F72.
   	            System.Security.Cryptography.MD5 md5Hash = MD5.Create();
   	            // 计算密码的MD5摘要
                byte[] psdbyte = System.Text.Encoding.UTF8.GetBytes(PassWord);
                byte[] pwHashss = md5Hash.ComputeHash(psdbyte);
                StringBuilder sBuildererss = new StringBuilder();
                for (int i = 0; i < pwHashss.Length; i++)
                {
                    sBuildererss.Append(pwHashss[i].ToString("x2"));
                }
                string pwdmd5ss = sBuildererss.ToString().ToUpper();
                // 加密传输量
                byte[] byteNo = WebServiceSecurite.encryptoStringForOO(UserName);
                byte[] byteyes = WebServiceSecurite.encryptoStringForOO(pwdmd5ss);
   	            bool boo1 = JsmSoapService.PubData.JsmService.SD_UserName(byteNo,byteyes);
				
				// On a wrong password the form stays in verification mode with the password box
				// cleared.
				if (!boo1)
				{
					System.Windows.Forms.MessageBox.Show("密码错误", "系统提示");
					buttonXP3.Enabled=true;
					textBox1.Text = "";
					label3.Text = "";
					buttonXP3.Text="验证";
					this.Cursor=Cursors.Default;
				}
				else
				{
					this.Cursor=Cursors.Default;
					DialogResult = DialogResult.OK;
				}
		}
		
		/// <summary>
		/// Restores the idle state after a failed or rejected attempt: button enabled and labelled,
		/// cursor reset, status and password cleared.
		/// </summary>
		private void ClearLog()
		{
			buttonXP3.Text="登录";
			buttonXP3.Enabled=true;
			this.Cursor=Cursors.Default;
			label3.Text = "";
			textBox1.Text = "";
			
		}
		/// <summary>
		/// 判断字符串是否为数字
		/// </summary>
		/// <param name="instr">字符串信息</param>
		/// <returns>True:是数字 Flase:否则</returns>
		public bool StrIsNum (string instr) 
		{
			bool isLetter = false;
			bool isDigit = false;
			if (instr.Length == 0)        //如果字符串长度为0
			{
				return false;
			}
			for (int i=0;i<instr.Length;i++)     //转化为字符的数组
			{
				if (instr[i]<'0' || instr[i]>'9')
				{
					isLetter = true;
				}
				else
				{
					isDigit = true;
				}
			}
			if (isLetter && isDigit)            //出现字母和数字组合的情况
			{
				return true;
			}
			else if (isLetter)                  //如果出现字母
			{
				return true;
			}
			else
				return false;
		}
		
		
		/// <summary>
		/// True when any character is not an ASCII letter or digit, e.g. "ab_1" gives true, "ab1"
		/// false and "" false.
		/// </summary>
		private bool char_PD(string instr)
		{
			for(int i=0;i<instr.Length;i++)
			{
				char s=instr[i];
				if (!((s>=97 && s<=122)|| (s>=65 && s<=90) || (s>=48 && s<=57))) // 不是字母或数字
				{
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Every UTF-8 byte is escaped, letters included, e.g. "a" becomes "%61" and "中" becomes
		/// "%E4%B8%AD".
		/// </summary>
		private  string UrlEncode(string ss)               //以十六进制编码
		{
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(ss); //以utf-8的方式得到字符串的编码数组
			string temp = "";
			for(int i =0 ; i < bytes.Length;i++)
			{
				temp = temp + "%"+ string.Format("{0:X2}",bytes[i]);          //以十六进制编码
			}
			return temp;
		}
		
		#region 写入配置文件
		/// <summary>
		/// 写入配置文件
		/// </summary>
		/// <param name="keyname">键名</param>
		/// <param name="_value">值</param>
		/// <param name="fileName">文件名</param>
		/// <param name="firstNode">根节点</param>
		private void SetValue(string keyname,string _value,string fileName,string firstNode)
		{
			// A file that is missing or will not load is replaced by an empty root element, and
			// Save then creates or overwrites it. The first child whose key matches is updated;
			// otherwise a new add element is appended. Every child under the root must be an
			// element, or the cast throws.
			if (fileName.Trim()==""|| firstNode.Trim()=="") return;
			XmlDocument doc=new XmlDocument();
			bool update=false;
			try 
			{
				doc.Load(fileName);
			}
			catch
			{
				doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><"+firstNode+"></"+firstNode+">");
			}
			XmlNodeList xlist=doc.SelectSingleNode(firstNode).ChildNodes;
			foreach (XmlNode tmp in xlist)
			{
				XmlElement element=(XmlElement)tmp;
				if (element.GetAttribute("key")==keyname)
				{
					element.SetAttribute("value",_value);
					update=true;
					break;
				}
			}
			if (!update)
			{
				XmlNode xn=doc.SelectSingleNode(firstNode??"");
				XmlElement tmpelement=doc.CreateElement("add");
				tmpelement.SetAttribute("key",keyname);
				tmpelement.SetAttribute("value",_value);
				xn.AppendChild(tmpelement);
			}
			doc.Save(fileName);
		}
		#endregion
		
		#region 读取配置文件
		/// <summary>
		/// 读取配置文件
		/// </summary>
		/// <param name="keyname">键名</param>
		/// <param name="fileName">文件名</param>
		/// <param name="firstNode">根节点</param>
		private string ReadValue(string keyname,string fileName,string firstNode)
		{
			string _value="";
			// Returns "" when the file is missing or the key is not found; a file that will not
			// load reads as an empty root.
			if (fileName==null || fileName=="" || firstNode.Trim()=="") return "";
			XmlDocument doc=new XmlDocument();
			if(File.Exists(fileName)) 
			{
				try 
				{
					doc.Load(fileName);
				}
				catch
				{
					doc.LoadXml("<?xml version=\"1.0\" encoding=\"utf-8\"?><"+firstNode+"></"+firstNode+">");
				}
				XmlNodeList xlist=doc.SelectSingleNode(firstNode).ChildNodes;
				foreach (XmlNode tmp in xlist)
				{
					XmlElement element=(XmlElement)tmp;
					if (element.GetAttribute("key")==keyname)
					{
						_value=element.GetAttribute("value").ToString();
						break;
					}
				}
			}
			return _value;
		}
		#endregion

		#region IDisposable 成员
		protected override void Dispose( bool disposing ){
			if( disposing ){
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// FormBorderStyle.None removes the caption, which is why dragging and the close area are
		/// handled by hand; TransparencyKey makes yellow pixels see-through.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Login));
			this.label3 = new System.Windows.Forms.Label();
			this.buttonXP3 = new System.Windows.Forms.Button();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.comboBox1 = new System.Windows.Forms.ComboBox();
			this.panelBody = new System.Windows.Forms.Panel();
			this.panelHead = new System.Windows.Forms.Panel();
			this.panelClose = new System.Windows.Forms.Panel();
			this.panelBody.SuspendLayout();
			this.panelHead.SuspendLayout();
			this.SuspendLayout();
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.Transparent;
			this.label3.Location = new System.Drawing.Point(400, 310);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(11, 12);
			this.label3.TabIndex = 1;
			this.label3.Text = " ";
			// 
			// buttonXP3
			// 
			this.buttonXP3.BackColor = System.Drawing.Color.DodgerBlue;
			this.buttonXP3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.buttonXP3.Font = new System.Drawing.Font("黑体", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.buttonXP3.ForeColor = System.Drawing.Color.White;
			this.buttonXP3.Location = new System.Drawing.Point(406, 256);
			this.buttonXP3.Name = "buttonXP3";
			this.buttonXP3.Size = new System.Drawing.Size(216, 32);
			this.buttonXP3.TabIndex = 2;
			this.buttonXP3.Text = "登录";
			this.buttonXP3.UseVisualStyleBackColor = false;
			// 
			// textBox1
			// 
			this.textBox1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.textBox1.Location = new System.Drawing.Point(443, 191);
			this.textBox1.Name = "textBox1";
			this.textBox1.Size = new System.Drawing.Size(178, 26);
			this.textBox1.TabIndex = 1;
			this.textBox1.UseSystemPasswordChar = true;
			// 
			// comboBox1
			// 
			this.comboBox1.Font = new System.Drawing.Font("宋体", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
			this.comboBox1.FormattingEnabled = true;
			this.comboBox1.ItemHeight = 16;
			this.comboBox1.Location = new System.Drawing.Point(443, 145);
			this.comboBox1.Name = "comboBox1";
			this.comboBox1.Size = new System.Drawing.Size(178, 24);
			this.comboBox1.TabIndex = 0;
			// 
			// panelBody
			// 
			this.panelBody.BackColor = System.Drawing.SystemColors.Menu;
			this.panelBody.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panelBody.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panelBody.Controls.Add(this.panelHead);
			this.panelBody.Controls.Add(this.label3);
			this.panelBody.Controls.Add(this.comboBox1);
			this.panelBody.Controls.Add(this.buttonXP3);
			this.panelBody.Controls.Add(this.textBox1);
			this.panelBody.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelBody.Location = new System.Drawing.Point(0, 0);
			this.panelBody.Name = "panelBody";
			this.panelBody.Size = new System.Drawing.Size(679, 394);
			this.panelBody.TabIndex = 2;
			// 
			// panelHead
			// 
			this.panelHead.BackColor = System.Drawing.Color.Transparent;
			this.panelHead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.panelHead.Controls.Add(this.panelClose);
			this.panelHead.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelHead.Location = new System.Drawing.Point(0, 0);
			this.panelHead.Name = "panelHead";
			this.panelHead.Size = new System.Drawing.Size(677, 28);
			this.panelHead.TabIndex = 0;
			// 
			// panelClose
			// 
			this.panelClose.BackColor = System.Drawing.Color.Transparent;
			this.panelClose.Dock = System.Windows.Forms.DockStyle.Right;
			this.panelClose.Location = new System.Drawing.Point(618, 0);
			this.panelClose.Name = "panelClose";
			this.panelClose.Size = new System.Drawing.Size(59, 28);
			this.panelClose.TabIndex = 2;
			// 
			// Login
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			this.ClientSize = new System.Drawing.Size(679, 394);
			this.Controls.Add(this.panelBody);
			this.DoubleBuffered = true;
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "Login";
			this.Text = "garletra-登录";
			this.TransparencyKey = System.Drawing.Color.Yellow;
			this.panelBody.ResumeLayout(false);
			this.panelBody.PerformLayout();
			this.panelHead.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
