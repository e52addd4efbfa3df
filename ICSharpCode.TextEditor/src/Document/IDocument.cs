using System;
using System.Collections.Generic;
using ICSharpCode.TextEditor.Undo;

namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// The text shown by an editor, split into lines, with its undo stack and pending repaint requests.
	/// </summary>
	public interface IDocument
	{
		bool ReadOnly { get; set; }
		
		/// <summary>
		/// Setting it replaces the whole text and forgets the undo history.
		/// </summary>
		string TextContent { get; set; }
		
		int TextLength { get; }
		
		int TotalNumberOfLines { get; }
		
		IHighlightingStrategy HighlightingStrategy { get; set; }
		
		UndoStack UndoStack { get; }
		
		List<TextAreaUpdate> UpdateQueue { get; }
		
		LineSegment GetLineSegment(int lineNumber);
		
		int GetLineNumberForOffset(int offset);
		
		/// <summary>
		/// Lines are never folded away here, so every line is its own visible line.
		/// </summary>
		int GetVisibleLine(int lineNumber);
		
		TextLocation OffsetToPosition(int offset);
		
		int PositionToOffset(TextLocation p);
		
		char GetCharAt(int offset);
		
		string GetText(int offset, int length);
		
		void Insert(int offset, string text);
		
		void Remove(int offset, int length);
		
		void Replace(int offset, int length, string text);
		
		void RequestUpdate(TextAreaUpdate update);
		
		/// <summary>
		/// Hands the queued requests to the text areas (UpdateCommited); they repaint and empty the queue.
		/// </summary>
		void CommitUpdate();
		
		event EventHandler UpdateCommited;
		
		event EventHandler<DocumentEventArgs> DocumentChanged;
	}
}
