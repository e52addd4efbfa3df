using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

namespace Solribex.CodeParser
{
    [DebuggerDisplay("Name = {Name}, Properties = {System.Linq.Enumerable.Count(Properties)}")]
    public class TypeInfo
    {
        public IEnumerable<AttributeInfo> Attributes { get; set; }

        public IEnumerable<TypeInfo> BaseTypes { get; set; }
        
        public string Name { get; set; }

        public string Namespace { get; set; }
        
        public IEnumerable<FieldInfo> Fields { get; set; }

        public IEnumerable<PropertyInfo> Properties { get; set; }

        /// <summary>
        /// Fields and properties merged and sorted by name, so base and declared order are lost;
        /// both collections must be non-null.
        /// </summary>
        public IEnumerable<MemberInfo> Members => Enumerable.Empty<MemberInfo>().Concat(Fields).Concat(Properties).OrderBy(m => m.Name);

        /// <summary>
        /// Base types are walked in reverse, each recursively, before this type's own fields, so
        /// inherited entries come first. A cycle in BaseTypes would recurse without end.
        /// </summary>
        public IEnumerable<FieldInfo> AllFields
        {
            get
            {
                foreach (var baseType in BaseTypes.Reverse())
                    foreach(var mem in baseType.AllFields)
                        yield return mem;

                foreach (var mem in this.Fields)
                    yield return mem;
                yield break;
            }
        }

        public IEnumerable<PropertyInfo> AllProperties
        {
            get
            {
                foreach (var baseType in BaseTypes.Reverse())
                    foreach (var mem in baseType.AllProperties)
                        yield return mem;

                foreach (var mem in this.Properties)
                    yield return mem;
                yield break;
            }
        }
        
        /// <summary>
        /// Each level's block is name-sorted, but the overall sequence is not sorted across levels.
        /// </summary>
        public IEnumerable<MemberInfo> AllMembers
        {
            get
            {
                foreach (var baseType in BaseTypes.Reverse())
                    foreach (var mem in baseType.AllMembers)
                        yield return mem;

                foreach (var mem in this.Members)
                    yield return mem;
                yield break;
            }
        }

        /// <summary>
        /// Depth-first, pre-order: each base is followed by its own bases. A base reached by two
        /// paths is yielded twice.
        /// </summary>
        public IEnumerable<TypeInfo> RecurseBaseTypes()
        {
            foreach (var type in this.BaseTypes)
            {
                yield return type;
                foreach (var baseType in type.RecurseBaseTypes())
                    yield return baseType;
            }
        }
    }
}
