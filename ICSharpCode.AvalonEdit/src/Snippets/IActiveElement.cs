using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Snippets
{
	/// <summary>
	/// An element of an inserted snippet that stays active while the snippet is being filled in.
	/// </summary>
	public interface IActiveElement
	{
		/// <summary>
		/// Whether the user can edit the element's text.
		/// </summary>
		bool IsEditable { get; }

		/// <summary>
		/// The text of the element in the document.
		/// </summary>
		ISegment Segment { get; }
	}
}
