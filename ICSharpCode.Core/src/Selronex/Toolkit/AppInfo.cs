using System.Reflection;

namespace Selronex.Toolkit.GUI
{
    /// <summary>
    /// Name and build of the running program.
    /// </summary>
    public static class AppInfo
    {
        /// <summary>
        /// "&lt;app name&gt;: &lt;app build&gt;" of the program's entry assembly.
        /// </summary>
        public static string AppString
        {
            get
            {
                AssemblyName name = (Assembly.GetEntryAssembly() ?? typeof(AppInfo).Assembly).GetName();
                return name.Name + ": " + name.Version;
            }
        }
    }
}

namespace Selronex.Toolkit.Logging
{
}

namespace Selronex.Toolkit.IO
{
}

namespace Selronex.Toolkit.Exceptions
{
}

namespace Selronex.ImageResourceLib
{
}
