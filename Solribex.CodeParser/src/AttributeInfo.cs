using System;
using System.Collections.Generic;
using System.Linq;

namespace Solribex.CodeParser
{
    /// <summary>
    /// Parameters holds named attribute arguments as (name, value) pairs; values keep their parsed
    /// runtime type, so typed accessors below only succeed when that type matches.
    /// </summary>
    [System.Diagnostics.DebuggerDisplay("Name = {Name}, Parameters = {System.Linq.Enumerable.Count(Parameters)}")]
    public class AttributeInfo
    {
        public string Name { get; set; }

        public IEnumerable<Tuple<string, object>> Parameters { get; set; }

        /// <summary>
        /// Returns the first pair whose name matches exactly (case-sensitive); null when absent.
        /// Throws if Parameters itself is null.
        /// </summary>
        public object GetParameterValue(string name)
        {
            return Parameters.FirstOrDefault(p => p.Item1 == name)?.Item2;
        }

    }

    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public class TableAttributeInfo : AttributeInfo
    {
        public String TableName => GetParameterValue("Name") as string;
    }

    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public class SerializableAttributeInfo : AttributeInfo
    {
    }

    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public class DataContractAttributeInfo : AttributeInfo
    {
    }

    [System.Diagnostics.DebuggerDisplay("Name = {Name}, MemberName = {MemberName}")]
    public class DataMemberAttributeInfo : AttributeInfo
    {
        public String MemberName => GetParameterValue("Name") as string;
        
        /// <summary>
        /// The "as int?" cast yields null for a missing parameter and also for a value boxed as any
        /// other type, such as long or string.
        /// </summary>
        public int? Order => GetParameterValue("Order") as int?;

        public bool? IsRequired => GetParameterValue("IsRequired") as bool?;
    }
    
    [System.Diagnostics.DebuggerDisplay("Name = {Name}")]
    public class IgnoreDataMemberAttributeInfo : AttributeInfo
    {
    }

    [System.Diagnostics.DebuggerDisplay("Name = {Name}, ColumnName = {ColumnName}")]
    public class ColumnAttributeInfo : AttributeInfo
    {
        public string ColumnName => GetParameterValue("Name") as string;

        public string DbType => GetParameterValue("DbType") as string;

        /// <summary>
        /// Null means the parameter was not given or was not a bool; callers decide the default.
        /// </summary>
        public bool? PrimaryKey => GetParameterValue("PrimaryKey") as bool?;

        public bool? EnforceNotNull => GetParameterValue("EnforceNotNull") as bool?;

        public bool? DbGenerated => GetParameterValue("DbGenerated") as bool?;

        public bool? Unique => GetParameterValue("Unique") as bool?;
    }

    [System.Diagnostics.DebuggerDisplay("Name = {Name}, Order = {Order}")]
    public class StringerMemberAttributeInfo : AttributeInfo
    {
        public bool? AppendIfEmpty => GetParameterValue("AppendIfEmpty") as bool?;

        public bool? AppendIfNotEmpty => GetParameterValue("AppendIfNotEmpty") as bool?;

        public int? MaxLength => GetParameterValue("MaxLength") as int?;

        public int? Order => GetParameterValue("Order") as int?;

        public string Prefix => GetParameterValue("Prefix") as string;
        
        public string Suffix => GetParameterValue("Suffix") as string;

    }

    public class SearchableMemberAttributeInfo : AttributeInfo
    {
        public enum MatchOperator
        {
            Equals,
            Like
        }

        /// <summary>
        /// A missing or blank Operator counts as Like. Otherwise the text is searched by substring,
        /// so "MatchOperator.Equals" also matches; Equals is checked first, so a text holding both
        /// names yields Equals.
        /// </summary>
        public MatchOperator? Operator
        {
            get
            {
                var op = GetParameterValue("Operator") as string;
                if (string.IsNullOrWhiteSpace(op))
                    return MatchOperator.Like;
                if (op.IndexOf("Equals", StringComparison.InvariantCulture) >= 0)
                    return MatchOperator.Equals;
                if (op.IndexOf("Like", StringComparison.InvariantCulture) >= 0)
                    return MatchOperator.Like;

                // Any other non-blank text throws here, on read, not when the attribute is parsed.
                throw new InvalidCastException($"Unexpected value for Operator property: {op}");
            }
        }
    }
}
