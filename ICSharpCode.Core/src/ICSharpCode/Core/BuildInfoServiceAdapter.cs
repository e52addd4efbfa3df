using System;
using Selronex.Startup;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Default implementation of <see cref="IBuildInfoService"/> that exposes
    /// the information held by <see cref="BuildInfo"/>.
    /// </summary>
    public class BuildInfoServiceAdapter : IBuildInfoService
    {
        /// <summary>
        /// Each member forwards straight to BuildInfo, so values are read fresh on each call and
        /// are null until BuildInfo's fields are set.
        /// </summary>
        public string Name
        {
            get { return BuildInfo.AppName; }
        }

        public string Acronym
        {
            get { return BuildInfo.AppAcronym; }
        }

        public string Version
        {
            get { return BuildInfo.Version; }
        }

        public string Id
        {
            get { return BuildInfo.AppID; }
        }

        public string Copyright
        {
            get { return BuildInfo.Copyright; }
        }

        /// <summary>
        /// Follows BuildInfo's exact ID comparison.
        /// </summary>
        public bool IsExpressEdition
        {
            get { return BuildInfo.IsExpressEdition; }
        }
    }
}
