using System;
using System.Collections.Generic;
using System.Windows;

namespace ICSharpCode.AvalonEdit.Highlighting.Xshd
{
	/// <summary>
	/// An element of a syntax definition, with where it was read from.
	/// </summary>
	public abstract class XshdElement
	{
		public int LineNumber { get; set; }
		public int ColumnNumber { get; set; }
	}

	/// <summary>
	/// A named colour of a syntax definition.
	/// </summary>
	public class XshdColor : XshdElement
	{
		public string Name { get; set; }
		public HighlightingBrush Foreground { get; set; }
		public HighlightingBrush Background { get; set; }
		public FontWeight? FontWeight { get; set; }
		public FontStyle? FontStyle { get; set; }
	}

	/// <summary>
	/// A reference to an element by name, possibly in another definition.
	/// </summary>
	public struct XshdReference<T> where T : XshdElement
	{
		readonly string referencedDefinition;
		readonly string referencedElement;
		readonly T inlineElement;

		public XshdReference(string referencedDefinition, string referencedElement)
		{
			if (referencedElement == null)
				throw new ArgumentNullException("referencedElement");
			this.referencedDefinition = referencedDefinition;
			this.referencedElement = referencedElement;
			this.inlineElement = null;
		}

		public XshdReference(T inlineElement)
		{
			if (inlineElement == null)
				throw new ArgumentNullException("inlineElement");
			this.referencedDefinition = null;
			this.referencedElement = null;
			this.inlineElement = inlineElement;
		}

		public string ReferencedDefinition { get { return referencedDefinition; } }
		public string ReferencedElement { get { return referencedElement; } }
		public T InlineElement { get { return inlineElement; } }
	}

	/// <summary>
	/// A set of rules and spans.
	/// </summary>
	public class XshdRuleSet : XshdElement
	{
		public XshdRuleSet()
		{
			this.Elements = new List<XshdElement>();
		}

		public string Name { get; set; }
		public IList<XshdElement> Elements { get; private set; }
	}

	/// <summary>
	/// A span from a begin regex to an end regex (an empty end ends it right after the begin).
	/// </summary>
	public class XshdSpan : XshdElement
	{
		public string BeginRegex { get; set; }
		public string EndRegex { get; set; }
		public XshdReference<XshdRuleSet> RuleSetReference { get; set; }
		public XshdReference<XshdColor> SpanColorReference { get; set; }
	}

	/// <summary>
	/// A whole syntax definition.
	/// </summary>
	public class XshdSyntaxDefinition
	{
		public XshdSyntaxDefinition()
		{
			this.Elements = new List<XshdElement>();
		}

		public string Name { get; set; }
		public IList<XshdElement> Elements { get; private set; }
	}
}
