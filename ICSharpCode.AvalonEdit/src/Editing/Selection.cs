/*
 * Models a text area's selection as a list of segments, each with offsets and optional visual
 * columns. Create builds an EmptySelection for equal offsets and a SimpleSelection otherwise.
 * RectangleSelection gives one segment per line between its start and end lines, clamped to each
 * line's length. After each document change, UpdateOnDocumentChange maps the stored offsets
 * through the change and returns a new selection object. ReplaceSelectionWithText wraps its edits
 * in an undo group, so replacing a whole box undoes as one step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// A part of a selection on one line or across lines, with the visual columns of its ends
	/// (-1 when they are simply the offsets).
	/// </summary>
	public class SelectionSegment : ISegment
	{
		readonly int startOffset, endOffset;
		readonly int startVC, endVC;

		public SelectionSegment(int startOffset, int endOffset)
		{
			// The ends are put in order so that StartOffset is never above EndOffset.
			this.startOffset = Math.Min(startOffset, endOffset);
			this.endOffset = Math.Max(startOffset, endOffset);
			this.startVC = this.endVC = -1;
		}

		public SelectionSegment(int startOffset, int startVC, int endOffset, int endVC)
		{
			// Sorts by offset, and by visual column only on equal offsets, keeping each visual
			// column with its own offset. Example: (10,5,4,2) becomes start 4 with column 2 and
			// end 10 with column 5.
			if (startOffset < endOffset || (startOffset == endOffset && startVC <= endVC)) {
				this.startOffset = startOffset;
				this.startVC = startVC;
				this.endOffset = endOffset;
				this.endVC = endVC;
			} else {
				this.startOffset = endOffset;
				this.startVC = endVC;
				this.endOffset = startOffset;
				this.endVC = startVC;
			}
		}

		public int StartOffset { get { return startOffset; } }

		public int EndOffset { get { return endOffset; } }

		public int StartVisualColumn { get { return startVC; } }

		public int EndVisualColumn { get { return endVC; } }

		int ISegment.Offset { get { return startOffset; } }

		public int Length { get { return endOffset - startOffset; } }

		public override string ToString()
		{
			return string.Format("[SelectionSegment StartOffset={0}, EndOffset={1}, StartVC={2}, EndVC={3}]", startOffset, endOffset, startVC, endVC);
		}
	}

	/// <summary>
	/// The selection of a text area.
	/// </summary>
	public abstract class Selection
	{
		public static Selection Create(TextArea textArea, int startOffset, int endOffset)
		{
			if (textArea == null)
				throw new ArgumentNullException("textArea");
			// Equal offsets give an EmptySelection, even if the caller meant a zero-width
			// selection.
			if (startOffset == endOffset)
				return new EmptySelection(textArea);
			return new SimpleSelection(textArea,
			                           new TextViewPosition(textArea.Document.GetLocation(startOffset)),
			                           new TextViewPosition(textArea.Document.GetLocation(endOffset)));
		}

		public static Selection Create(TextArea textArea, ISegment segment)
		{
			if (segment == null)
				throw new ArgumentNullException("segment");
			return Create(textArea, segment.Offset, segment.EndOffset);
		}

		internal readonly TextArea textArea;

		protected Selection(TextArea textArea)
		{
			if (textArea == null)
				throw new ArgumentNullException("textArea");
			this.textArea = textArea;
		}

		public abstract TextViewPosition StartPosition { get; }

		public abstract TextViewPosition EndPosition { get; }

		public abstract IEnumerable<SelectionSegment> Segments { get; }

		public abstract ISegment SurroundingSegment { get; }

		public abstract void ReplaceSelectionWithText(string newText);

		/// <summary>
		/// The selection after a document change.
		/// </summary>
		public abstract Selection UpdateOnDocumentChange(DocumentChangeEventArgs e);

		public virtual bool IsEmpty { get { return Length == 0; } }

		public virtual bool EnableVirtualSpace { get { return textArea.Options.EnableVirtualSpace; } }

		public abstract int Length { get; }

		public virtual bool IsMultiline
		{
			get
			{
				ISegment surroundingSegment = this.SurroundingSegment;
				// A selection without a surrounding segment, such as EmptySelection, is never
				// multiline.
				if (surroundingSegment == null)
					return false;
				int start = surroundingSegment.Offset;
				int end = start + surroundingSegment.Length;
				var document = textArea.Document;
				// Lines are compared by identity. An end offset at the very start of the next line
				// belongs to that line, so a selection that ends just after a line break counts as
				// multiline.
				return document.GetLineByOffset(start) != document.GetLineByOffset(end);
			}
		}

		public virtual string GetText()
		{
			var document = textArea.Document;
			StringBuilder b = null;
			string text = null;
			// Texts are joined with no separator. The builder is only made when a second segment
			// appears, so a single segment returns the document's string as it is.
			foreach (ISegment s in Segments) {
				if (text != null) {
					if (b == null)
						b = new StringBuilder(text);
					else
						b.Append(text);
				}
				text = document.GetText(s);
			}
			if (b != null) {
				if (text != null)
					b.Append(text);
				return b.ToString();
			} else {
				return text ?? string.Empty;
			}
		}
	}

	/// <summary>
	/// No selection.
	/// </summary>
	public sealed class EmptySelection : Selection
	{
		public EmptySelection(TextArea textArea)
			: base(textArea)
		{
		}

		public override ISegment SurroundingSegment { get { return null; } }

		public override TextViewPosition StartPosition { get { return new TextViewPosition(TextLocation.Empty); } }

		public override TextViewPosition EndPosition { get { return new TextViewPosition(TextLocation.Empty); } }

		public override IEnumerable<SelectionSegment> Segments { get { return Enumerable.Empty<SelectionSegment>(); } }

		public override int Length { get { return 0; } }

		public override string GetText()
		{
			return string.Empty;
		}

		/// <summary>
		/// Inserts the text at the caret.
		/// </summary>
		public override void ReplaceSelectionWithText(string newText)
		{
			if (newText == null)
				throw new ArgumentNullException("newText");
			// Empty text leaves the document unchanged, but the caret's visual column is still
			// reset to -1.
			if (newText.Length > 0)
				textArea.Document.Insert(textArea.Caret.Offset, newText);
			textArea.Caret.VisualColumn = -1;
		}

		public override Selection UpdateOnDocumentChange(DocumentChangeEventArgs e)
		{
			return this;
		}
	}

	/// <summary>
	/// A selection from one position to another.
	/// </summary>
	public sealed class SimpleSelection : Selection
	{
		readonly TextViewPosition start, end;
		readonly int startOffset, endOffset;

		public SimpleSelection(TextArea textArea, TextViewPosition start, TextViewPosition end)
			: base(textArea)
		{
			this.start = start;
			this.end = end;
			// Offsets are fixed at construction, and a column past the line end is clamped by
			// GetOffset.
			this.startOffset = textArea.Document.GetOffset(start.Location);
			this.endOffset = textArea.Document.GetOffset(end.Location);
		}

		public override IEnumerable<SelectionSegment> Segments
		{
			get { return new[] { new SelectionSegment(startOffset, start.VisualColumn, endOffset, end.VisualColumn) }; }
		}

		public override ISegment SurroundingSegment
		{
			get { return new SelectionSegment(startOffset, endOffset); }
		}

		public override void ReplaceSelectionWithText(string newText)
		{
			if (newText == null)
				throw new ArgumentNullException("newText");
			var document = textArea.Document;
			// The outer group makes the replace a single undo step, even though Replace opens a
			// nested group of its own.
			document.UndoStack.StartUndoGroup();
			try {
				// A backward selection has its start after its end. Example: start 20 and end 12
				// replace 8 characters at 12 and put the caret at 12 plus the new text's length.
				int offset = Math.Min(startOffset, endOffset);
				document.Replace(offset, Math.Abs(endOffset - startOffset), newText);
				textArea.Caret.Offset = offset + newText.Length;
			} finally {
				document.UndoStack.EndUndoGroup();
			}
			textArea.ClearSelection();
		}

		public override TextViewPosition StartPosition { get { return start; } }

		public override TextViewPosition EndPosition { get { return end; } }

		public override Selection UpdateOnDocumentChange(DocumentChangeEventArgs e)
		{
			if (e == null)
				throw new ArgumentNullException("e");
			int newStartOffset, newEndOffset;
			// The lower end maps with Default and the higher end with BeforeInsertion, and the
			// higher end is kept at or above the lower one. The result goes through Create, so a
			// collapsed range becomes an EmptySelection and the visual columns are dropped.
			if (startOffset <= endOffset) {
				newStartOffset = e.GetNewOffset(startOffset, AnchorMovementType.Default);
				newEndOffset = Math.Max(newStartOffset, e.GetNewOffset(endOffset, AnchorMovementType.BeforeInsertion));
			} else {
				newEndOffset = e.GetNewOffset(endOffset, AnchorMovementType.Default);
				newStartOffset = Math.Max(newEndOffset, e.GetNewOffset(startOffset, AnchorMovementType.BeforeInsertion));
			}
			return Selection.Create(textArea, newStartOffset, newEndOffset);
		}

		/// <summary>
		/// Equal offsets with different visual columns, such as a span in virtual space, still
		/// count as a selection.
		/// </summary>
		public override bool IsEmpty { get { return startOffset == endOffset && start.VisualColumn == end.VisualColumn; } }

		public override int Length { get { return Math.Abs(endOffset - startOffset); } }
	}

	/// <summary>
	/// A box selection: the same visual columns on each line from the start line to the end line.
	/// </summary>
	public sealed class RectangleSelection : Selection
	{
		public static readonly RoutedUICommand BoxSelectLeftByCharacter = Command("BoxSelectLeftByCharacter", Key.Left);
		public static readonly RoutedUICommand BoxSelectRightByCharacter = Command("BoxSelectRightByCharacter", Key.Right);
		public static readonly RoutedUICommand BoxSelectUpByLine = Command("BoxSelectUpByLine", Key.Up);
		public static readonly RoutedUICommand BoxSelectDownByLine = Command("BoxSelectDownByLine", Key.Down);

		static RoutedUICommand Command(string name, Key key)
		{
			// Each box command is bound to its arrow key with Alt and Shift.
			var gestures = new InputGestureCollection { new KeyGesture(key, ModifierKeys.Alt | ModifierKeys.Shift) };
			return new RoutedUICommand(name, name, typeof(RectangleSelection), gestures);
		}

		readonly TextDocument document;
		readonly int startLine, endLine;
		readonly int startVC, endVC;
		readonly List<SelectionSegment> segments = new List<SelectionSegment>();
		readonly TextViewPosition start, end;
		readonly int startOffset, endOffset;

		public RectangleSelection(TextArea textArea, TextViewPosition start, TextViewPosition end)
			: base(textArea)
		{
			this.document = textArea.Document;
			this.start = start;
			this.end = end;
			this.startLine = start.Line;
			this.endLine = end.Line;
			this.startVC = textArea.GetVisualColumn(start);
			this.endVC = textArea.GetVisualColumn(end);
			this.startOffset = document.GetOffset(start.Location);
			this.endOffset = document.GetOffset(end.Location);
			CalculateSegments();
		}

		void CalculateSegments()
		{
			// One column range serves every line, whichever corner started the box. Example:
			// columns 4 to 8 on a line of length 6 at offset 100 give 104 to 106; a line of length
			// 2 gives the empty segment 102 to 102. Both keep visual columns 4 and 8.
			int left = Math.Min(startVC, endVC), right = Math.Max(startVC, endVC);
			for (int l = Math.Min(startLine, endLine); l <= Math.Max(startLine, endLine); l++) {
				DocumentLine line = document.GetLineByNumber(l);
				int startOffset = line.Offset + Math.Min(left, line.Length);
				int endOffset = line.Offset + Math.Min(right, line.Length);
				segments.Add(new SelectionSegment(startOffset, left, endOffset, right));
			}
		}

		public override int Length { get { return this.Segments.Sum(s => s.Length); } }

		/// <summary>
		/// A box can reach past line ends, so it always allows virtual space, whatever the text
		/// area's option.
		/// </summary>
		public override bool EnableVirtualSpace { get { return true; } }

		public override ISegment SurroundingSegment
		{
			get { return new SelectionSegment(segments.Min(s => s.StartOffset), segments.Max(s => s.EndOffset)); }
		}

		public override IEnumerable<SelectionSegment> Segments { get { return segments; } }

		public override TextViewPosition StartPosition { get { return start; } }

		public override TextViewPosition EndPosition { get { return end; } }

		/// <summary>
		/// A box with width is not empty even when every line is too short to hold any of its
		/// characters.
		/// </summary>
		public override bool IsEmpty { get { return startVC == endVC && Length == 0; } }

		public override string GetText()
		{
			StringBuilder b = new StringBuilder();
			foreach (ISegment s in this.Segments) {
				// A line break is only added before a segment once the builder already holds text.
				if (b.Length > 0)
					b.AppendLine();
				b.Append(document.GetText(s));
			}
			return b.ToString();
		}

		/// <summary>
		/// Puts the text in place of the box on every line (padding short lines with spaces) and
		/// leaves an empty box after it, with the caret at its end.
		/// </summary>
		public override void ReplaceSelectionWithText(string newText)
		{
			if (newText == null)
				throw new ArgumentNullException("newText");
			int left = Math.Min(startVC, endVC);
			document.UndoStack.StartUndoGroup();
			try {
				// Lines are edited bottom-up, so the offsets stored for the lines above stay valid
				// as lengths change below them.
				for (int i = segments.Count - 1; i >= 0; i--) {
					SelectionSegment s = segments[i];
					DocumentLine line = document.GetLineByOffset(s.StartOffset);
					// A line shorter than the box's left column is padded with spaces up to it.
					// Example: left 6 and line length 2 give 4 spaces, inserted at the line end
					// where that line's segment begins.
					string padding = new string(' ', Math.Max(0, left - line.Length));
					document.Replace(s.StartOffset, s.Length, padding + newText);
				}
			} finally {
				document.UndoStack.EndUndoGroup();
			}
			int newVC = left + newText.Length;
			// Columns are 1-based, hence newVC + 1, and GetOffset clamps them to the line end. The
			// visual column is carried separately, so the new zero-width box sits right after the
			// inserted text on every line.
			var newStart = new TextViewPosition(document.GetLocation(document.GetOffset(startLine, newVC + 1)), newVC);
			var newEnd = new TextViewPosition(document.GetLocation(document.GetOffset(endLine, newVC + 1)), newVC);
			textArea.Selection = new RectangleSelection(textArea, newStart, newEnd);
			textArea.Caret.Position = newEnd;
		}

		public override Selection UpdateOnDocumentChange(DocumentChangeEventArgs e)
		{
			// The start and end are mapped with different movement types. The stored visual
			// columns are passed on, and the constructor recomputes the box from them.
			int newStart = e.GetNewOffset(startOffset, AnchorMovementType.AfterInsertion);
			int newEnd = e.GetNewOffset(endOffset, AnchorMovementType.BeforeInsertion);
			var s = new TextViewPosition(document.GetLocation(newStart), start.VisualColumn);
			var en = new TextViewPosition(document.GetLocation(newEnd), end.VisualColumn);
			return new RectangleSelection(textArea, s, en);
		}
	}
}
