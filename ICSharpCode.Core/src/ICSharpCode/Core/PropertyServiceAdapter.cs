using System;
using Selronex.Toolkit.Logging;
using Selronex.Toolkit.IO;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Interface service to load and save location specific and user specific configuration files. 
    /// </summary>
    public class PropertyServiceAdapter : IPropertyService
    {
        /// <summary>
        /// Always reports initialized, since the value is fixed at construction and has no setter.
        /// </summary>
        public bool Initialized { get; } = true;

        /// <summary>
        /// Get-only with no initializer here, so null unless set in a constructor.
        /// </summary>
        public string ConfigDirectory { get; }

        public string DataDirectory { get; }

        public event Action<object, PropertyChangedEventArgs> PropertyChanged;
    }
}
