using System;
using System.ComponentModel.Design;
using System.Drawing;
using Selronex.Toolkit.Logging;

namespace ICSharpCode.Core
{
    /// <summary>
    /// Class for loading resources at runtime.
    /// </summary>
    public class ResourceServiceAdapter : IResourceService
    {
        /// <summary>
        /// Null means no language has been chosen.
        /// </summary>
        public string Language { get; set; } = null;

        public event Action<object, EventArgs> LanguageChanged;

        /// <summary>
        /// One shared 10-point font is created per adapter instance and kept for its lifetime.
        /// </summary>
        public Font DefaultMonospacedFont { get; } = new Font(FontFamily.GenericMonospace, 10);
    }
}
