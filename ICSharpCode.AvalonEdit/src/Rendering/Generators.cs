using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;

namespace ICSharpCode.AvalonEdit.Rendering
{
	/// <summary>
	/// Creates the elements of a visual line for the offsets it is interested in.
	/// </summary>
	public abstract class VisualLineElementGenerator
	{
		protected ITextRunConstructionContext CurrentContext { get; private set; }

		public virtual void StartGeneration(ITextRunConstructionContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");
			this.CurrentContext = context;
		}

		public virtual void FinishGeneration()
		{
			this.CurrentContext = null;
		}

		/// <summary>
		/// The first offset at or after startOffset where this generator wants to create an
		/// element, or -1.
		/// </summary>
		public abstract int GetFirstInterestedOffset(int startOffset);

		/// <summary>
		/// The element at the offset, or null to leave it as text.
		/// </summary>
		public abstract VisualLineElement ConstructElement(int offset);
	}

	/// <summary>
	/// A generator that takes its settings from the editor options.
	/// </summary>
	internal interface IBuiltinElementGenerator
	{
		void FetchOptions(TextEditorOptions options);
	}

	/// <summary>
	/// Changes the elements of a visual line after they were built.
	/// </summary>
	public interface IVisualLineTransformer
	{
		void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements);
	}

	/// <summary>
	/// A transformer that changes the look of parts of a visual line.
	/// </summary>
	public abstract class ColorizingTransformer : IVisualLineTransformer
	{
		protected IList<VisualLineElement> CurrentElements { get; private set; }

		public void Transform(ITextRunConstructionContext context, IList<VisualLineElement> elements)
		{
			if (elements == null)
				throw new ArgumentNullException("elements");
			if (this.CurrentElements != null)
				throw new InvalidOperationException("Recursive Transform() call");
			this.CurrentElements = elements;
			try {
				Colorize(context);
			} finally {
				this.CurrentElements = null;
			}
		}

		protected abstract void Colorize(ITextRunConstructionContext context);

		/// <summary>
		/// Runs the action on the elements between the two visual columns, splitting the elements
		/// at the ends first.
		/// </summary>
		protected void ChangeVisualElements(int visualStartColumn, int visualEndColumn, Action<VisualLineElement> action)
		{
			if (action == null)
				throw new ArgumentNullException("action");
			for (int i = 0; i < CurrentElements.Count; i++) {
				VisualLineElement e = CurrentElements[i];
				if (e.VisualColumn > visualEndColumn)
					break;
				if (e.VisualColumn < visualStartColumn && e.VisualColumn + e.VisualLength > visualStartColumn) {
					if (e.CanSplit) {
						e.Split(visualStartColumn, CurrentElements, i--);
						continue;
					}
				}
				if (e.VisualColumn >= visualStartColumn && e.VisualColumn < visualEndColumn) {
					if (e.VisualColumn + e.VisualLength > visualEndColumn) {
						if (e.CanSplit)
							e.Split(visualEndColumn, CurrentElements, i--);
					} else {
						action(e);
					}
				}
			}
		}
	}

	/// <summary>
	/// A colorizer that works on document lines and offsets.
	/// </summary>
	public abstract class DocumentColorizingTransformer : ColorizingTransformer
	{
		DocumentLine currentDocumentLine;
		int firstLineStart;
		int currentDocumentLineStartOffset, currentDocumentLineEndOffset;

		protected ITextRunConstructionContext CurrentContext { get; private set; }

		protected override void Colorize(ITextRunConstructionContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");
			this.CurrentContext = context;
			currentDocumentLine = context.VisualLine.FirstDocumentLine;
			firstLineStart = currentDocumentLineStartOffset = currentDocumentLine.Offset;
			currentDocumentLineEndOffset = currentDocumentLineStartOffset + currentDocumentLine.Length;
			ColorizeLine(currentDocumentLine);
			currentDocumentLine = null;
			this.CurrentContext = null;
		}

		protected abstract void ColorizeLine(DocumentLine line);

		/// <summary>
		/// Runs the action on the part of the current line between the two document offsets.
		/// </summary>
		protected void ChangeLinePart(int startOffset, int endOffset, Action<VisualLineElement> action)
		{
			if (startOffset < currentDocumentLineStartOffset || startOffset > currentDocumentLineEndOffset)
				throw new ArgumentOutOfRangeException("startOffset", startOffset, "Value must be between " + currentDocumentLineStartOffset + " and " + currentDocumentLineEndOffset);
			if (endOffset < startOffset || endOffset > currentDocumentLineEndOffset)
				throw new ArgumentOutOfRangeException("endOffset", endOffset, "Value must be between " + startOffset + " and " + currentDocumentLineEndOffset);
			VisualLine vl = this.CurrentContext.VisualLine;
			int visualStart = vl.GetVisualColumn(startOffset - firstLineStart);
			int visualEnd = vl.GetVisualColumn(endOffset - firstLineStart);
			if (visualStart < visualEnd)
				ChangeVisualElements(visualStart, visualEnd, action);
		}
	}

	/// <summary>
	/// Draws behind or over the text of a text view, in one of its layers.
	/// </summary>
	public interface IBackgroundRenderer
	{
		KnownLayer Layer { get; }

		void Draw(TextView textView, DrawingContext drawingContext);
	}

	/// <summary>
	/// The layers of a text view, from back to front.
	/// </summary>
	public enum KnownLayer
	{
		Background,
		Selection,
		Text,
		Caret,
		Focus
	}
}
