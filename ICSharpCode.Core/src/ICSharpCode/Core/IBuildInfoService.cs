using System;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
    public interface IBuildInfoService
    {
        string Name
        {
            get;
        }

        string Acronym
        {
            get;
        }

        string Version
        {
            get;
        }

        string Id
        {
            get;
        }

        string Copyright
        {
            get;
        }

        /// <summary>
        /// Reports whether the running build is the express edition.
        /// </summary>
        bool IsExpressEdition
        { get; }
    }


}
