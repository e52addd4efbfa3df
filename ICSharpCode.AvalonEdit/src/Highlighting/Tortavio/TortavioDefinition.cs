/*
 * Converts a keyword syntax definition into an IHighlightingDefinition. Colours are read first, so
 * every local colour name can be resolved regardless of where it appears. Rule sets are then
 * handled in two passes: the first creates them all empty, and the second fills their spans, so a
 * span may refer to a rule set listed after it. References naming another definition go through
 * the optional resolver.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Highlighting.Xshd;

namespace ICSharpCode.AvalonEdit.Highlighting.Tortavio
{
	/// <summary>
	/// The syntax definition the keyword highlighting is built into.
	/// </summary>
	public class TortavioSyntaxDefinition : XshdSyntaxDefinition
	{
	}

	/// <summary>
	/// The look of one group of highlighted keywords.
	/// </summary>
	public class TortavioHighLightStyle
	{
		public string Name { get; set; }
		public Color ForegroundBrush { get; set; }
		public Color BackgroundBrush { get; set; }
		public FontWeight? FontWeight { get; set; }
		public FontStyle? FontStyle { get; set; }
	}

	/// <summary>
	/// A highlighting definition made from a keyword syntax definition: its colours by name and
	/// its rule sets, the unnamed one being the main rule set. Colour references naming another
	/// definition are looked up through the resolver.
	/// </summary>
	public class TortavioHighLightDefinition : IHighlightingDefinition
	{
		/// <summary>
		/// Colours keyed by name, filled before any rule set is processed.
		/// </summary>
		readonly Dictionary<string, HighlightingColor> colors = new Dictionary<string, HighlightingColor>();
		readonly Dictionary<string, HighlightingRuleSet> ruleSets = new Dictionary<string, HighlightingRuleSet>();
		readonly IHighlightingDefinitionReferenceResolver resolver;

		public TortavioHighLightDefinition(TortavioSyntaxDefinition syntaxDefinition, IHighlightingDefinitionReferenceResolver resolver)
		{
			if (syntaxDefinition == null)
				throw new ArgumentNullException("syntaxDefinition");
			// May be null, which works as long as no reference names another definition.
			this.resolver = resolver;
			this.Name = syntaxDefinition.Name;
			foreach (XshdColor color in syntaxDefinition.Elements.OfType<XshdColor>()) {
				if (colors.ContainsKey(color.Name))
					throw new ArgumentException("Duplicate color name '" + color.Name + "'.");
				colors.Add(color.Name, new HighlightingColor {
					Name = color.Name,
					Foreground = color.Foreground,
					Background = color.Background,
					FontWeight = color.FontWeight,
					FontStyle = color.FontStyle
				});
			}
			foreach (XshdRuleSet xrs in syntaxDefinition.Elements.OfType<XshdRuleSet>()) {
				var rs = new HighlightingRuleSet { Name = xrs.Name };
				// When several rule sets share a name, or several have none, the last one is kept.
				// The second pass then adds the spans of all of them into that one set.
				if (xrs.Name == null)
					MainRuleSet = rs;
				else
					ruleSets[xrs.Name] = rs;
			}
			foreach (XshdRuleSet xrs in syntaxDefinition.Elements.OfType<XshdRuleSet>()) {
				HighlightingRuleSet rs = xrs.Name == null ? MainRuleSet : ruleSets[xrs.Name];
				// Only span elements are converted, and any other element kind in a rule set is
				// skipped.
				foreach (XshdElement element in xrs.Elements) {
					var span = element as XshdSpan;
					if (span != null) {
						// A missing end regex becomes an empty pattern, which matches with zero
						// length right where the start match ended. Both ends are always included
						// in the span colour.
						rs.Spans.Add(new HighlightingSpan {
							StartExpression = new Regex(span.BeginRegex),
							EndExpression = new Regex(span.EndRegex ?? string.Empty),
							SpanColor = GetColor(span.SpanColorReference),
							RuleSet = GetRuleSet(span.RuleSetReference),
							SpanColorIncludesStart = true,
							SpanColorIncludesEnd = true
						});
					}
				}
			}
			// A definition without an unnamed rule set still gets an empty main rule set, so the
			// highlighter always has one.
			if (MainRuleSet == null)
				MainRuleSet = new HighlightingRuleSet();
		}

		/// <summary>
		/// An inline colour wins. A reference without a name gives null, and the highlighter drops
		/// sections whose colour is null. An unknown local name throws.
		/// </summary>
		HighlightingColor GetColor(XshdReference<XshdColor> reference)
		{
			if (reference.InlineElement != null) {
				XshdColor c = reference.InlineElement;
				return new HighlightingColor { Name = c.Name, Foreground = c.Foreground, Background = c.Background, FontWeight = c.FontWeight, FontStyle = c.FontStyle };
			}
			if (reference.ReferencedElement == null)
				return null;
			if (reference.ReferencedDefinition != null)
				return GetReferencedDefinition(reference.ReferencedDefinition).GetNamedColor(reference.ReferencedElement);
			HighlightingColor color;
			if (!colors.TryGetValue(reference.ReferencedElement, out color))
				throw new KeyNotFoundException("Could not find color named '" + reference.ReferencedElement + "'.");
			return color;
		}

		/// <summary>
		/// A null result means the span has no inner rule set, and the highlighter then opens no
		/// nested spans inside it.
		/// </summary>
		HighlightingRuleSet GetRuleSet(XshdReference<XshdRuleSet> reference)
		{
			if (reference.ReferencedElement == null)
				return null;
			if (reference.ReferencedDefinition != null)
				return GetReferencedDefinition(reference.ReferencedDefinition).GetNamedRuleSet(reference.ReferencedElement);
			HighlightingRuleSet ruleSet;
			if (!ruleSets.TryGetValue(reference.ReferencedElement, out ruleSet))
				throw new KeyNotFoundException("Could not find rule set named '" + reference.ReferencedElement + "'.");
			return ruleSet;
		}

		/// <summary>
		/// Throws when there is no resolver or the resolver does not know the name, rather than
		/// returning null.
		/// </summary>
		IHighlightingDefinition GetReferencedDefinition(string name)
		{
			if (resolver == null)
				throw new InvalidOperationException("Cannot resolve the definition '" + name + "' without a resolver.");
			IHighlightingDefinition definition = resolver.GetDefinition(name);
			if (definition == null)
				throw new KeyNotFoundException("Could not find definition named '" + name + "'.");
			return definition;
		}

		public string Name { get; private set; }

		public HighlightingRuleSet MainRuleSet { get; private set; }

		public HighlightingRuleSet GetNamedRuleSet(string name)
		{
			HighlightingRuleSet ruleSet;
			// Unknown names give null, and a null name falls back to the main rule set.
			return ruleSets.TryGetValue(name ?? string.Empty, out ruleSet) ? ruleSet : (name == null ? MainRuleSet : null);
		}

		public HighlightingColor GetNamedColor(string name)
		{
			HighlightingColor color;
			// A null name makes the dictionary lookup throw ArgumentNullException.
			return colors.TryGetValue(name, out color) ? color : null;
		}
	}
}
