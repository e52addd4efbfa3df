namespace ICSharpCode.AvalonEdit.Highlighting
{
	/// <summary>
	/// A <see cref="HighlightingRuleSet"/> that cannot be completely described in textual syntax files.
	/// Because AvalonEdit's syntax highlighting model is line-based, the <see cref="ComplexHighlightingRuleSet"/>
	/// gets the current line as input, and can return the complete annotated text for this line.
	/// </summary>
	public abstract class ComplexHighlightingRuleSet : HighlightingRuleSet
	{
		/// <summary>
		/// Analyzes the line and inserts highlighting information into
		/// the provided <see cref="HighlightedLine"/> instance.
		/// </summary>
		public abstract void HighlightLine(HighlightedLine highlightedLine);
	}
}
