/*
 * Highlights document lines with a highlighting definition and applies the result to a text view.
 * DocumentHighlighter caches the stack of open spans at the start of each line. When a line is
 * asked for, it fills that cache in order by highlighting every earlier line not yet covered, then
 * scans the requested line with its starting stack. Document changes cut the cache back to the
 * edited line. HighlightingColorizer creates a highlighter on Attach, registers it as the view's
 * IHighlighter, and on each ColorizeLine turns the line's sections into brush and typeface
 * changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Highlighting
{
	/// <summary>
	/// Highlights a document line by line with a definition. The spans still open at the end of a
	/// line carry on into the next; they are kept per line and recomputed after an edit.
	/// </summary>
	public class DocumentHighlighter : IHighlighter
	{
		readonly TextDocument document;
		readonly IHighlightingDefinition definition;
		/// <summary>
		/// Entry i holds the open spans at the start of line i + 1, top of stack first, as
		/// Stack.ToArray returns them.
		/// </summary>
		readonly List<HighlightingSpan[]> spanStacksAtLineStart = new List<HighlightingSpan[]>();

		public DocumentHighlighter(TextDocument document, IHighlightingDefinition definition)
		{
			if (document == null)
				throw new ArgumentNullException("document");
			if (definition == null)
				throw new ArgumentNullException("definition");
			this.document = document;
			this.definition = definition;
			document.Changed += Document_Changed;
		}

		public TextDocument Document { get { return document; } }

		internal void Detach()
		{
			document.Changed -= Document_Changed;
		}

		void Document_Changed(object sender, DocumentChangeEventArgs e)
		{
			// The stacks from the changed line on are no longer known.
			int line = document.GetLineByOffset(Math.Min(e.Offset, document.TextLength)).LineNumber;
			// The stack at the start of the edited line L depends only on earlier lines, so
			// entries 0..L-1 survive. With L = 3 and 10 entries, 7 are removed.
			if (spanStacksAtLineStart.Count > line)
				spanStacksAtLineStart.RemoveRange(line, spanStacksAtLineStart.Count - line);
		}

		public HighlightedLine HighlightLine(int lineNumber)
		{
			DocumentLine line = document.GetLineByNumber(lineNumber);
			// A complex rule set highlights the line itself, and the span cache is neither read
			// nor filled.
			var complex = definition.MainRuleSet as ComplexHighlightingRuleSet;
			if (complex != null) {
				var highlightedLine = new HighlightedLine(document, line);
				complex.HighlightLine(highlightedLine);
				return highlightedLine;
			}
			// The first line always starts with no open spans.
			if (spanStacksAtLineStart.Count == 0)
				spanStacksAtLineStart.Add(new HighlightingSpan[0]);
			while (spanStacksAtLineStart.Count < lineNumber) {
				int n = spanStacksAtLineStart.Count;
				// The array lists the top of the stack first, while the Stack constructor pushes
				// in order, so reversing restores the same top.
				var stack = new Stack<HighlightingSpan>(Enumerable.Reverse(spanStacksAtLineStart[n - 1]));
				HighlightLineWithStack(document.GetLineByNumber(n), stack);
				spanStacksAtLineStart.Add(stack.ToArray());
			}
			var spanStack = new Stack<HighlightingSpan>(Enumerable.Reverse(spanStacksAtLineStart[lineNumber - 1]));
			return HighlightLineWithStack(line, spanStack);
		}

		HighlightedLine HighlightLineWithStack(DocumentLine line, Stack<HighlightingSpan> spanStack)
		{
			var highlightedLine = new HighlightedLine(document, line);
			string lineText = document.GetText(line.Offset, line.Length);
			int lineStart = line.Offset;
			var openSections = new Stack<HighlightedSection>();
			// Stack enumeration runs from the top, so Reverse walks from the outermost span. This
			// keeps openSections aligned with spanStack, top to top.
			foreach (var span in spanStack.Reverse()) {
				var section = new HighlightedSection { Offset = lineStart, Color = span.SpanColor };
				openSections.Push(section);
				highlightedLine.Sections.Add(section);
			}
			int position = 0;
			// The equality lets an end expression make a zero-length match at the very end of the
			// line.
			while (position <= lineText.Length) {
				HighlightingRuleSet ruleSet = spanStack.Count > 0 ? spanStack.Peek().RuleSet : definition.MainRuleSet;
				Match endMatch = null;
				if (spanStack.Count > 0 && spanStack.Peek().EndExpression != null)
					endMatch = spanStack.Peek().EndExpression.Match(lineText, position);
				Match firstMatch = null;
				HighlightingSpan matchedSpan = null;
				if (ruleSet != null) {
					foreach (HighlightingSpan span in ruleSet.Spans) {
						Match m = span.StartExpression.Match(lineText, position);
						// The earliest non-empty match wins, and on a tie the span listed first
						// keeps it. Non-empty matches are required so that position always
						// advances.
						if (m.Success && m.Length > 0 && (firstMatch == null || m.Index < firstMatch.Index)) {
							firstMatch = m;
							matchedSpan = span;
						}
					}
				}
				// On a tie, closing the current span beats opening a new one.
				if (endMatch != null && endMatch.Success && (firstMatch == null || endMatch.Index <= firstMatch.Index)) {
					HighlightingSpan span = spanStack.Pop();
					HighlightedSection section = openSections.Pop();
					int end = endMatch.Index + (span.SpanColorIncludesEnd ? endMatch.Length : 0);
					section.Length = lineStart + end - section.Offset;
					position = endMatch.Index + endMatch.Length;
					// With nothing left open, no non-empty start can match at the line end, so the
					// scan stops. A zero-length end match does not move position, but each one
					// pops a span, so the loop still ends.
					if (endMatch.Length == 0 && position >= lineText.Length && spanStack.Count == 0)
						break;
					continue;
				}
				if (firstMatch == null)
					break;
				// The start match at index 4, length 2, on a line at offset 100 opens at 104 when
				// the start is coloured, or at 106 otherwise.
				var opened = new HighlightedSection {
					Offset = lineStart + firstMatch.Index + (matchedSpan.SpanColorIncludesStart ? 0 : firstMatch.Length),
					Color = matchedSpan.SpanColor
				};
				highlightedLine.Sections.Add(opened);
				openSections.Push(opened);
				spanStack.Push(matchedSpan);
				position = firstMatch.Index + firstMatch.Length;
			}
			// Spans still open run to the end of the line.
			foreach (HighlightedSection section in openSections)
				section.Length = lineStart + lineText.Length - section.Offset;
			// Sections without a colour or with no extent are dropped. Walking backwards keeps
			// RemoveAt from skipping entries.
			for (int i = highlightedLine.Sections.Count - 1; i >= 0; i--) {
				if (highlightedLine.Sections[i].Color == null || highlightedLine.Sections[i].Length <= 0)
					highlightedLine.Sections.RemoveAt(i);
			}
			return highlightedLine;
		}
	}

	/// <summary>
	/// Applies the highlighting of a definition to the lines of a text view. Its highlighter is
	/// offered to the view's services as the IHighlighter.
	/// </summary>
	public class HighlightingColorizer : DocumentColorizingTransformer
	{
		readonly IHighlightingDefinition definition;
		/// <summary>
		/// This is null before Attach and after Detach, and ColorizeLine then does nothing.
		/// </summary>
		DocumentHighlighter highlighter;

		public HighlightingColorizer(IHighlightingDefinition definition)
		{
			if (definition == null)
				throw new ArgumentNullException("definition");
			this.definition = definition;
		}

		internal void Attach(TextView textView)
		{
			highlighter = new DocumentHighlighter(textView.Document, definition);
			textView.Services.AddService(typeof(IHighlighter), highlighter);
		}

		internal void Detach(TextView textView)
		{
			textView.Services.RemoveService(typeof(IHighlighter));
			if (highlighter != null)
				highlighter.Detach();
			highlighter = null;
		}

		protected override void ColorizeLine(DocumentLine line)
		{
			// A highlighter built for an earlier document must not produce offsets for the current
			// one.
			if (highlighter == null || highlighter.Document != CurrentContext.Document)
				return;
			HighlightedLine highlightedLine = highlighter.HighlightLine(line.LineNumber);
			foreach (HighlightedSection section in highlightedLine.Sections) {
				HighlightingColor color = section.Color;
				ChangeLinePart(section.Offset, section.Offset + section.Length, element => ApplyColorToElement(element, color));
			}
		}

		void ApplyColorToElement(VisualLineElement element, HighlightingColor color)
		{
			// A brush resolving to null leaves the element's existing brush in place.
			if (color.Foreground != null) {
				var b = color.Foreground.GetBrush(CurrentContext);
				if (b != null)
					element.TextRunProperties.SetForegroundBrush(b);
			}
			if (color.Background != null) {
				var b = color.Background.GetBrush(CurrentContext);
				if (b != null)
					element.TextRunProperties.SetBackgroundBrush(b);
			}
			// Family and stretch are kept, and only a style or weight the colour sets replaces the
			// current one.
			if (color.FontStyle != null || color.FontWeight != null) {
				var tf = element.TextRunProperties.Typeface;
				element.TextRunProperties.SetTypeface(new System.Windows.Media.Typeface(
					tf.FontFamily,
					color.FontStyle ?? tf.Style,
					color.FontWeight ?? tf.Weight,
					tf.Stretch
				));
			}
		}
	}
}
