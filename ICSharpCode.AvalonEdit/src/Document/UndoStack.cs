/*
 * Keeps undo and redo lists of change groups for one TextDocument. Undo and Redo replay a group
 * through document.Replace, and while they do, the applying flag stops those replays from being
 * recorded. Because each Replace opens and closes a group itself, a change made outside an
 * explicit group becomes a group of one change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// Records the changes of a document. Changes made between StartUndoGroup and the matching
	/// EndUndoGroup undo as one step; groups may nest.
	/// </summary>
	public sealed class UndoStack
	{
		readonly List<List<DocumentChangeEventArgs>> undostack = new List<List<DocumentChangeEventArgs>>();
		readonly List<List<DocumentChangeEventArgs>> redostack = new List<List<DocumentChangeEventArgs>>();
		List<DocumentChangeEventArgs> openGroup;
		int groupDepth;
		/// <summary>
		/// While set, Record drops changes, so the Replace calls made by Apply neither land in
		/// openGroup nor reach Push, which would clear the redo list.
		/// </summary>
		bool applying;
		internal TextDocument document;

		public void StartUndoGroup()
		{
			if (groupDepth == 0)
				openGroup = new List<DocumentChangeEventArgs>();
			groupDepth++;
		}

		public void EndUndoGroup()
		{
			if (groupDepth == 0)
				throw new InvalidOperationException("There are no open undo groups");
			groupDepth--;
			if (groupDepth == 0) {
				// Replace opens a group even when nothing is recorded, as during Apply, so empty
				// groups are dropped here to keep them off the undo list.
				if (openGroup.Count > 0)
					Push(openGroup);
				openGroup = null;
			}
		}

		internal void Record(DocumentChangeEventArgs change)
		{
			if (applying)
				return;
			if (groupDepth > 0)
				openGroup.Add(change);
			else
				Push(new List<DocumentChangeEventArgs> { change });
		}

		void Push(List<DocumentChangeEventArgs> group)
		{
			undostack.Add(group);
			// Any new change ends the redo history.
			redostack.Clear();
		}

		public void Undo()
		{
			// An open group still holds changes that have not been pushed, so undo or redo at that
			// point is refused.
			if (groupDepth != 0)
				throw new InvalidOperationException("cannot perform Undo/Redo while undo group is open");
			if (undostack.Count == 0)
				return;
			var group = undostack[undostack.Count - 1];
			undostack.RemoveAt(undostack.Count - 1);
			Apply(document, group, true);
			redostack.Add(group);
		}

		public void Redo()
		{
			if (groupDepth != 0)
				throw new InvalidOperationException("cannot perform Undo/Redo while undo group is open");
			if (redostack.Count == 0)
				return;
			var group = redostack[redostack.Count - 1];
			redostack.RemoveAt(redostack.Count - 1);
			Apply(document, group, false);
			undostack.Add(group);
		}

		void Apply(TextDocument document, List<DocumentChangeEventArgs> group, bool undo)
		{
			applying = true;
			try {
				if (undo) {
					// Changes are undone last-first, and each one puts its removed text back in
					// place of what it inserted. Example: a change at 4 that removed "ab" and
					// inserted "xyz" is undone by replacing 3 characters at 4 with "ab".
					for (int i = group.Count - 1; i >= 0; i--) {
						var e = group[i];
						document.Replace(e.Offset, e.InsertionLength, e.RemovedText);
					}
				} else {
					foreach (var e in group)
						document.Replace(e.Offset, e.RemovalLength, e.InsertedText);
				}
			} finally {
				applying = false;
			}
		}
	}
}
