using System.Collections.Generic;
using System.Linq;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

namespace ICSharpCode.NRefactory.CSharp
{
    /// <summary>
    /// Parses C# source into a SyntaxTree. The parsing itself is done by Microsoft.CodeAnalysis.CSharp;
    /// the syntax errors it reports are kept in Errors, in source order.
    /// </summary>
    public class CSharpParser
    {
        private List<Error> errors = new List<Error>();

        public IEnumerable<Error> Errors
        {
            get { return errors; }
        }

        public bool HasErrors
        {
            get { return errors.Count > 0; }
        }

        public SyntaxTree Parse(string program, string fileName)
        {
            var tree = CSharpSyntaxTree.ParseText(program ?? string.Empty, path: fileName ?? string.Empty);
            errors = tree.GetDiagnostics()
                .Where(d => d.Severity == DiagnosticSeverity.Error)
                .OrderBy(d => d.Location.SourceSpan.Start)
                .Select(d => new Error(d.GetMessage(), new DomRegion(d.Location.GetLineSpan())))
                .ToList();
            return new SyntaxTree(tree.GetRoot());
        }
    }

    public class Error
    {
        public Error(string message, DomRegion region)
        {
            Message = message;
            Region = region;
        }

        public string Message { get; private set; }

        public DomRegion Region { get; private set; }
    }

    /// <summary>
    /// Where an error begins; line and column are 1-based.
    /// </summary>
    public struct DomRegion
    {
        public DomRegion(FileLinePositionSpan span)
        {
            BeginLine = span.StartLinePosition.Line + 1;
            BeginColumn = span.StartLinePosition.Character + 1;
        }

        public int BeginLine { get; private set; }
        public int BeginColumn { get; private set; }
    }
}
