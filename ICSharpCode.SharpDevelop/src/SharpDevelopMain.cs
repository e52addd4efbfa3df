using System;
using System.Configuration;
using System.IO;
using System.Windows.Forms;
using Base;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// The start of the program: reads the settings of the program's .config, loads the add-in
    /// file, starts the services and the data service, loads the personal options, shows the
    /// login and, once the user is in, runs the workbench.
    /// </summary>
    public static class SharpDevelopMain
    {
        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.ThreadException += (sender, e) => MessageService.ShowException(e.Exception);
            if (!Start() || !Login())
            {
                return;
            }
            WpfWorkbench workbench = new WpfWorkbench();
            WorkbenchSingleton.Workbench = workbench;
            MessageService.Service.MainForm = workbench;
            if (args.Length > 0)
            {
                ICSharpCode.SharpDevelop.Project.ProjectService.LoadSolutionOrProject(args[0]);
            }
            Application.Run(workbench);
        }

        /// <summary>
        /// A setting of the program's .config; paths are taken relative to the program's folder.
        /// </summary>
        static string GetSetting(string key)
        {
            return ConfigurationManager.AppSettings[key] ?? "";
        }

        static string ProgramPath(string key)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, GetSetting(key));
        }

        /// <summary>
        /// Everything before the login: settings, add-in tree, services, data service, options.
        /// False when the data service cannot be reached (the user has been told).
        /// </summary>
        public static bool Start()
        {
            PersonOptionService.configDirectory = ProgramPath("ConfigDirectory");
            PersonOptionService.ServerIP = GetSetting("ServerIP");
            PersonOptionService.HTTPIP = GetSetting("HTTPIP");
            PersonOptionService.TCPIP = GetSetting("TCPIP");
            Directory.CreateDirectory(PersonOptionService.configDirectory);
            PropertyService.InitializeService(PersonOptionService.configDirectory, AppDomain.CurrentDomain.BaseDirectory);
            ResourceService.InitializeService(ProgramPath("ResourceDirectory"));
            MessageService.Service.ProductName = ResourceService.GetString("MainWindow.DialogName");
            AddInTree.Load(ProgramPath("AddInFile"));
            RightManager.Init();
            DataBaseService.CreateIfMissing();
            if (!SoapService.LoadLoginSoapFirst())
            {
                MessageService.ShowError("${res:Login.NoDataService}");
                return false;
            }
            PersonOptionService.LoadOption();
            return true;
        }

        /// <summary>
        /// Shows the login; true when the user logged in. The login's guard against a second
        /// login of the same user is kept for the whole run.
        /// </summary>
        static bool Login()
        {
            ICSharpCode.SharpDevelop.Login.Login login = new ICSharpCode.SharpDevelop.Login.Login();
            if (login.ShowDialog() != DialogResult.OK)
            {
                return false;
            }
            guard = login.M;
            UserInfo user = PersonOptionService.UserInfo;
            RightManager.Login(user.Name, user.Cname, user.SecurityPwd);
            return true;
        }

        static System.Threading.Mutex guard;
    }
}
