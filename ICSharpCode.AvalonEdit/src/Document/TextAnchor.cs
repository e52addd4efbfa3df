/*
 * Gives an offset that keeps its place while the document is edited, and a segment built from two
 * such offsets. When the shown TextDocument.Replace edits text, it calls OnChange on each anchor
 * that is still alive, and the anchor moves its Offset through the change. AnchorSegment reads its
 * Offset, Length and EndOffset from its two anchors on each access, so the segment follows the
 * edits without further work.
 */
using System;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// An offset that follows the document changes.
	/// </summary>
	public sealed class TextAnchor
	{
		internal TextAnchor(TextDocument document, int offset)
		{
			this.Document = document;
			this.Offset = offset;
		}

		public TextDocument Document { get; private set; }

		public int Offset { get; internal set; }

		public AnchorMovementType MovementType { get; set; }

		public bool SurviveDeletion { get; set; }

		public bool IsDeleted { get; internal set; }

		internal void OnChange(DocumentChangeEventArgs e)
		{
			// Once deleted, an anchor keeps the offset it was given at deletion and ignores every
			// later change.
			if (IsDeleted)
				return;
			// Only an anchor strictly inside the removed text is deleted. Example: removing 3
			// characters at 5 takes offsets 5, 6 and 7. Anchors at 6 or 7 are deleted and set to
			// 5, while anchors at 5 or 8 go on to GetNewOffset.
			if (!SurviveDeletion && e.RemovalLength > 0 && Offset > e.Offset && Offset < e.Offset + e.RemovalLength) {
				IsDeleted = true;
				Offset = e.Offset;
				return;
			}
			Offset = e.GetNewOffset(Offset, MovementType);
		}
	}

	/// <summary>
	/// A segment whose ends are anchors, so it moves with the text around it.
	/// </summary>
	public sealed class AnchorSegment : ISegment
	{
		readonly TextAnchor start, end;

		public AnchorSegment(TextAnchor start, TextAnchor end)
		{
			if (start == null)
				throw new ArgumentNullException("start");
			if (end == null)
				throw new ArgumentNullException("end");
			// An end that could be deleted would freeze at its deletion offset while the other end
			// kept moving, so both anchors must survive deletion.
			if (!start.SurviveDeletion)
				throw new ArgumentException("Anchors for AnchorSegment must use SurviveDeletion", "start");
			if (!end.SurviveDeletion)
				throw new ArgumentException("Anchors for AnchorSegment must use SurviveDeletion", "end");
			this.start = start;
			this.end = end;
		}

		/// <summary>
		/// Offset and length are read once here, and later changes to the passed segment are not
		/// followed.
		/// </summary>
		public AnchorSegment(TextDocument document, ISegment segment)
			: this(document, segment.Offset, segment.Length)
		{
		}

		public AnchorSegment(TextDocument document, int offset, int length)
		{
			if (document == null)
				throw new ArgumentNullException("document");
			this.start = document.CreateAnchor(offset);
			this.start.SurviveDeletion = true;
			this.start.MovementType = AnchorMovementType.AfterInsertion;
			this.end = document.CreateAnchor(offset + length);
			this.end.SurviveDeletion = true;
			// Start and end get different movement types, so text inserted exactly at either
			// boundary is not treated the same at both ends.
			this.end.MovementType = AnchorMovementType.BeforeInsertion;
		}

		public int Offset { get { return start.Offset; } }

		/// <summary>
		/// If the anchors cross, the negative difference is clamped to 0, and EndOffset takes the
		/// larger anchor, so it is never below Offset.
		/// </summary>
		public int Length { get { return Math.Max(0, end.Offset - start.Offset); } }

		public int EndOffset { get { return Math.Max(start.Offset, end.Offset); } }

		public override string ToString()
		{
			return "[Offset=" + Offset + ", EndOffset=" + EndOffset + "]";
		}
	}
}
