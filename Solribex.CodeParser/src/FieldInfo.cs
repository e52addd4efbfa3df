using System.Diagnostics;

namespace Solribex.CodeParser
{
    /// <summary>
    /// Carries no data beyond MemberInfo; the type exists to tell fields from properties.
    /// </summary>
    [DebuggerDisplay("Name = {Name}, Type = {ReturnType}")]
    public class FieldInfo : MemberInfo
    {
    }
}
