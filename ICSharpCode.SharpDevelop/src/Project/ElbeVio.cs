using ICSharpCode.SharpDevelop.Dom;

namespace ICSharpCode.SharpDevelop.Project
{
	/// <summary>
	/// Settings holder for one terminal. Every field starts at a default, and the public setters
	/// change them without any check.
	/// </summary>
	public class ElbeVio
	{
	    
        /// <summary>
        /// Most settings are kept as strings, even the numbers and on/off flags, so every reader
        /// must parse them. A value such as "abc" or null is stored as given and only fails where
        /// it gets parsed.
        /// </summary>
        private string resolving = "";   // 注册的分辨率
        private string deviceId = "";      //  将要使用的设备
        /// <summary>
        /// The on/off flags in this block use the "True"/"False" spelling, which bool.Parse accepts
        /// in any letter case.
        /// </summary>
        private string enableHealth = "True";   //  是否显示健康食谱
        private string enableAppraise = "True"; //  是否能够点评菜肴
        private string enableSpeaker = "True";  //  能够进行语音播报
        private string enableOperate = "True";  //  是否可进行操作，否则菜谱净显示广告
        /// <summary>
        /// This field holds a mode number as text, not "True"/"False". "0" is the default, which is
        /// one of the three sensor modes listed.
        /// </summary>
        private string enableSensor = "0";    //  允许感应器，共有三种模式：触摸屏；偏航，横滚，俯仰；X，Y，Z轴加速度计
        private string enableScreenSavers = "True"; // 允许进行广告
        /// <summary>
        /// This is kept as text. "60" becomes the number 60 only when a reader parses it.
        /// </summary>
        private string adIdleTime = "60";        // 广告触发时间
        private string adShowTime = "6";        // 单幅广告显示时间
        private string appraiseNumber = "1";    // 每天每人能够点评一次
        private string mymenuNumber = "2";      // 每人每天最多点菜数
        private string autorun = "False";       // 自动运行
        private string enableMymenu = "True";   // 允许每天每人最多点三个菜，否则必须登录服务器
        private string sensorAccording = "X";  // 电脑使用选择的感应模式,X,Y,Z
        private string canSubmit = "False";    // 可以将菜单提交至服务器
        private string canSaveSelect = "True"; // 允许保存菜单
        /// <summary>
        /// The default keeps the leading dot, so it can be appended straight to a file name: "dish"
        /// + ".jpg" gives "dish.jpg".
        /// </summary>
        private string bitmapFormat = ".jpg";  // 食谱图片使用的格式
        private string bitmapQuality = "90";    // 食谱图片质量
        private string curlSpeed = "500";       // 翻卷的速度
        private string autoCurlTip = "True";   // 自动为页面提供翻卷提示
        private string autoCurlIdel = "10";    // 开始翻卷提示的空闲时间
        private string canBkmusic = "True";    // 允许菜单背景音乐
        private string bkmusicVolume = "30";    // 默认背景音乐音量
        private string bkmusicFile = "";    // 背景音乐文件夹
        /// <summary>
        /// Like the sensor mode, this flag uses "1"/"0" rather than "True"/"False". Code that
        /// checks for "True" would never see it as on.
        /// </summary>
        private string isUseWaiter = "1";   //  是否启用服务员点菜模式，如果启动则屏蔽启动界面
        private string frontOrBack = "0";   // 菜肴按主食与副食个数庹放
        /// <summary>
        /// Only these four settings are real bools, so they need no parsing. They cannot be set to
        /// null.
        /// </summary>
        private bool needLogin = true;   // 是否需要工作组验证
        private bool defaultNetUse = false;  //  默认桌号
        private bool needSelectDesk = false; //  默认为检测，用户必须选择桌号方可点菜
        private bool needSelectPerson = false;// 默认检测，用户必须选择就餐人员方可点菜
        /// <summary>
        /// An empty string is the default account and password.
        /// </summary>
        private string defaultUser = "";      // 默认登录的帐号
        private string defaultPassword = "";    // 默认登录的密码
        /// <summary>
        /// This is a string flag spelled "True"/"False", unlike the bool settings above.
        /// </summary>
        private string volumePage = "False";		// 音量动态调节页面与滑块



        #region 构造器


        /// <summary>
        /// Leaves every setting at its declared default.
        /// </summary>
        public ElbeVio()
        {
 
        }

        /// <summary>
        /// The parameters come in the order deviceId, then resolving, which is the reverse of the
        /// field order above. Swapping the arguments stores the resolution as the device. All other
        /// settings keep their defaults.
        /// </summary>
        public ElbeVio(string deviceId, string resolving)
        {
            this.resolving = resolving;
            this.deviceId = deviceId;
 
        }

        #endregion



        #region 元件属性访问器

        public string Resolving
        {
            get { return resolving; }
            set { resolving = value; }
        }

        public string DeviceId
        {
            get { return deviceId; }
            set { deviceId = value; }
        }

        public string EnableHealth
        {
            get { return enableHealth; }
            set { enableHealth = value; }
        }

        public string EnableAppraise
        {
            get { return enableAppraise; }
            set { enableAppraise = value; }
        }
        
        public string EnableSpeaker
        {
            get { return enableSpeaker; }
            set { enableSpeaker = value; }
        }

        public string EnableOperate
        {
            get { return enableOperate; }
            set { enableOperate = value; }
        }
        
        public string EnableSensor
        {
            get { return enableSensor; }
            set { enableSensor = value; }
        }
        
        public string EnableScreenSavers
        {
            get { return enableScreenSavers; }
            set { enableScreenSavers = value; }
        }

        /// <summary>
        /// The value passes through unchecked, so zero, a negative number or non-numeric text
        /// reaches whoever parses it.
        /// </summary>
        public string AdIdleTime
        {
            get { return adIdleTime; }
            set { adIdleTime =  value; }
        }

        public string AdShowTime
        {
            get { return adShowTime; }
            set { adShowTime =value; }
        }
      
        public string AppraiseNumber
        {
            get { return appraiseNumber; }
            set { appraiseNumber =  value; }
        }

        /// <summary>
        /// This is stored as text. Any limit it sets applies only where a reader parses it.
        /// </summary>
        public string MymenuNumber
        {
            get { return mymenuNumber; }
            set { mymenuNumber = value; }
        }
        
        public string Autorun
        {
            get { return autorun; }
            set { autorun =  value; }
        }

        public string EnableMymenu
        {
            get { return enableMymenu; }
            set { enableMymenu =  value; }
        }
       
        public string SensorAccording
        {
            get { return sensorAccording; }
            set { sensorAccording = value; }
        }
                
         public string CanSubmit
        {
            get { return canSubmit; }
            set { canSubmit = value; }
        }
 
        public string CanSaveSelect
        {
            get { return canSaveSelect; }
            set { canSaveSelect = value; }
        }
       
        public string BitmapFormat
        {
            get { return bitmapFormat; }
            set { bitmapFormat =  value; }
        }
        
        /// <summary>
        /// This is text, and the default "90" only means a quality once it is parsed. No range is
        /// enforced here.
        /// </summary>
        public string BitmapQuality
        {
            get { return bitmapQuality; }
            set { bitmapQuality = value; }
        }

        public string CurlSpeed
        {
            get { return curlSpeed; }
            set { curlSpeed = value; }
        }
        
        public string AutoCurlTip
        {
            get { return autoCurlTip; }
            set { autoCurlTip =  value; }
        }
       
        public string AutoCurlIdel
        {
            get { return autoCurlIdel; }
            set { autoCurlIdel =  value; }
        }

        public string CanBkmusic
        {
            get { return canBkmusic; }
            set { canBkmusic = value; }
        }
        
        /// <summary>
        /// This is text with no range check. The default is "30".
        /// </summary>
        public string BkmusicVolume
        {
            get { return bkmusicVolume; }
            set { bkmusicVolume =  value; }
        }

        public string BkmusicFile
        {
            get { return bkmusicFile; }
            set { bkmusicFile = value; }
        }

        public string IsUseWaiter
        {
            get { return isUseWaiter; }
            set { isUseWaiter =  value; }
        }

        public string FrontOrBack
        {
            get { return frontOrBack; }
            set { frontOrBack =  value; }
        }

        public bool NeedLogin
        {
            get { return needLogin; }
            set { needLogin =  value; }
        }

        public bool DefaultNetUse
        {
            get { return defaultNetUse; }
            set { defaultNetUse = value; }
        }

        public bool NeedSelectDesk
        {
            get { return needSelectDesk; }
            set { needSelectDesk = value; }
        }

        public bool NeedSelectPerson
        {
            get { return needSelectPerson; }
            set { needSelectPerson = value; }
        }

        public string DefaultUser
        {
            get { return defaultUser; }
            set { defaultUser =  value; }
        }

        public string DefaultPassword
        {
            get { return defaultPassword; }
            set { defaultPassword =  value; }
        }


		/// <summary>
		/// 音量控制的方式
		/// </summary>
		public string VolumePage {
			get { return volumePage; }
			set { volumePage = value; }
		}

        #endregion

	}

    
}
