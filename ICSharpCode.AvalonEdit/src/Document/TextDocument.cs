using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using ICSharpCode.AvalonEdit.Editing;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// The text of an editor: the characters, the lines, the anchors and the undo stack.
	/// Offsets are 0-based; line numbers and columns are 1-based.
	/// </summary>
	public sealed class TextDocument : ITextSource, INotifyPropertyChanged
	{
		readonly StringBuilder text = new StringBuilder();
		readonly List<DocumentLine> lines = new List<DocumentLine>();
		readonly ReadOnlyCollection<DocumentLine> readOnlyLines;
		readonly List<WeakReference> anchors = new List<WeakReference>();
		readonly UndoStack undoStack = new UndoStack();
		int updateDepth;
		HasReadOnlyDocumentProvider sectionProvider;

		public TextDocument()
			: this(string.Empty)
		{
		}

		public TextDocument(string initialText)
		{
			readOnlyLines = lines.AsReadOnly();
			undoStack.document = this;
			text.Append(initialText ?? string.Empty);
			Relayout(0, 0, text.Length, new List<DocumentLine>());
			// A plain document is open for editing everywhere until a caller sets its type and
			// line ranges.
			this.Type = ContentType.OPEN;
			this.SectionProvider = new HasReadOnlyDocumentProvider(this);
		}

		#region Events
		public event EventHandler<DocumentChangeEventArgs> Changing;
		public event EventHandler<DocumentChangeEventArgs> Changed;
		public event PropertyChangedEventHandler PropertyChanged;

		void OnPropertyChanged(string name)
		{
			if (PropertyChanged != null)
				PropertyChanged(this, new PropertyChangedEventArgs(name));
		}
		#endregion

		#region Text
		public string Text
		{
			get { return text.ToString(); }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				Replace(0, text.Length, value);
			}
		}

		public int TextLength { get { return text.Length; } }

		public char GetCharAt(int offset)
		{
			return text[offset];
		}

		public string GetText(int offset, int length)
		{
			return text.ToString(offset, length);
		}

		public string GetText(ISegment segment)
		{
			if (segment == null)
				throw new ArgumentNullException("segment");
			return GetText(segment.Offset, segment.Length);
		}

		/// <summary>
		/// The word around the offset: the letters, digits and underscores reached by walking
		/// backward and forward from it until a stop character.
		/// </summary>
		public string GetTextbyTwowardUntilStopChar(int offset)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			int start = offset;
			while (start > 0 && IsWordChar(text[start - 1]))
				start--;
			int end = offset;
			while (end < text.Length && IsWordChar(text[end]))
				end++;
			return text.ToString(start, end - start);
		}

		static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}
		#endregion

		#region Lines
		public IList<DocumentLine> Lines { get { return readOnlyLines; } }

		public int LineCount { get { return lines.Count; } }

		public DocumentLine GetLineByNumber(int number)
		{
			if (number < 1 || number > lines.Count)
				throw new ArgumentOutOfRangeException("number", number, "Value must be between 1 and " + lines.Count);
			return lines[number - 1];
		}

		/// <summary>
		/// The line holding the offset; an offset at the end of a line's text (before its line
		/// break) belongs to that line.
		/// </summary>
		public DocumentLine GetLineByOffset(int offset)
		{
			if (offset < 0 || offset > text.Length)
				throw new ArgumentOutOfRangeException("offset", offset, "0 <= offset <= " + text.Length);
			return lines[FindLineIndex(offset)];
		}

		int FindLineIndex(int offset)
		{
			int lo = 0, hi = lines.Count - 1;
			while (lo < hi) {
				int mid = (lo + hi + 1) / 2;
				if (lines[mid].offset <= offset)
					lo = mid;
				else
					hi = mid - 1;
			}
			return lo;
		}

		public int GetOffset(TextLocation location)
		{
			return GetOffset(location.Line, location.Column);
		}

		/// <summary>
		/// Columns past the end of the line are clamped to the line end.
		/// </summary>
		public int GetOffset(int line, int column)
		{
			DocumentLine docLine = GetLineByNumber(line);
			if (column <= 0)
				return docLine.Offset;
			if (column > docLine.Length)
				return docLine.EndOffset;
			return docLine.Offset + column - 1;
		}

		public TextLocation GetLocation(int offset)
		{
			DocumentLine line = GetLineByOffset(offset);
			return new TextLocation(line.LineNumber, offset - line.Offset + 1);
		}
		#endregion

		#region Editing
		public void Insert(int offset, string text)
		{
			Replace(offset, 0, text);
		}

		public void Remove(int offset, int length)
		{
			Replace(offset, length, string.Empty);
		}

		public void Replace(ISegment segment, string text)
		{
			if (segment == null)
				throw new ArgumentNullException("segment");
			Replace(segment.Offset, segment.Length, text);
		}

		public void Replace(int offset, int length, string newText)
		{
			if (offset < 0 || offset > text.Length)
				throw new ArgumentOutOfRangeException("offset", offset, "0 <= offset <= " + text.Length);
			if (length < 0 || offset + length > text.Length)
				throw new ArgumentOutOfRangeException("length", length, "0 <= length, offset+length <= " + text.Length);
			newText = newText ?? string.Empty;
			if (length == 0 && newText.Length == 0)
				return;
			int oldLineCount = lines.Count;
			var e = new DocumentChangeEventArgs(offset, text.ToString(offset, length), newText);
			BeginUpdate();
			try {
				if (Changing != null)
					Changing(this, e);
				var touched = new List<DocumentLine>();
				// The lines touched by the change; a line ending in '\r' before it is taken too,
				// since an inserted '\n' joins its line break.
				int first = FindLineIndex(offset);
				if (first > 0 && offset == lines[first].offset && text[offset - 1] == '\r')
					first--;
				int last = FindLineIndex(offset + length);
				int regionStart = lines[first].offset;
				int regionEnd = lines[last].offset + lines[last].totalLength;
				text.Remove(offset, length);
				text.Insert(offset, newText);
				for (int i = first; i <= last; i++)
					touched.Add(lines[i]);
				lines.RemoveRange(first, last - first + 1);
				Relayout(first, regionStart, regionEnd - regionStart + newText.Length - length, touched);
				foreach (var weak in anchors.ToArray()) {
					var anchor = weak.Target as TextAnchor;
					if (anchor == null)
						anchors.Remove(weak);
					else
						anchor.OnChange(e);
				}
				undoStack.Record(e);
				if (Changed != null)
					Changed(this, e);
				if (lines.Count != oldLineCount)
					OnPropertyChanged("LineCount");
			} finally {
				EndUpdate();
			}
		}

		/// <summary>
		/// Splits the text from regionStart (length regionLength) into lines and puts them at
		/// index. The old line objects are reused in order, extra ones are deleted, missing ones
		/// created; the lines after are shifted and renumbered.
		/// </summary>
		void Relayout(int index, int regionStart, int regionLength, List<DocumentLine> reuse)
		{
			bool hasFollowingLine = index < lines.Count;
			var fresh = new List<DocumentLine>();
			int pos = regionStart, end = regionStart + regionLength, lineStart = regionStart;
			while (true) {
				int delimiter = 0;
				while (pos < end) {
					char c = text[pos];
					if (c == '\n') {
						delimiter = 1;
						break;
					}
					if (c == '\r') {
						delimiter = (pos + 1 < text.Length && text[pos + 1] == '\n') ? 2 : 1;
						break;
					}
					pos++;
				}
				DocumentLine line = fresh.Count < reuse.Count ? reuse[fresh.Count] : new DocumentLine(this);
				line.offset = lineStart;
				line.delimiterLength = delimiter;
				line.totalLength = pos - lineStart + delimiter;
				fresh.Add(line);
				pos += delimiter;
				lineStart = pos;
				// The region ends with a line break when lines follow it; otherwise the text's
				// last, possibly empty, line ends it.
				if (pos >= end && (delimiter == 0 || hasFollowingLine))
					break;
			}
			lines.InsertRange(index, fresh);
			int shift = end - (index + fresh.Count < lines.Count ? lines[index + fresh.Count].offset : end);
			for (int i = index + fresh.Count; i < lines.Count; i++)
				lines[i].offset += shift;
			for (int i = index; i < lines.Count; i++)
				lines[i].index = i;
			for (int i = fresh.Count; i < reuse.Count; i++) {
				reuse[i].IsDeleted = true;
				reuse[i].RaiseDelimiterLengthChanged();
			}
			foreach (var line in fresh)
				line.RaiseDelimiterLengthChanged();
		}

		public TextAnchor CreateAnchor(int offset)
		{
			if (offset < 0 || offset > text.Length)
				throw new ArgumentOutOfRangeException("offset", offset, "0 <= offset <= " + text.Length);
			var anchor = new TextAnchor(this, offset);
			anchors.Add(new WeakReference(anchor));
			return anchor;
		}

		public UndoStack UndoStack { get { return undoStack; } }

		public bool IsInUpdate { get { return updateDepth > 0; } }

		public void BeginUpdate()
		{
			updateDepth++;
			undoStack.StartUndoGroup();
		}

		public void EndUpdate()
		{
			undoStack.EndUndoGroup();
			updateDepth--;
		}
		#endregion

		#region Section provider
		/// <summary>
		/// What kind of content the document shows; the section provider decides from it which
		/// lines can be edited.
		/// </summary>
		public ContentType Type { get; set; }

		/// <summary>
		/// The editable and read-only line ranges of the document. Setting it detaches the old
		/// provider and attaches the new one to this document's changes.
		/// </summary>
		public HasReadOnlyDocumentProvider SectionProvider
		{
			get { return sectionProvider; }
			set
			{
				if (sectionProvider == value)
					return;
				if (sectionProvider != null)
					sectionProvider.Dettached();
				sectionProvider = value;
				if (sectionProvider != null)
					sectionProvider.Attached();
			}
		}
		#endregion
	}
}
