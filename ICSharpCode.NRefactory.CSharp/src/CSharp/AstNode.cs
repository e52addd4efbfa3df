/*
 * Wraps a Microsoft.CodeAnalysis syntax tree in a lighter tree of nodes whose children are built
 * lazily and cached on first access. ConvertChildren walks a Roslyn node's children and tokens. It
 * drops every token except member modifiers, flattens list-like nodes into their parent, and
 * passes every other node to Convert, which picks a wrapper class by syntax type. Each wrapper
 * repeats this for its own children through MakeChildren when its Children are first read.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using Microsoft.CodeAnalysis.CSharp.Syntax;

namespace ICSharpCode.NRefactory.CSharp
{
    /// <summary>
    /// A node of the C# syntax tree, standing over a node of the Microsoft.CodeAnalysis tree.
    /// Child nodes are made on first use: declarations, attributes, literals and member references
    /// get their own node classes, the rest a plain AstNode. Argument lists, base lists, variable
    /// declarations and accessor lists add no level of their own, so their items are children of
    /// the node that holds them.
    /// </summary>
    public class AstNode
    {
        /// <summary>
        /// Cache of converted children; it stays null until Children is first read.
        /// </summary>
        private List<AstNode> children;

        internal AstNode(SyntaxNode node)
        {
            Node = node;
        }

        internal SyntaxNode Node { get; private set; }

        public virtual bool IsNull
        {
            get { return false; }
        }

        public IEnumerable<AstNode> Children
        {
            get
            {
                if (children == null)
                {
                    // ToList runs the lazy iterator once, so every enumeration returns the same
                    // child objects with their own caches; a null Node yields no children.
                    children = Node == null ? new List<AstNode>() : MakeChildren().ToList();
                }
                return children;
            }
        }

        /// <summary>
        /// All nodes below this one, each before its own children.
        /// </summary>
        public IEnumerable<AstNode> Descendants
        {
            get
            {
                foreach (var child in Children)
                {
                    yield return child;
                    // The recursion reads each child's Children, so enumerating all descendants
                    // converts the whole subtree; an item at depth d passes through d nested
                    // iterators.
                    foreach (var descendant in child.Descendants)
                        yield return descendant;
                }
            }
        }

        /// <summary>
        /// Overridable per node class; by default the wrapped node is converted generically.
        /// </summary>
        internal virtual IEnumerable<AstNode> MakeChildren()
        {
            return ConvertChildren(Node);
        }

        public override string ToString()
        {
            // NormalizeWhitespace reformats the text, so the result need not match the layout of
            // the source.
            return Node == null ? string.Empty : Node.NormalizeWhitespace().ToString();
        }

        internal static IEnumerable<AstNode> ConvertChildren(SyntaxNode parent)
        {
            var member = parent as MemberDeclarationSyntax;
            foreach (var item in parent.ChildNodesAndTokens())
            {
                if (item.IsToken)
                {
                    // Tokens other than a member's modifiers, such as punctuation and other
                    // keywords, are dropped.
                    if (member != null && member.Modifiers.Contains(item.AsToken()))
                    {
                        var token = new CSharpModifierToken(item.AsToken());
                        // A modifier token is kept only when the wrapper maps it to a modifier
                        // other than None.
                        if (token.Modifier != Modifiers.None)
                            yield return token;
                    }
                    continue;
                }

                var node = item.AsNode();
                if (IsListOnly(node))
                {
                    // Flattening recurses, so nested list-only nodes disappear as well. For
                    // [Obsolete("x")], the argument list and the positional argument add no level,
                    // and the literal "x" becomes a direct child of the Attribute node.
                    foreach (var child in ConvertChildren(node))
                        yield return child;
                }
                else
                {
                    yield return Convert(node);
                }
            }
        }

        private static bool IsListOnly(SyntaxNode node)
        {
            var argument = node as AttributeArgumentSyntax;
            if (argument != null)
                return argument.NameEquals == null && argument.NameColon == null;
            return node is AttributeArgumentListSyntax || node is BaseListSyntax || node is SimpleBaseTypeSyntax
                || node is VariableDeclarationSyntax || node is AccessorListSyntax;
        }

        internal static AstNode Convert(SyntaxNode node)
        {
            // Order matters: namespaces, types, fields and properties are all
            // MemberDeclarationSyntax, so they are tested before the general member case, which
            // would otherwise turn them into EntityDeclaration.
            if (node is BaseNamespaceDeclarationSyntax)
                return new NamespaceDeclaration(node);
            if (node is BaseTypeDeclarationSyntax)
                return new TypeDeclaration(node);
            if (node is FieldDeclarationSyntax)
                return new FieldDeclaration(node);
            if (node is PropertyDeclarationSyntax)
                return new PropertyDeclaration(node);
            if (node is MemberDeclarationSyntax)
                return new EntityDeclaration(node);
            if (node is AccessorDeclarationSyntax)
                return new Accessor(node);
            if (node is VariableDeclaratorSyntax)
                return new VariableInitializer(node);
            if (node is AttributeListSyntax)
                return new AttributeSection(node);
            if (node is AttributeSyntax)
                return new Attribute(node);
            // Only name = value arguments become NamedExpression; a name: value argument falls
            // through to a plain AstNode.
            if (node is AttributeArgumentSyntax argument && argument.NameEquals != null)
                return new NamedExpression(node);
            if (node is LiteralExpressionSyntax)
                return new PrimitiveExpression(node);
            // A dotted access such as a.b becomes a member reference.
            if (node.IsKind(SyntaxKind.SimpleMemberAccessExpression))
                return new MemberReferenceExpression(node);
            var type = node as TypeSyntax;
            // Type syntax gets a type node only where the position can hold nothing but a type. A
            // simple name such as Foo or List<int> becomes SimpleType; other forms such as int,
            // arrays or qualified names become AstType.
            if (type != null && SyntaxFacts.IsInTypeOnlyContext(type))
                return type is SimpleNameSyntax ? new SimpleType(node) : new AstType(node);
            // Everything else, including statements and most expressions, becomes a plain AstNode.
            return new AstNode(node);
        }
    }

    /// <summary>
    /// The root of a parsed file.
    /// </summary>
    public class SyntaxTree : AstNode
    {
        /// <summary>
        /// Root node of the wrapper tree; it can only be constructed from inside the assembly.
        /// </summary>
        internal SyntaxTree(SyntaxNode node) : base(node)
        {
        }
    }
}
