using ICSharpCode.NRefactory.CSharp;
using System;
using System.Collections.Generic;
using System.Linq;
using Attribute = ICSharpCode.NRefactory.CSharp.Attribute;

namespace Solribex.CodeParser
{
    public static class ModelParser
    {
        public static IEnumerable<TypeInfo> ParseTypes(string code)
        {
            var parser = new ICSharpCode.NRefactory.CSharp.CSharpParser();
            SyntaxTree unit = parser.Parse(code, "");

            if (parser.HasErrors)
            {
                foreach (var error in parser.Errors)
                {
                    // Only the first parse error is reported: the throw leaves the loop at once,
                    // carrying that error's line and column as 1-based values cast to uint.
                    throw new GeneratorException(4u, error.Message,
                        (uint)error.Region.BeginLine,
                            (uint)error.Region.BeginColumn);
                }

                return null;
            }

            var namespaces = unit.Descendants.OfType<NamespaceDeclaration>();

            // Descendants also finds nested namespaces, so the source must hold exactly one
            // namespace declaration at any depth, or it is rejected.
            if (namespaces.Count() != 1)
            {
                throw new ArgumentException(string.Format("Invalid number of namespaces: {0}", namespaces.Count()));
            }

            var ns = namespaces.First();
            // Descendants includes nested classes, so a partial class nested in another is
            // collected too. Only classes with the partial modifier are kept; structs, interfaces
            // and non-partial classes are dropped.
            var typeCollection = ns.Descendants.OfType<TypeDeclaration>()
                .Where(type => type.ClassType == ClassType.Class)
                .SelectMany(type => type.Children.OfType<CSharpModifierToken>(), (type, modifier) => new { type, modifier })
                .Where(a => (Modifiers)a.modifier.Modifier == Modifiers.Partial)
                .Select(a => a.type);
            // This result is lazy: the LINQ query and every nested ParseType run again each time
            // the caller enumerates it.
            return typeCollection
                .Select(type => ParseType(ns.Name, type, typeCollection));
        }

        private static TypeInfo ParseType(string nsName, TypeDeclaration type, IEnumerable<TypeDeclaration> typeCollection)
        {
            return new TypeInfo
            {
                Attributes = ParseTableAttributes(type).Concat(ParseSimpleAttributes<SerializableAttributeInfo>(type)).Concat(ParseSimpleAttributes<DataContractAttributeInfo>(type)),
                Name = type.Name,
                Namespace = nsName,
                Fields = type.Children.OfType<FieldDeclaration>().SelectMany(f => f.Children.OfType<VariableInitializer>(), (f, v) => ParseField(f, v)),
                Properties = type.Children.OfType<PropertyDeclaration>().Select(p => ParseProperty(p)),
                BaseTypes = TypeBaseTree(type, typeCollection).Select(a => ParseType(nsName, a, typeCollection))
            };
        }

        /// <summary>
        /// Base types are matched by simple identifier only against the partial classes found in
        /// this source. Interfaces, framework bases and qualified names produce no entry.
        /// </summary>
        private static IEnumerable<TypeDeclaration> TypeBaseTree(TypeDeclaration type, IEnumerable<TypeDeclaration> typeCollection)
        {
            foreach (var basetype in type.BaseTypes.OfType<SimpleType>())
            {
                // Generic bases are SimpleType too, so Base<T> matches a class named Base
                // regardless of its type arguments.
                var t = typeCollection.FirstOrDefault(a => a.Name == basetype.Identifier);
                if (t != null) yield return t;
            }
        }

        private static IEnumerable<AttributeInfo> ParseTableAttributes(TypeDeclaration t)
        {
            // Only unqualified attribute names are seen; a qualified name yields an empty string
            // and never matches. Replace strips every "Attribute", so both [Table] and
            // [TableAttribute] give the name "Table".
            return t.Attributes.SelectMany(pAttribs => pAttribs.Attributes, (pAttribs, attrib) => new { pAttribs, attrib }).Select(a => new { a.attrib, typeName = (a.attrib.Type as SimpleType)?.Identifier ?? string.Empty })
                .Where(a => a.typeName.Replace("Attribute", "") == "Table")
                .Select(a => new TableAttributeInfo { Name = a.typeName.Replace("Attribute", ""), Parameters = ParseTableAttributeParameters(a.attrib) });
        }

        private static IEnumerable<AttributeInfo> ParseSimpleAttributes<T>(EntityDeclaration t) where T : AttributeInfo, new()
        {
            // The attribute name is derived from the info type, e.g. SerializableAttributeInfo
            // gives "Serializable" and DataContractAttributeInfo gives "DataContract".
            string attribName = typeof(T).Name.Replace("AttributeInfo", "");
            return t.Attributes.SelectMany(pAttribs => pAttribs.Attributes, (pAttribs, attrib) => new { pAttribs, attrib }).Select(a => new { a.attrib, typeName = (a.attrib.Type as SimpleType)?.Identifier ?? string.Empty })
                .Where(a => a.typeName.Replace("Attribute", "") == attribName)
                .Select(a => new T { Name = a.typeName.Replace("Attribute", "") });
        }

        /// <summary>
        /// An absent Name yields null, while an absent Order yields 0 and an absent IsRequired
        /// yields false. A named argument whose value is not a literal makes First throw.
        /// </summary>
        private static IEnumerable<Tuple<string, object>> ParseDataMemberAttributeParameters(Attribute attrib)
        {
            yield return new Tuple<string, object>("Name", (string)attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Name")?.Children.OfType<PrimitiveExpression>().First().Value);
            yield return new Tuple<string, object>("Order", (int)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Order")?.Children.OfType<PrimitiveExpression>().First().Value ?? 0));
            yield return new Tuple<string, object>("IsRequired", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "IsRequired")?.Children.OfType<PrimitiveExpression>().First().Value ?? false));
        }

        /// <summary>
        /// The table name must be the first literal argument, as in [Table("Orders")]; with no
        /// literal, First throws when the parameters are enumerated.
        /// </summary>
        private static IEnumerable<Tuple<string, object>> ParseTableAttributeParameters(Attribute attrib)
        {
            yield return new Tuple<string, object>("Name", (string)attrib.Children.OfType<PrimitiveExpression>().First().Value);
        }

        private static T ParseMember<T>(EntityDeclaration d) where T : MemberInfo, new()
        {
            // The declared type text, e.g. "List<int>" or "string?", is handed to CSharpType.Parse
            // unchanged.
            string typeName = d.ReturnType.ToString();

            return new T
            {
                Attributes = ParseColumnAttributes(d).Concat(ParseDataMemberAttributes(d)).Concat(ParseSimpleAttributes<IgnoreDataMemberAttributeInfo>(d)).Concat(ParseStringerMemberAttibutes(d)).Concat(ParseSearchableMemberAttibutes(d)),
                Modifiers = (Modifiers)d.Modifiers,
                ReturnType = CSharpType.Parse(typeName)
            };
        }

        private static FieldInfo ParseField(FieldDeclaration f, VariableInitializer v)
        {
            var fieldInfo = ParseMember<FieldInfo>(f);
            fieldInfo.Name = v.Name;
            return fieldInfo;
        }

        private static PropertyInfo ParseProperty(PropertyDeclaration prop)
        {
            var propertyInfo = ParseMember<PropertyInfo>(prop);
            propertyInfo.Name = prop.Name;
            // A property counts as read-write only when it declares both a get and a set accessor,
            // whether or not they have bodies.
            propertyInfo.IsReadWrite = !prop.Getter.IsNull && !prop.Setter.IsNull;
            return propertyInfo;
        }

        private static IEnumerable<AttributeInfo> ParseColumnAttributes(EntityDeclaration prop)
        {
            return prop.Attributes.SelectMany(pAttribs => pAttribs.Attributes, (pAttribs, attrib) => new { pAttribs, attrib }).Select(a => new { a.attrib, typeName = (a.attrib.Type as SimpleType)?.Identifier ?? string.Empty })
                .Where(a => a.typeName.Replace("Attribute", "") == "Column")
                .Select(a => new ColumnAttributeInfo { Name = a.typeName.Replace("Attribute", ""), Parameters = ParseColumnAttributeParameters(a.attrib) });
        }

        private static IEnumerable<AttributeInfo> ParseDataMemberAttributes(EntityDeclaration prop)
        {
            string attribName = typeof(DataMemberAttributeInfo).Name.Replace("AttributeInfo", "");
            return prop.Attributes.SelectMany(pAttribs => pAttribs.Attributes, (pAttribs, attrib) => new { pAttribs, attrib }).Select(a => new { a.attrib, typeName = (a.attrib.Type as SimpleType)?.Identifier ?? string.Empty })
                .Where(a => a.typeName.Replace("Attribute", "") == attribName)
                .Select(a => new DataMemberAttributeInfo { Name = a.typeName.Replace("Attribute", ""), Parameters = ParseDataMemberAttributeParameters(a.attrib) });
        }

        /// <summary>
        /// These parameters are produced only when enumerated, so a malformed Column attribute
        /// throws at that point, not while the type is parsed. A literal must be the first
        /// positional value.
        /// </summary>
        private static IEnumerable<Tuple<string, object>> ParseColumnAttributeParameters(Attribute attrib)
        {
            yield return new Tuple<string, object>("Name", (string)attrib.Children.OfType<PrimitiveExpression>().First().Value);
            // The first member reference gives the DbType, e.g. DbType.Int32 yields "Int32".
            // Without one, First throws.
            yield return new Tuple<string, object>("DbType", attrib.Children.OfType<MemberReferenceExpression>().First().MemberName);
            // Each flag is false unless it is given as a literal named argument, e.g. PrimaryKey =
            // true.
            yield return new Tuple<string, object>("PrimaryKey", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "PrimaryKey")?.Children.OfType<PrimitiveExpression>().First().Value ?? false));
            yield return new Tuple<string, object>("EnforceNotNull", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "EnforceNotNull")?.Children.OfType<PrimitiveExpression>().First().Value ?? false));
            yield return new Tuple<string, object>("DbGenerated", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "DbGenerated")?.Children.OfType<PrimitiveExpression>().First().Value ?? false));
            yield return new Tuple<string, object>("Unique", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Unique")?.Children.OfType<PrimitiveExpression>().First().Value ?? false));
        }

        private static IEnumerable<AttributeInfo> ParseStringerMemberAttibutes(EntityDeclaration prop)
        {
            return prop.Attributes.SelectMany(pAttribs => pAttribs.Attributes, (pAttribs, attrib) => new { pAttribs, attrib }).Select(a => new { a.attrib, typeName = (a.attrib.Type as SimpleType)?.Identifier ?? string.Empty })
                .Where(a => a.typeName.Replace("Attribute", "") == "StringerMember")
                .Select(a => new StringerMemberAttributeInfo { Name = a.typeName.Replace("Attribute", ""), Parameters = ParseStringerMemberAttributeParameters(a.attrib) });
        }

        private static IEnumerable<Tuple<string, object>> ParseStringerMemberAttributeParameters(Attribute attrib)
        {
            // The two Append flags default to true rather than false, so an empty [StringerMember]
            // appends in both cases.
            yield return new Tuple<string, object>("AppendIfEmpty", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "AppendIfEmpty")?.Children.OfType<PrimitiveExpression>().First().Value ?? true));
            yield return new Tuple<string, object>("AppendIfNotEmpty", (bool)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "AppendIfNotEmpty")?.Children.OfType<PrimitiveExpression>().First().Value ?? true));
            yield return new Tuple<string, object>("Order", (int)(attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Order")?.Children.OfType<PrimitiveExpression>().First().Value ?? 0));
            // MaxLength stays null when absent, so no limit is implied; Order falls back to 0.
            yield return new Tuple<string, object>("MaxLength", (int?)attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "MaxLength")?.Children.OfType<PrimitiveExpression>().First().Value);
            yield return new Tuple<string, object>("Prefix", (string)attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Prefix")?.Children.OfType<PrimitiveExpression>().First().Value);
            yield return new Tuple<string, object>("Suffix", (string)attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Suffix")?.Children.OfType<PrimitiveExpression>().First().Value);
        }

        private static IEnumerable<AttributeInfo> ParseSearchableMemberAttibutes(EntityDeclaration prop)
        {
            return prop.Attributes.SelectMany(pAttribs => pAttribs.Attributes, (pAttribs, attrib) => new { pAttribs, attrib }).Select(a => new { a.attrib, typeName = (a.attrib.Type as SimpleType)?.Identifier ?? string.Empty })
                .Where(a => a.typeName.Replace("Attribute", "") == "SearchableMember")
                .Select(a => new SearchableMemberAttributeInfo { Name = a.typeName.Replace("Attribute", ""), Parameters = ParseSearchableMemberAttributeParameters(a.attrib) });
        }

        private static IEnumerable<Tuple<string, object>> ParseSearchableMemberAttributeParameters(Attribute attrib)
        {
            // The full source text of the member reference is kept, so "Operator = Op.Like" gives
            // "Op.Like". It is null when the argument is missing or written as something other
            // than a member reference.
            yield return new Tuple<string, object>("Operator", attrib.Children.OfType<NamedExpression>().FirstOrDefault(a => a.Name == "Operator")?.Children.OfType<MemberReferenceExpression>().FirstOrDefault()?.ToString());
        }
    }
}
