using System.Diagnostics;

namespace Solribex.CodeParser
{
    [DebuggerDisplay("Name = {Name}, ReturnType = {ReturnType}")]
    public class PropertyInfo : MemberInfo
    {
        /// <summary>
        /// Set by the parser; this model does not derive it from the member.
        /// </summary>
        public bool IsReadWrite { get; set; }

    }
}
