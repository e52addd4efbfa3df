namespace ICSharpCode.SharpDevelop
{
    using JsmSoapService;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Linq;

    /// <summary>
    /// Profile of one user: personal and department fields read from the UserMng row, plus feature
    /// flags worked out from the function codes granted to the user's roles. Fields stay at their
    /// defaults when no matching row comes back.
    /// </summary>
    public class UserInfo
    {
        private string _id;
        private string _name;
        private string _cname;
        private string _sex;
        private string _department;
        private string _departmentCode;
        private string _position;
        private string _resposibility;
        private string _phone;
        private string _eMail;
        private string _sessionID;
        private string _sign;
        private string _birth;
        private string _school;
        private string _sx;
        private string _doc;
        private string _englishName;
        private bool _isOnline;
        private string _ly;
        private string _myM;
        private bool _isGirl;
        private Image _face;
        private string _startupPath;
        private string _userFunction;
        private Icon _netTrayIcon;
        private Image _smallImage;
        private Image _bigImage;
        private Image _qmImage;
        private Bitmap _sendBitmap;
        private Icon _sendIcon;
        private string _ip;
        private string _mac;
        private int _mj;
        private string _userRole;
        private bool _isFirst;
        private string _smdj;
        private string _zy;
        private List<string> _userRoleS;
        private string _securityPwd;
        private string _jsmxId;
        private bool _isSendMsg;
        private bool _isSendFile;
        private bool _isSendImg;
        private bool _isGroup;
        private bool _isScreen;
        private bool _isFace;
        private bool _isShowExit;
        private bool _isShowMenu;
        private bool _isSearch;
        private bool _isMSB;
        private bool _isChangeTheme;
        private bool _isLXR;
        private bool _isQZ;
        private bool _isWork;
        private bool _isDisk;
        private bool _isDate;
        private bool _isKJ;
        private bool _isMenu;
        public string Id { get => _id; set => _id = value; }
        public string Name { get => _name; set => _name = value; }
        public string Cname { get => _cname; set => _cname = value; }
        public string Sex { get => _sex; set => _sex = value; }
        public string department { get => _department; set => _department = value; }
        public string DepartmentCode { get => _departmentCode; set => _departmentCode = value; }
        public string position { get => _position; set => _position = value; }
        public string resposibility { get => _resposibility; set => _resposibility = value; }
        public string phone { get => _phone; set => _phone = value; }
        public string eMail { get => _eMail; set => _eMail = value; }
        public string SessionID { get => _sessionID; set => _sessionID = value; }
        public string Sign { get => _sign; set => _sign = value; }
        public string Birth { get => _birth; set => _birth = value; }
        public string School { get => _school; set => _school = value; }
        public string SX { get => _sx; set => _sx = value; }
        public string Doc { get => _doc; set => _doc = value; }
        public string EnglishName { get => _englishName; set => _englishName = value; }
        public bool isOnline { get => _isOnline; set => _isOnline = value; }
        public string Ly { get => _ly; set => _ly = value; }
        public string MyM { get => _myM; set => _myM = value; }
        public bool isGirl { get => _isGirl; set => _isGirl = value; }
        public Image Face { get => _face; set => _face = value; }
        public string StartupPath { get => _startupPath; set => _startupPath = value; }
        public string UserFunction { get => _userFunction; set => _userFunction = value; }
        public Icon mNetTrayIcon { get => _netTrayIcon; set => _netTrayIcon = value; }
        public Image SmallImage { get => _smallImage; set => _smallImage = value; }
        public Image BigImage { get => _bigImage; set => _bigImage = value; }
        public Image QmImage { get => _qmImage; set => _qmImage = value; }
        public Bitmap SendBitmap { get => _sendBitmap; set => _sendBitmap = value; }
        public Icon SendIcon { get => _sendIcon; set => _sendIcon = value; }
        public string Ip { get => _ip; set => _ip = value; }
        public string Mac { get => _mac; set => _mac = value; }
        public int Mj { get => _mj; set => _mj = value; }
        public string UserRole { get => _userRole; set => _userRole = value; }
        public bool isFirst { get => _isFirst; set => _isFirst = value; }
        public string SMDJ { get => _smdj; set => _smdj = value; }
        public string ZY { get => _zy; set => _zy = value; }
        public List<string> UserRoleS { get => _userRoleS; set => _userRoleS = value; }
        public string SecurityPwd { get => _securityPwd; set => _securityPwd = value; }
        public string JsmxId { get => _jsmxId; set => _jsmxId = value; }
        public UserInfo()
        {
            this.JsmxId = "";
        }
        /// <summary>
        /// Takes a function-code string prepared by the caller. Feature flags are set only when a
        /// person row is found; otherwise every flag keeps its default of false.
        /// </summary>
        public UserInfo(string _user, string _userfun)
        {
            this.JsmxId = "";
            this.Name = _user;
            this.UserFunction = _userfun;
            DataSet set = JsmSoapService.PubData.JsmService.GetDataInfo("UserMng", "登录名", this.Name, "UserMng_ID");
            // With no data or no rows, only Name is set, and Id and the other fields stay null.
            if ((set == null) || (set.Tables.Count == 0))
            {
                this.Name = _user;
            }
            else
            {
                // Expects the service to return a table named "person"; only its row count is
                // checked here.
                bool flag = set.Tables["person"].Rows.Count != 0;
                if (!flag)
                {
                    this.Name = _user;
                }
                else
                {
                    this.loadVis(this.UserFunction);
                    DataRow row = set.Tables["person"].Rows[0];
                    this.Id = row["UserMng_ID"].ToString();
                    this.Cname = row["姓名"].ToString();
                    this.Sign = row["个性签名"].ToString();
                    this.Sex = row["性别"].ToString();
                    this.isGirl = this.Sex == "女";
                    this.Birth = row["出生年月"].ToString();
                    this.School = row["毕业院校"].ToString();
                    this.SX = row["生肖"].ToString();
                    this.Doc = row["个人说明"].ToString();
                    this.phone = row["联系电话"].ToString();
                    this.EnglishName = row["英文名"].ToString();
                    // Adding "" turns a DBNull column into an empty string instead of the text of
                    // a null.
                    this.MyM = row["个性签名"] + "";
                    this.Ly = row["留言"] + "";
                    // The user counts as online whenever a session id is stored, whatever its
                    // value.
                    this.isOnline = (row["Session_id"] + "") != "";
                    this.SessionID = row["Session_id"] + "";
                    // Only the exact stored value "1" marks a first login; anything else, DBNull
                    // included, gives false.
                    this.isFirst = (row["初始化"] + "") == "1";
                    this.department = row["单位名称"].ToString();
                    this.DepartmentCode = row["单位代码"].ToString();
                    this.position = row["职称"].ToString();
                    this.resposibility = row["职务"].ToString();
                    this.phone = row["联系电话"].ToString();
                    this.eMail = row["Email"].ToString();
                    this.Ip = row["Im_Ip"] + "";
                    this.Mac = row["mac"] + "";
                    this.SMDJ = row["涉密等级"] + "";
                    this.ZY = row["专业"] + "";
                    try
                    {
                        // The leading "0" lets an empty or DBNull value parse as 0, and "3"
                        // becomes "03" and parses as 3. Non-numeric or signed values such as "-1"
                        // (which becomes "0-1") throw, and the catch maps them to 0.
                        this.Mj = int.Parse("0" + row["密级"]);
                    }
                    catch
                    {
                        this.Mj = 0;
                    }
                }
            }
        }
        /// <summary>
        /// Loads roles and function codes through GetUserInfo. Unlike the other constructor, the
        /// feature flags are set before the user row is checked, so they hold even when no UserMng
        /// row exists.
        /// </summary>
        public UserInfo(string _user)
        {
            this.JsmxId = "";
            this.Name = _user;
            UserInfomation userInfo = this.GetUserInfo(_user);
            string userRole = userInfo.UserRole;
            string userRoleNum = userInfo.UserRoleNum;
            this.UserFunction = userRoleNum;
            this.loadVis(this.UserFunction);
            if (userInfo.UserRoleS != null)
                this.UserRoleS = userInfo.UserRoleS.ToList<string>();
            DataSet dset = userInfo.Dset;
            if ((dset == null) || (dset.Tables.Count == 0))
            {
                this.Name = _user;
            }
            else
            {
                bool flag = dset.Tables[0].Rows.Count != 0;
                if (!flag)
                {
                    this.Name = _user;
                }
                else
                {
                    DataRow row = dset.Tables[0].Rows[0];
                    this.Id = row["UserMng_ID"].ToString();
                    this.Cname = row["姓名"].ToString();
                    this.Sign = row["个性签名"].ToString();
                    this.Sex = row["性别"].ToString();
                    this.isGirl = this.Sex == "女";
                    this.Birth = row["出生年月"].ToString();
                    this.School = row["毕业院校"].ToString();
                    this.SX = row["生肖"].ToString();
                    this.Doc = row["个人说明"].ToString();
                    this.phone = row["联系电话"].ToString();
                    this.EnglishName = row["英文名"].ToString();
                    this.MyM = row["个性签名"] + "";
                    this.Ly = row["留言"] + "";
                    this.isOnline = (row["Session_id"] + "") != "";
                    this.SessionID = row["Session_id"] + "";
                    this.isFirst = (row["初始化"] + "") == "1";
                    this.department = row["单位名称"].ToString();
                    this.DepartmentCode = row["单位代码"].ToString();
                    this.position = row["职称"].ToString();
                    this.resposibility = row["职务"].ToString();
                    this.phone = row["联系电话"].ToString();
                    this.eMail = row["Email"].ToString();
                    this.Ip = row["Im_Ip"] + "";
                    this.Mac = row["mac"] + "";
                    this.SMDJ = row["涉密等级"] + "";
                    this.ZY = row["专业"] + "";
                    // UserRole is set only when a user row exists, even though roles were already
                    // loaded.
                    this.UserRole = userRole;
                    try
                    {
                        this.Mj = int.Parse("0" + row["密级"]);
                    }
                    catch
                    {
                        this.Mj = 0;
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for null or empty input, and for bytes that are not a readable image.
        /// </summary>
        private Bitmap GetQMImage(byte[] Image)
        {
            try
            {
                bool flag = (Image == null) || (Image.Length == 0);
                if (flag)
                {
                    return null;
                }
                // The stream is left open because a GDI+ Bitmap built from a stream needs that
                // stream for its whole lifetime.
                MemoryStream imgStream = new MemoryStream(Image, 0, (int)Image.Length);
                Bitmap s = new Bitmap(imgStream);
                return s;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Has the signature of Image.GetThumbnailImageAbort; returning false lets thumbnail
        /// creation run to completion.
        /// </summary>
        public bool ThumbnailCallback()
        {
            return false;
        }

        /// <summary>
        /// Gathers the user's roles, the function codes granted to those roles, and the UserMng
        /// data set. When the role lookup has no "SQL" table, it returns early with an empty role
        /// list and with UserRole, UserRoleNum and Dset left null.
        /// </summary>
        public UserInfomation GetUserInfo(string UserName)
        {
            UserInfomation ui = new UserInfomation();
            ui.UserRoleS = new List<string>();
            string userrole = "";
            DataSet ds = JsmSoapService.PubData.JsmService.GetDataInfo("UserRole", "登录名", UserName, "ID");
            if ((ds == null) || (ds.Tables["SQL"] == null))
            {
                return ui;
            }
            DataRow row;
            foreach (DataRow row2 in (InternalDataCollectionBase)ds.Tables[0].Rows)
            {
                row = row2;
                ui.UserRoleS.Add(row["角色"] + "");
                // Builds "+A+B" for roles A and B; Substring(1) below drops the leading "+" to
                // give "A+B".
                userrole = ((userrole + "+") + row["角色"]);
            }
            if (userrole.Equals(""))
            {
                // A user with no role rows gets a fixed default role name instead of an empty
                // string.
                ui.UserRole = "缺省";
            }
            else
            {
                ui.UserRole = userrole.Substring(1);
            }

            // Each code is wrapped in single quotes so loadVis can match whole codes with
            // Contains. For codes 980099 and 2 the result is ",','980099','2',". The quotes keep
            // "'2'" from matching inside "'980092'". With no codes the string is ",',", and it
            // matches nothing.
            string WhereIn = ",";
            DataSet ds1 = JsmSoapService.PubData.JsmService.GetDataInfoIn("RoleRight", "角色名", ui.UserRoleS.ToArray(), "ID");
            foreach (object i in ds1.Tables[0].Rows)
            {
                row = (DataRow)i;
                WhereIn += "','" + row["功能编号"];
            }
            WhereIn += "',";
            ui.UserRoleNum = WhereIn;
            ui.Dset = JsmSoapService.PubData.JsmService.GetDataInfo("UserMng", "登录名", UserName, "usermng_id");
            return ui;
        }

        public bool isSendMsg { get => _isSendMsg; set => _isSendMsg = value; }
        public bool isSendFile { get => _isSendFile; set => _isSendFile = value; }
        public bool isSendImg { get => _isSendImg; set => _isSendImg = value; }
        public bool isGroup { get => _isGroup; set => _isGroup = value; }
        public bool isScreen { get => _isScreen; set => _isScreen = value; }
        public bool isFace { get => _isFace; set => _isFace = value; }
        public bool isShowExit { get => _isShowExit; set => _isShowExit = value; }
        public bool isShowMenu { get => _isShowMenu; set => _isShowMenu = value; }
        public bool isSearch { get => _isSearch; set => _isSearch = value; }
        public bool isMSB { get => _isMSB; set => _isMSB = value; }
        public bool isChangeTheme { get => _isChangeTheme; set => _isChangeTheme = value; }
        public bool isLXR { get => _isLXR; set => _isLXR = value; }
        public bool isQZ { get => _isQZ; set => _isQZ = value; }
        public bool isWork { get => _isWork; set => _isWork = value; }
        public bool isDisk { get => _isDisk; set => _isDisk = value; }
        public bool isDate { get => _isDate; set => _isDate = value; }
        public bool isKJ { get => _isKJ; set => _isKJ = value; }
        public bool isMenu { get => _isMenu; set => _isMenu = value; }

        /// <summary>
        /// funNum must be a quoted-code string as built by GetUserInfo. Each flag is true only when
        /// its quoted code appears in it.
        /// </summary>
        private void loadVis(string funNum)
        {
            // Every flag is cleared first so a repeat call with fewer codes leaves no flag set
            // from an earlier call.
            this.isSendMsg = false;
            this.isSendFile = false;
            this.isSendImg = false;
            this.isGroup = false;
            this.isScreen = false;
            this.isFace = false;
            this.isShowExit = false;
            this.isShowMenu = false;
            this.isSearch = false;
            this.isMSB = false;
            this.isLXR = false;
            this.isQZ = false;
            this.isWork = false;
            this.isDisk = false;
            this.isDate = false;
            this.isKJ = false;
            this.isMenu = false;
            this.isChangeTheme = false;
            // A null or empty string leaves every feature turned off.
            if (string.IsNullOrEmpty(funNum))
            {
                return;
            }
            this.isSendMsg = funNum.Contains("'980099'");
            this.isSendFile = funNum.Contains("'2'");
            this.isSendImg = funNum.Contains("'980096'");
            this.isGroup = funNum.Contains("'980098'");
            this.isScreen = funNum.Contains("'980097'");
            this.isFace = funNum.Contains("'980092'");
            this.isShowExit = funNum.Contains("'980072'");
            this.isShowMenu = funNum.Contains("'980074'");
            this.isSearch = funNum.Contains("'980062'");
            this.isMSB = funNum.Contains("'980048'");
            this.isLXR = funNum.Contains("'980064'");
            this.isQZ = funNum.Contains("'980064'");
            this.isWork = funNum.Contains("'980055'");
            this.isDisk = funNum.Contains("'980044'");
            this.isDate = funNum.Contains("'980058'");
            this.isKJ = funNum.Contains("'980057'");
            this.isMenu = funNum.Contains("'980066'");
            this.isChangeTheme = funNum.Contains("'980076'");
        }
    }
}
