using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace ICSharpCode.NRefactory.CSharp
{
    /// <summary>
    /// One bracketed list, e.g. "[Serializable, DataContract]".
    /// </summary>
    public class AttributeSection : AstNode
    {
        internal AttributeSection(SyntaxNode node) : base(node)
        {
        }

        public IEnumerable<Attribute> Attributes
        {
            get { return Children.OfType<Attribute>(); }
        }
    }

    /// <summary>
    /// An attribute: its children are the type, then each argument. A positional argument is the
    /// expression itself; "Name = value" is a NamedExpression.
    /// </summary>
    public class Attribute : AstNode
    {
        internal Attribute(SyntaxNode node) : base(node)
        {
        }

        public AstType Type
        {
            get { return Children.OfType<AstType>().FirstOrDefault(); }
        }
    }

    /// <summary>
    /// A type as written in a declaration; ToString gives its text, e.g. "List<int>" or "int?".
    /// </summary>
    public class AstType : AstNode
    {
        internal AstType(SyntaxNode node) : base(node)
        {
        }
    }

    /// <summary>
    /// A type named by one identifier, with or without type arguments: "Order" or "Base<T>".
    /// </summary>
    public class SimpleType : AstType
    {
        internal SimpleType(SyntaxNode node) : base(node)
        {
        }

        public string Identifier
        {
            get { return ((SimpleNameSyntax)Node).Identifier.ValueText; }
        }
    }

    /// <summary>
    /// "Name = value" in an attribute's arguments; the value is its only child.
    /// </summary>
    public class NamedExpression : AstNode
    {
        internal NamedExpression(SyntaxNode node) : base(node)
        {
        }

        public string Name
        {
            get { return ((AttributeArgumentSyntax)Node).NameEquals.Name.Identifier.ValueText; }
        }

        internal override IEnumerable<AstNode> MakeChildren()
        {
            yield return Convert(((AttributeArgumentSyntax)Node).Expression);
        }
    }

    /// <summary>
    /// A literal: Value is the boxed int, bool, string ... it stands for, or null.
    /// </summary>
    public class PrimitiveExpression : AstNode
    {
        internal PrimitiveExpression(SyntaxNode node) : base(node)
        {
        }

        public object Value
        {
            get { return ((LiteralExpressionSyntax)Node).Token.Value; }
        }
    }

    /// <summary>
    /// "Target.Member", e.g. "DbType.Int32".
    /// </summary>
    public class MemberReferenceExpression : AstNode
    {
        internal MemberReferenceExpression(SyntaxNode node) : base(node)
        {
        }

        public string MemberName
        {
            get { return ((MemberAccessExpressionSyntax)Node).Name.Identifier.ValueText; }
        }
    }
}
