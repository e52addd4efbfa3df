using System;
using System.Collections.Generic;
using System.Linq;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Folding
{
	/// <summary>
	/// A folding to be created: a start and end offset and the title shown when folded.
	/// </summary>
	public class NewFolding : ISegment
	{
		public NewFolding()
		{
		}

		public NewFolding(int start, int end)
		{
			if (!(start <= end))
				throw new ArgumentException("'start' must be less than 'end'");
			this.StartOffset = start;
			this.EndOffset = end;
			this.Name = null;
			this.DefaultClosed = false;
		}

		public int StartOffset { get; set; }

		public int EndOffset { get; set; }

		public string Name { get; set; }

		public bool DefaultClosed { get; set; }

		int ISegment.Offset { get { return this.StartOffset; } }

		int ISegment.Length { get { return this.EndOffset - this.StartOffset; } }
	}

	/// <summary>
	/// A folding of a document; its ends follow the edits.
	/// </summary>
	public sealed class FoldingSection : ISegment
	{
		readonly FoldingManager manager;
		readonly TextAnchor start, end;
		bool isFolded;

		internal FoldingSection(FoldingManager manager, int startOffset, int endOffset)
		{
			this.manager = manager;
			start = manager.Document.CreateAnchor(startOffset);
			start.SurviveDeletion = true;
			start.MovementType = AnchorMovementType.AfterInsertion;
			end = manager.Document.CreateAnchor(endOffset);
			end.SurviveDeletion = true;
			end.MovementType = AnchorMovementType.BeforeInsertion;
		}

		public int StartOffset { get { return start.Offset; } }

		public int EndOffset { get { return Math.Max(start.Offset, end.Offset); } }

		public int Length { get { return EndOffset - StartOffset; } }

		int ISegment.Offset { get { return StartOffset; } }

		public string Title { get; set; }

		public bool IsFolded
		{
			get { return isFolded; }
			set
			{
				if (isFolded != value) {
					isFolded = value;
					manager.OnFoldingChanged();
				}
			}
		}
	}

	/// <summary>
	/// Keeps the foldings of one document, ordered by start offset.
	/// </summary>
	public class FoldingManager
	{
		readonly List<FoldingSection> foldings = new List<FoldingSection>();

		public FoldingManager(TextDocument document)
		{
			if (document == null)
				throw new ArgumentNullException("document");
			this.Document = document;
		}

		public TextDocument Document { get; private set; }

		/// <summary>
		/// Creates a folding manager for the text area's document and connects it to the text
		/// view, so that folded sections hide their text behind "...".
		/// </summary>
		public static FoldingManager Install(TextArea textArea)
		{
			if (textArea == null)
				throw new ArgumentNullException("textArea");
			var manager = new FoldingManager(textArea.Document);
			TextView textView = textArea.TextView;
			textView.Services.AddService(typeof(FoldingManager), manager);
			textView.ElementGenerators.Add(new FoldingElementGenerator(manager));
			manager.FoldingsChanged += delegate { textView.Redraw(); };
			return manager;
		}

		/// <summary>
		/// Raised when a folding is added, removed, folded or unfolded.
		/// </summary>
		public event EventHandler FoldingsChanged;

		internal void OnFoldingChanged()
		{
			if (FoldingsChanged != null)
				FoldingsChanged(this, EventArgs.Empty);
		}

		public IEnumerable<FoldingSection> AllFoldings
		{
			get { return foldings.OrderBy(f => f.StartOffset).ToList(); }
		}

		/// <summary>
		/// The first folding that starts at or after the offset, or null.
		/// </summary>
		public FoldingSection GetNextFolding(int startOffset)
		{
			return AllFoldings.FirstOrDefault(f => f.StartOffset >= startOffset);
		}

		/// <summary>
		/// Replaces the foldings by the new ones, which must be sorted by start offset. A folding
		/// that already exists with the same range keeps its folded state. With a firstErrorOffset
		/// of 0 or more, the old foldings after that offset are kept as they are.
		/// </summary>
		public void UpdateFoldings(IEnumerable<NewFolding> newFoldings, int firstErrorOffset)
		{
			if (newFoldings == null)
				throw new ArgumentNullException("newFoldings");
			if (firstErrorOffset < 0)
				firstErrorOffset = int.MaxValue;
			var old = AllFoldings.ToList();
			var kept = new List<FoldingSection>();
			int previousStart = int.MinValue;
			foreach (NewFolding newFolding in newFoldings) {
				if (newFolding.StartOffset < previousStart)
					throw new ArgumentException("newFoldings must be sorted by start offset");
				previousStart = newFolding.StartOffset;
				if (newFolding.StartOffset == newFolding.EndOffset)
					continue;
				var existing = old.FirstOrDefault(f => f.StartOffset == newFolding.StartOffset && f.EndOffset == newFolding.EndOffset && !kept.Contains(f));
				if (existing != null) {
					existing.Title = newFolding.Name;
					kept.Add(existing);
				} else {
					var section = new FoldingSection(this, newFolding.StartOffset, newFolding.EndOffset);
					section.Title = newFolding.Name;
					section.IsFolded = newFolding.DefaultClosed;
					foldings.Add(section);
					kept.Add(section);
				}
			}
			foreach (var f in old) {
				if (!kept.Contains(f) && f.StartOffset < firstErrorOffset)
					foldings.Remove(f);
			}
			OnFoldingChanged();
		}
	}

	/// <summary>
	/// Base of the strategies that find foldings in a document.
	/// </summary>
	public abstract class AbstractFoldingStrategy
	{
		/// <summary>
		/// Creates the foldings for the document and hands them to the manager.
		/// </summary>
		public void UpdateFoldings(FoldingManager manager, TextDocument document)
		{
			int firstErrorOffset;
			IEnumerable<NewFolding> foldings = CreateNewFoldings(document, out firstErrorOffset);
			manager.UpdateFoldings(foldings, firstErrorOffset);
		}

		/// <summary>
		/// The foldings of the document, sorted by start offset.
		/// </summary>
		public abstract IEnumerable<NewFolding> CreateNewFoldings(TextDocument document, out int firstErrorOffset);
	}

	/// <summary>
	/// Shows each folded section as "..." in place of its text.
	/// </summary>
	sealed class FoldingElementGenerator : VisualLineElementGenerator
	{
		readonly FoldingManager manager;

		public FoldingElementGenerator(FoldingManager manager)
		{
			this.manager = manager;
		}

		public override int GetFirstInterestedOffset(int startOffset)
		{
			int end = CurrentContext.VisualLine.LastDocumentLine.EndOffset;
			var next = manager.AllFoldings.FirstOrDefault(f => f.IsFolded && f.StartOffset >= startOffset && f.StartOffset < end);
			return next != null ? next.StartOffset : -1;
		}

		public override VisualLineElement ConstructElement(int offset)
		{
			int end = CurrentContext.VisualLine.LastDocumentLine.EndOffset;
			int foldEnd = manager.AllFoldings.Where(f => f.IsFolded && f.StartOffset == offset && f.EndOffset <= end)
				.Select(f => f.EndOffset).DefaultIfEmpty(offset).Max();
			if (foldEnd <= offset)
				return null;
			return new FormattedTextElement("...", foldEnd - offset);
		}
	}
}
