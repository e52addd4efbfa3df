using System;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// One line of a <see cref="TextDocument"/>. The object stays the same while the line is
	/// edited; Offset and LineNumber follow the changes before it. Length excludes the line break,
	/// TotalLength includes it.
	/// </summary>
	public sealed class DocumentLine : ISegment
	{
		readonly TextDocument document;
		internal int offset, totalLength, delimiterLength, index;
		bool isDeleted;

		internal DocumentLine(TextDocument document)
		{
			this.document = document;
		}

		/// <summary>
		/// Raised each time the line is re-measured by an edit, and when it is removed.
		/// </summary>
		public event Action<DocumentLine> OnDelimiterLengthChanged;

		internal void RaiseDelimiterLengthChanged()
		{
			if (OnDelimiterLengthChanged != null)
				OnDelimiterLengthChanged(this);
		}

		public bool IsDeleted
		{
			get { return isDeleted; }
			internal set { isDeleted = value; }
		}

		public int LineNumber
		{
			get { return isDeleted ? -1 : index + 1; }
		}

		public int Offset { get { return offset; } }

		public int Length { get { return totalLength - delimiterLength; } }

		public int EndOffset { get { return offset + Length; } }

		public int TotalLength { get { return totalLength; } }

		public int DelimiterLength { get { return delimiterLength; } }

		/// <summary>
		/// The text of the line without its line break.
		/// </summary>
		public string Text
		{
			get { return isDeleted ? string.Empty : document.GetText(offset, Length); }
		}

		public DocumentLine NextLine
		{
			get { return isDeleted || index + 1 >= document.LineCount ? null : document.Lines[index + 1]; }
		}

		public DocumentLine PreviousLine
		{
			get { return isDeleted || index == 0 ? null : document.Lines[index - 1]; }
		}

		// Flags the debugger and the bookmark margins set on a line.
		public bool IsBreakPoint { get; set; }

		public bool IsDebugRunHere { get; set; }

		public bool IsDebugRunInside { get; set; }

		public bool IsBookmark { get; set; }

		public override string ToString()
		{
			if (isDeleted)
				return "[DocumentLine deleted]";
			return string.Format("[DocumentLine Number={0} Offset={1} Length={2}]", LineNumber, Offset, Length);
		}
	}
}
