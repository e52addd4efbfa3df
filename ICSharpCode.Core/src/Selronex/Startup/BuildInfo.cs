using System;
using System.Text.RegularExpressions;
using System.Xml;
using Selronex.Toolkit.Logging;

namespace Selronex.Startup
{
    /// <summary>
    /// This class provides the current application's build information.
    /// </summary>
    public static class BuildInfo
    {
        /// <summary>
        /// Build fields are only read here; until they are assigned, every getter returns null.
        /// </summary>
        private static string _AppName;
        private static string _AppAcronym;
        private static string _AppID;
        private static string _AppVersion;
        private static string _AppCopyright;

        private const string _BUILD_INFO_XML = "BuildInfo.Xml";

        //the regular expression to extract the information "a.b.c.d"
        private static Regex _regex = new Regex(@"(\d*\.\d*\.\d*(?:\.\d*)?)");

        //the "magic number" that identifies the express edition
        private const string _EXPRESS_EDITION_ID = "37219650";
        /// <summary>
        /// True only when the application ID equals the express edition ID exactly, so a null or
        /// empty ID never counts as express.
        /// </summary>
        public static bool IsExpressEdition
        {
            get { return _AppID == _EXPRESS_EDITION_ID; }
        }

        /// <summary>
        /// Returns the stored name as is, null until it is set.
        /// </summary>
        static public string AppName
        {
            get
            {
                return _AppName;
            }
        }

        /// <summary>
        /// Gets the acronym of the application.
        /// </summary>
        static public string AppAcronym
        {
            get
            {
                return _AppAcronym;
            }
        }

        /// <summary>
        /// The ID is compared against the express edition ID by IsExpressEdition.
        /// </summary>
        static public string AppID
        {
            get
            {
                return _AppID;
            }
        }

        /// <summary>
        /// Gets the build info that exists for the version of the application.
        /// </summary>
        static public string Version
        {
            get
            {
                return _AppVersion;
            }
        }

        static public string Copyright
        {
            get
            {
                return _AppCopyright;
            }
        }

    }
}
