/*
 * Parse hands the text to Roslyn's ParseTypeName, and Resolve walks the resulting syntax tree
 * recursively, with one case per syntax form. Names resolve their type arguments first, then look
 * up the generic definition by the CLR name with the backtick arity that ClrName builds. A null
 * from any part propagates up, so one unknown argument or element type makes the whole result
 * null. Lookups scan only the assemblies loaded at the moment of the call, so the same text can
 * resolve differently once more are loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace Solribex.CodeParser
{
    /// <summary>
    /// Turns the text of a C# type as a model declares it ("int", "DateTime?", "byte[]",
    /// "List<string>", "System.Guid") into the System.Type it names. Keywords give their framework
    /// types; "T?" gives Nullable&lt;T&gt; for a value type and T itself for a reference type; a
    /// name without a namespace is looked up in System, then System.Collections.Generic, among the
    /// loaded assemblies. A type found nowhere (e.g. the model's own enums and classes) gives null.
    /// </summary>
    public static class CSharpType
    {
        /// <summary>
        /// Maps the kind of a predefined-type keyword to the framework type it aliases; a keyword
        /// kind without an entry resolves to null.
        /// </summary>
        private static readonly Dictionary<SyntaxKind, Type> keywordTypes = new Dictionary<SyntaxKind, Type>
        {
            { SyntaxKind.BoolKeyword, typeof(bool) },
            { SyntaxKind.ByteKeyword, typeof(byte) },
            { SyntaxKind.SByteKeyword, typeof(sbyte) },
            { SyntaxKind.ShortKeyword, typeof(short) },
            { SyntaxKind.UShortKeyword, typeof(ushort) },
            { SyntaxKind.IntKeyword, typeof(int) },
            { SyntaxKind.UIntKeyword, typeof(uint) },
            { SyntaxKind.LongKeyword, typeof(long) },
            { SyntaxKind.ULongKeyword, typeof(ulong) },
            { SyntaxKind.FloatKeyword, typeof(float) },
            { SyntaxKind.DoubleKeyword, typeof(double) },
            { SyntaxKind.DecimalKeyword, typeof(decimal) },
            { SyntaxKind.CharKeyword, typeof(char) },
            { SyntaxKind.StringKeyword, typeof(string) },
            { SyntaxKind.ObjectKeyword, typeof(object) },
            { SyntaxKind.VoidKeyword, typeof(void) },
        };

        private static readonly string[] defaultNamespaces = { "System.", "System.Collections.Generic." };

        public static Type Parse(string typeText)
        {
            // Null text is parsed as empty text instead of reaching the parser.
            return Resolve(SyntaxFactory.ParseTypeName(typeText ?? string.Empty));
        }

        private static Type Resolve(TypeSyntax syntax)
        {
            switch (syntax)
            {
                case PredefinedTypeSyntax predefined:
                    Type keywordType;
                    return keywordTypes.TryGetValue(predefined.Keyword.Kind(), out keywordType) ? keywordType : null;

                case NullableTypeSyntax nullable:
                    var underlying = Resolve(nullable.ElementType);
                    // For example, "int?" gives Nullable<int>, "string?" gives string, and an
                    // unresolved element type stays null.
                    if (underlying == null || !underlying.IsValueType)
                        return underlying;
                    return typeof(Nullable<>).MakeGenericType(underlying);

                case ArrayTypeSyntax array:
                    // int[][,] is an array of int[,]: the last rank applies first.
                    var element = Resolve(array.ElementType);
                    foreach (var rank in array.RankSpecifiers.Reverse())
                    {
                        if (element == null)
                            return null;
                        // Rank 1 needs the parameterless MakeArrayType, which gives a vector such
                        // as int[]; MakeArrayType(1) would give a distinct multidimensional type
                        // of rank one.
                        element = rank.Rank == 1 ? element.MakeArrayType() : element.MakeArrayType(rank.Rank);
                    }
                    return element;

                case NameSyntax name:
                    // For example, "List<Order>" with an unresolvable Order gives null before
                    // List`1 is even looked up.
                    var typeArguments = TypeArguments(name).Select(Resolve).ToArray();
                    if (typeArguments.Any(t => t == null))
                        return null;
                    // Only dotted names skip the default namespaces; "global::Guid" is
                    // alias-qualified rather than qualified, so it is searched as "System.Guid"
                    // and then under System.Collections.Generic.
                    var type = FindType(ClrName(name), name is QualifiedNameSyntax);
                    if (type == null || typeArguments.Length == 0)
                        return type;
                    // For example, "Dictionary<int, string>" finds Dictionary`2 under
                    // System.Collections.Generic and closes it over int and string.
                    return type.MakeGenericType(typeArguments);
            }
            // Other forms, such as pointer or tuple types, give null.
            return null;
        }

        /// <summary>
        /// "Dictionary<int, string>" gives "Dictionary`2"; "global::System.Guid" gives "System.Guid".
        /// </summary>
        private static string ClrName(NameSyntax name)
        {
            switch (name)
            {
                case GenericNameSyntax generic:
                    return generic.Identifier.ValueText + "`" + generic.TypeArgumentList.Arguments.Count;
                case SimpleNameSyntax simple:
                    return simple.Identifier.ValueText;
                case QualifiedNameSyntax qualified:
                    return ClrName(qualified.Left) + "." + ClrName(qualified.Right);
                case AliasQualifiedNameSyntax alias:
                    return ClrName(alias.Name);
            }
            return name.ToString();
        }

        private static IEnumerable<TypeSyntax> TypeArguments(NameSyntax name)
        {
            // Only the rightmost simple name supplies type arguments: for
            // "System.Collections.Generic.List<int>" that is List<int>.
            var last = name is QualifiedNameSyntax qualified ? qualified.Right : name is AliasQualifiedNameSyntax alias ? alias.Name : name;
            var generic = last as GenericNameSyntax;
            return generic == null ? Enumerable.Empty<TypeSyntax>() : generic.TypeArgumentList.Arguments;
        }

        private static Type FindType(string clrName, bool qualified)
        {
            var candidates = qualified ? new[] { clrName } : defaultNamespaces.Select(ns => ns + clrName).ToArray();
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            // Namespace order outranks assembly order, and the first match wins: "List`1" is tried
            // as System.List`1 in every assembly before System.Collections.Generic.List`1 is
            // tried.
            foreach (var candidate in candidates)
            {
                foreach (var assembly in assemblies)
                {
                    // With throwOnError false, a miss returns null instead of throwing.
                    var type = assembly.GetType(candidate, false);
                    if (type != null)
                        return type;
                }
            }
            return null;
        }
    }
}
