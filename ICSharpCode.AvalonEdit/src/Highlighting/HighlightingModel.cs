using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Highlighting
{
	/// <summary>
	/// A brush used by the highlighting.
	/// </summary>
	public abstract class HighlightingBrush
	{
		public abstract Brush GetBrush(ITextRunConstructionContext context);

		/// <summary>
		/// The colour of the brush, or null when it has no single colour.
		/// </summary>
		public virtual Color? GetColor(ITextRunConstructionContext context)
		{
			SolidColorBrush scb = GetBrush(context) as SolidColorBrush;
			if (scb != null)
				return scb.Color;
			else
				return null;
		}
	}

	/// <summary>
	/// A highlighting brush of one colour.
	/// </summary>
	public sealed class SimpleHighlightingBrush : HighlightingBrush
	{
		readonly SolidColorBrush brush;

		public SimpleHighlightingBrush(SolidColorBrush brush)
		{
			brush.Freeze();
			this.brush = brush;
		}

		public SimpleHighlightingBrush(Color color)
			: this(new SolidColorBrush(color))
		{
		}

		public override Brush GetBrush(ITextRunConstructionContext context)
		{
			return brush;
		}

		public override string ToString()
		{
			return brush.ToString();
		}
	}

	/// <summary>
	/// A named look: foreground, background, weight and style (each optional).
	/// </summary>
	public class HighlightingColor
	{
		public string Name { get; set; }
		public HighlightingBrush Foreground { get; set; }
		public HighlightingBrush Background { get; set; }
		public FontWeight? FontWeight { get; set; }
		public FontStyle? FontStyle { get; set; }

		public override string ToString()
		{
			return "[HighlightingColor " + Name + "]";
		}
	}

	/// <summary>
	/// A span: from a match of StartExpression to a match of EndExpression, highlighted with
	/// SpanColor and with its own rule set inside.
	/// </summary>
	public class HighlightingSpan
	{
		public Regex StartExpression { get; set; }
		public Regex EndExpression { get; set; }
		public HighlightingRuleSet RuleSet { get; set; }
		public HighlightingColor SpanColor { get; set; }
		public bool SpanColorIncludesStart { get; set; }
		public bool SpanColorIncludesEnd { get; set; }
	}

	/// <summary>
	/// The spans active in one part of the text.
	/// </summary>
	public class HighlightingRuleSet
	{
		public HighlightingRuleSet()
		{
			this.Spans = new List<HighlightingSpan>();
		}

		public string Name { get; set; }
		public IList<HighlightingSpan> Spans { get; private set; }
	}

	/// <summary>
	/// A highlighting definition: the main rule set and the named rule sets and colours.
	/// </summary>
	public interface IHighlightingDefinition
	{
		string Name { get; }
		HighlightingRuleSet MainRuleSet { get; }
		HighlightingRuleSet GetNamedRuleSet(string name);
		HighlightingColor GetNamedColor(string name);
	}

	/// <summary>
	/// Finds the definitions that others refer to by name.
	/// </summary>
	public interface IHighlightingDefinitionReferenceResolver
	{
		IHighlightingDefinition GetDefinition(string name);
	}

	/// <summary>
	/// A part of a highlighted line with its colour.
	/// </summary>
	public class HighlightedSection : ISegment
	{
		public int Offset { get; set; }
		public int Length { get; set; }
		int ISegment.EndOffset { get { return this.Offset + this.Length; } }
		public HighlightingColor Color { get; set; }

		public override string ToString()
		{
			return string.Format("[HighlightedSection ({0}-{1})={2}]", Offset, Offset + Length, Color);
		}
	}

	/// <summary>
	/// One document line with its highlighted sections (document offsets).
	/// </summary>
	public class HighlightedLine
	{
		public HighlightedLine(TextDocument document, DocumentLine documentLine)
		{
			if (document == null)
				throw new ArgumentNullException("document");
			this.Document = document;
			this.DocumentLine = documentLine;
			this.Sections = new List<HighlightedSection>();
		}

		public TextDocument Document { get; private set; }
		public DocumentLine DocumentLine { get; private set; }
		public IList<HighlightedSection> Sections { get; private set; }
	}

	/// <summary>
	/// Highlights the lines of a document.
	/// </summary>
	public interface IHighlighter
	{
		TextDocument Document { get; }
		HighlightedLine HighlightLine(int lineNumber);
	}

	/// <summary>
	/// The built-in highlighting definitions shipped as resources of this assembly.
	/// </summary>
	static class Resources
	{
		const string Prefix = "ICSharpCode.AvalonEdit.Highlighting.Resources.";

		public static Stream OpenStream(string name)
		{
			Stream s = typeof(Resources).Assembly.GetManifestResourceStream(Prefix + name);
			if (s == null)
				throw new FileNotFoundException("The resource file '" + name + "' was not found.");
			return s;
		}
	}
}
