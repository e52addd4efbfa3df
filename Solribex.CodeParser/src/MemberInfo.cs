using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Solribex.CodeParser
{
    [DebuggerDisplay("Name = {Name}, ReturnType = {ReturnType}")]
    public class MemberInfo
    {
        public IEnumerable<AttributeInfo> Attributes { get; set; }

        public Modifiers Modifiers { get; set; }

        public string Name { get; set; }

        public Type ReturnType { get; set; }

        /// <summary>
        /// True only for Nullable&lt;T&gt; value types; reference types report false. Throws if
        /// ReturnType is null.
        /// </summary>
        public bool ReturnIsNullable => ReturnType.IsGenericType && ReturnType.GetGenericTypeDefinition() == typeof(Nullable<>);

    }
}
