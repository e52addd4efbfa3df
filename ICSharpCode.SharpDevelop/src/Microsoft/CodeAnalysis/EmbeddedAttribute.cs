namespace Microsoft.CodeAnalysis
{
    using System;

    /// <summary>
    /// AllowMultiple is false, so a target carries this marker at most once.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Module | AttributeTargets.Interface | AttributeTargets.Delegate, AllowMultiple = false)]
    internal sealed class EmbeddedAttribute : System.Attribute
    {
        /// <summary>
        /// The constructor takes no arguments because the marker carries no data.
        /// </summary>
        public EmbeddedAttribute()
        {
        }
    }
}
