using System.Collections.Generic;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// Decides which parts of a document can be edited.
	/// </summary>
	public interface IReadOnlySectionProvider
	{
		/// <summary>
		/// Whether text can be inserted at the offset.
		/// </summary>
		bool CanInsert(int offset);

		/// <summary>
		/// The parts of the segment that can be deleted.
		/// </summary>
		IEnumerable<ISegment> GetDeletableSegments(ISegment segment);
	}
}
