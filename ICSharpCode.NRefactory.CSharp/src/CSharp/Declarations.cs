/*
 * Wraps C# declaration syntax nodes so that callers can read what a declaration says: a
 * namespace's name, an entity's name, modifiers, attribute sections and declared types, and a
 * property's accessors. Each property works its answer out on every read, either from the wrapped
 * Node or from Children filtered by node type, and the types here hold no state of their own
 * beyond that. Modifier keywords are tokens, not nodes, so they arrive as CSharpModifierToken
 * children, and EntityDeclaration.Modifiers ORs their flags into one Modifiers value. A property
 * without a given accessor yields the shared Accessor.Null rather than null, so callers test
 * IsNull.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace ICSharpCode.NRefactory.CSharp
{
    public class NamespaceDeclaration : AstNode
    {
        internal NamespaceDeclaration(SyntaxNode node) : base(node)
        {
        }

        /// <summary>
        /// The dotted name as written, e.g. "Shop.Model".
        /// </summary>
        public string Name
        {
            // ToString of a syntax node leaves out surrounding trivia, so the dotted name comes
            // back without spaces or comments around it; BaseNamespaceDeclarationSyntax covers
            // both the block and the file-scoped form.
            get { return ((BaseNamespaceDeclarationSyntax)Node).Name.ToString(); }
        }
    }

    /// <summary>
    /// A type or member declaration: its attribute sections and modifier tokens are children.
    /// </summary>
    public class EntityDeclaration : AstNode
    {
        internal EntityDeclaration(SyntaxNode node) : base(node)
        {
        }

        public IEnumerable<AttributeSection> Attributes
        {
            get { return Children.OfType<AttributeSection>(); }
        }

        public Modifiers Modifiers
        {
            // Starts from None and ORs in each token's flag, so a declaration with no modifiers
            // gives None, and "public static" gives Public | Static = 0x0088; a repeated keyword
            // sets the same bit again and changes nothing.
            get { return Children.OfType<CSharpModifierToken>().Aggregate(Modifiers.None, (all, token) => all | token.Modifier); }
        }

        public string Name
        {
            get
            {
                // Only type (including enum and record), property and method declarations have a
                // single identifier here; any other node, such as a field declaration, falls
                // through to an empty string and never to null.
                switch (Node)
                {
                    case BaseTypeDeclarationSyntax type:
                        return type.Identifier.ValueText;
                    case PropertyDeclarationSyntax property:
                        return property.Identifier.ValueText;
                    case MethodDeclarationSyntax method:
                        return method.Identifier.ValueText;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The declared type of a field, property or method: the first type among the children.
        /// </summary>
        public virtual AstType ReturnType
        {
            get { return Children.OfType<AstType>().FirstOrDefault(); }
        }
    }

    public enum ClassType
    {
        Class,
        Interface,
        Struct,
        Enum
    }

    public class TypeDeclaration : EntityDeclaration
    {
        internal TypeDeclaration(SyntaxNode node) : base(node)
        {
        }

        public ClassType ClassType
        {
            get
            {
                // Record classes and every kind not listed below fall through to Class, while a
                // record struct is reported as Struct.
                switch (Node.Kind())
                {
                    case SyntaxKind.InterfaceDeclaration:
                        return ClassType.Interface;
                    case SyntaxKind.StructDeclaration:
                    case SyntaxKind.RecordStructDeclaration:
                        return ClassType.Struct;
                    case SyntaxKind.EnumDeclaration:
                        return ClassType.Enum;
                }
                return ClassType.Class;
            }
        }

        /// <summary>
        /// The types after the colon, in the order written.
        /// </summary>
        public IEnumerable<AstType> BaseTypes
        {
            // All AstType children count as base types, which is why ReturnType below is
            // overridden: the inherited version would otherwise report the first base type as a
            // return type.
            get { return Children.OfType<AstType>(); }
        }

        public override AstType ReturnType
        {
            get { return null; }
        }
    }

    public class FieldDeclaration : EntityDeclaration
    {
        internal FieldDeclaration(SyntaxNode node) : base(node)
        {
        }
    }

    public class PropertyDeclaration : EntityDeclaration
    {
        internal PropertyDeclaration(SyntaxNode node) : base(node)
        {
        }

        /// <summary>
        /// The get accessor, or Accessor.Null when the property declares none.
        /// </summary>
        public Accessor Getter
        {
            // The ?? makes Getter non-null in all cases, so a property with only a setter gets
            // Accessor.Null here.
            get { return Children.OfType<Accessor>().FirstOrDefault(a => a.Node.IsKind(SyntaxKind.GetAccessorDeclaration)) ?? Accessor.Null; }
        }

        /// <summary>
        /// The set (or init) accessor, or Accessor.Null when the property declares none.
        /// </summary>
        public Accessor Setter
        {
            // An init accessor also counts as the setter, so "{ get; init; }" has both a Getter
            // and a Setter.
            get { return Children.OfType<Accessor>().FirstOrDefault(a => a.Node.IsKind(SyntaxKind.SetAccessorDeclaration) || a.Node.IsKind(SyntaxKind.InitAccessorDeclaration)) ?? Accessor.Null; }
        }
    }

    public class Accessor : AstNode
    {
        /// <summary>
        /// One shared instance for every missing accessor; it wraps no syntax node, so only IsNull
        /// should be asked of it.
        /// </summary>
        public static readonly Accessor Null = new NullAccessor();

        internal Accessor(SyntaxNode node) : base(node)
        {
        }

        private sealed class NullAccessor : Accessor
        {
            public NullAccessor() : base(null)
            {
            }

            public override bool IsNull
            {
                get { return true; }
            }
        }
    }

    /// <summary>
    /// One declared variable of a field, e.g. "b = 2" in "int a, b = 2;".
    /// </summary>
    public class VariableInitializer : AstNode
    {
        internal VariableInitializer(SyntaxNode node) : base(node)
        {
        }

        public string Name
        {
            // ValueText drops the verbatim prefix, so a variable written "@class" is named
            // "class".
            get { return ((VariableDeclaratorSyntax)Node).Identifier.ValueText; }
        }
    }

    /// <summary>
    /// One modifier keyword of a declaration.
    /// </summary>
    public class CSharpModifierToken : AstNode
    {
        private readonly SyntaxToken token;

        /// <summary>
        /// A modifier is a SyntaxToken rather than a SyntaxNode, so the base gets null and the
        /// token is kept in its own field for Modifier to read.
        /// </summary>
        internal CSharpModifierToken(SyntaxToken token) : base(null)
        {
            this.token = token;
        }

        public Modifiers Modifier
        {
            get
            {
                // A keyword not listed here, such as "required" or "ref", maps to None and so adds
                // nothing to EntityDeclaration.Modifiers.
                switch (token.Kind())
                {
                    case SyntaxKind.PrivateKeyword: return Modifiers.Private;
                    case SyntaxKind.InternalKeyword: return Modifiers.Internal;
                    case SyntaxKind.ProtectedKeyword: return Modifiers.Protected;
                    case SyntaxKind.PublicKeyword: return Modifiers.Public;
                    case SyntaxKind.AbstractKeyword: return Modifiers.Abstract;
                    case SyntaxKind.VirtualKeyword: return Modifiers.Virtual;
                    case SyntaxKind.SealedKeyword: return Modifiers.Sealed;
                    case SyntaxKind.StaticKeyword: return Modifiers.Static;
                    case SyntaxKind.OverrideKeyword: return Modifiers.Override;
                    case SyntaxKind.ReadOnlyKeyword: return Modifiers.Readonly;
                    case SyntaxKind.ConstKeyword: return Modifiers.Const;
                    case SyntaxKind.NewKeyword: return Modifiers.New;
                    case SyntaxKind.PartialKeyword: return Modifiers.Partial;
                    case SyntaxKind.ExternKeyword: return Modifiers.Extern;
                    case SyntaxKind.VolatileKeyword: return Modifiers.Volatile;
                    case SyntaxKind.UnsafeKeyword: return Modifiers.Unsafe;
                    case SyntaxKind.AsyncKeyword: return Modifiers.Async;
                }
                return Modifiers.None;
            }
        }
    }

    /// <summary>
    /// Each member is one distinct bit, so any combination fits in one int and can be tested with
    /// &amp;; Async at 0x10000 is bit 16.
    /// </summary>
    [System.Flags]
    public enum Modifiers
    {
        None = 0,

        Private = 0x0001,
        Internal = 0x0002,
        Protected = 0x0004,
        Public = 0x0008,

        Abstract = 0x0010,
        Virtual = 0x0020,
        Sealed = 0x0040,
        Static = 0x0080,
        Override = 0x0100,
        Readonly = 0x0200,
        Const = 0x0400,
        New = 0x0800,
        Partial = 0x1000,

        Extern = 0x2000,
        Volatile = 0x4000,
        Unsafe = 0x8000,
        Async = 0x10000
    }
}
