using System;
using System.Collections.Generic;
using System.Text;
using ICSharpCode.TextEditor.Undo;

namespace ICSharpCode.TextEditor.Document
{
	public class DefaultDocument : IDocument
	{
		StringBuilder text = new StringBuilder();
		List<LineSegment> lines = new List<LineSegment>();
		List<TextAreaUpdate> updateQueue = new List<TextAreaUpdate>();
		UndoStack undoStack = new UndoStack();
		IHighlightingStrategy highlightingStrategy = new DefaultHighlightingStrategy("Default");
		bool readOnly;
		
		public event EventHandler UpdateCommited;
		public event EventHandler<DocumentEventArgs> DocumentChanged;
		
		public DefaultDocument()
		{
			SplitLines();
		}
		
		public bool ReadOnly {
			get { return readOnly; }
			set { readOnly = value; }
		}
		
		public string TextContent {
			get { return text.ToString(); }
			set {
				int oldLength = text.Length;
				text.Length = 0;
				text.Append(value ?? "");
				SplitLines();
				undoStack.ClearAll();
				OnDocumentChanged(new DocumentEventArgs(0, oldLength, text.ToString()));
			}
		}
		
		public int TextLength {
			get { return text.Length; }
		}
		
		public int TotalNumberOfLines {
			get { return lines.Count; }
		}
		
		public IHighlightingStrategy HighlightingStrategy {
			get { return highlightingStrategy; }
			set { highlightingStrategy = value; }
		}
		
		public UndoStack UndoStack {
			get { return undoStack; }
		}
		
		public List<TextAreaUpdate> UpdateQueue {
			get { return updateQueue; }
		}
		
		public LineSegment GetLineSegment(int lineNumber)
		{
			return lines[lineNumber];
		}
		
		public int GetLineNumberForOffset(int offset)
		{
			int low = 0, high = lines.Count - 1;
			while (low < high) {
				int mid = (low + high + 1) / 2;
				if (lines[mid].Offset <= offset)
					low = mid;
				else
					high = mid - 1;
			}
			return low;
		}
		
		public int GetVisibleLine(int lineNumber)
		{
			return lineNumber;
		}
		
		public TextLocation OffsetToPosition(int offset)
		{
			offset = Math.Max(0, Math.Min(offset, text.Length));
			int line = GetLineNumberForOffset(offset);
			LineSegment segment = lines[line];
			return new TextLocation(Math.Min(offset - segment.Offset, segment.Length), line);
		}
		
		public int PositionToOffset(TextLocation p)
		{
			LineSegment segment = lines[Math.Max(0, Math.Min(p.Y, lines.Count - 1))];
			return segment.Offset + Math.Max(0, Math.Min(p.X, segment.Length));
		}
		
		public char GetCharAt(int offset)
		{
			return text[offset];
		}
		
		public string GetText(int offset, int length)
		{
			return text.ToString(offset, length);
		}
		
		public void Insert(int offset, string text)
		{
			Replace(offset, 0, text);
		}
		
		public void Remove(int offset, int length)
		{
			Replace(offset, length, "");
		}
		
		public void Replace(int offset, int length, string text)
		{
			string oldText = this.text.ToString(offset, length);
			undoStack.Push(new UndoableReplace(this, offset, oldText, text));
			this.text.Remove(offset, length);
			this.text.Insert(offset, text);
			SplitLines();
			OnDocumentChanged(new DocumentEventArgs(offset, length, text));
		}
		
		public void RequestUpdate(TextAreaUpdate update)
		{
			updateQueue.Add(update);
		}
		
		public void CommitUpdate()
		{
			if (UpdateCommited != null) {
				UpdateCommited(this, EventArgs.Empty);
			}
		}
		
		void OnDocumentChanged(DocumentEventArgs e)
		{
			if (DocumentChanged != null) {
				DocumentChanged(this, e);
			}
		}
		
		/// <summary>
		/// Rebuilds the line table; "\r\n", "\n" and "\r" each end a line.
		/// </summary>
		void SplitLines()
		{
			lines.Clear();
			int start = 0;
			for (int i = 0; i < text.Length; ++i) {
				char c = text[i];
				if (c == '\n' || c == '\r') {
					int delimiter = (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') ? 2 : 1;
					lines.Add(new LineSegment(start, i - start, delimiter));
					i += delimiter - 1;
					start = i + 1;
				}
			}
			lines.Add(new LineSegment(start, text.Length - start, 0));
		}
	}
}
