/*
 * Holds one shown line: a run of document lines, from the first to a last one that folds may move
 * further, turned into elements and then into formatted text lines. TextView calls
 * ConstructVisualElements, RunTransformers and SetTextLines in that order; Elements is set only by
 * RunTransformers and TextLines only by SetTextLines, so the queries work only after all three.
 * The other methods convert between offsets relative to the first document line, visual columns
 * counted over the elements, the wrapped text lines, and points in document coordinates, with
 * columns past the end measured in the TextView's wide spaces.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Rendering
{
	/// <summary>
	/// Where in a text line a y position is taken.
	/// </summary>
	public enum VisualYPosition
	{
		LineTop,
		/// <summary>
		/// The Text modes are handled like the matching Line modes in GetTextLineVisualYPosition.
		/// </summary>
		TextTop,
		LineBottom,
		LineMiddle,
		TextBottom,
		TextMiddle,
		Baseline
	}

	/// <summary>
	/// One document line as shown: its elements, formatted into one or more text lines.
	/// </summary>
	public sealed class VisualLine
	{
		readonly TextView textView;
		/// <summary>
		/// Working list filled by ConstructVisualElements, changed in place by transformers, and
		/// read by the offset and column queries.
		/// </summary>
		List<VisualLineElement> elements;

		internal VisualLine(TextView textView, DocumentLine firstDocumentLine)
		{
			this.textView = textView;
			this.Document = textView.Document;
			this.FirstDocumentLine = firstDocumentLine;
			// Starts as a one-line run; TextView may then set a later last line.
			this.LastDocumentLine = firstDocumentLine;
		}

		public TextDocument Document { get; private set; }

		public DocumentLine FirstDocumentLine { get; private set; }

		/// <summary>
		/// The last document line shown in this line; later than the first when a folded section
		/// hides the lines between.
		/// </summary>
		public DocumentLine LastDocumentLine { get; internal set; }

		public ReadOnlyCollection<VisualLineElement> Elements { get; private set; }

		public ReadOnlyCollection<TextLine> TextLines { get; private set; }

		public int StartOffset { get { return FirstDocumentLine.Offset; } }

		public int VisualLength { get; private set; }

		public int VisualLengthWithEndOfLineMarker { get { return VisualLength; } }

		public double Height { get; private set; }

		public double VisualTop { get; internal set; }

		/// <summary>
		/// Extra rows a compare view pads this line with; negative values pad above the text.
		/// </summary>
		public int NumImaginaryLines { get; set; }

		/// <summary>
		/// Cuts the run into elements from left to right. Each pass asks every generator for its
		/// first offset of interest from askFrom, takes the smallest as the next stop and makes the
		/// text before it one VisualLineText; then the first generator in list order interested in
		/// exactly that offset builds the element. A run over offsets 10 to 20 with one generator
		/// wanting 14 and giving an element of length 3 yields text 10–14, the element 14–17, then
		/// text 17–20.
		/// </summary>
		internal void ConstructVisualElements(ITextRunConstructionContext context, IList<VisualLineElementGenerator> generators)
		{
			elements = new List<VisualLineElement>();
			int offset = FirstDocumentLine.Offset;
			int endOffset = LastDocumentLine.EndOffset;
			foreach (var g in generators)
				g.StartGeneration(context);
			int askFrom = offset;
			var interest = new int[generators.Count];
			while (offset < endOffset) {
				int next = endOffset;
				for (int i = 0; i < generators.Count; i++) {
					// Answers below askFrom, such as a negative value, are ignored.
					int o = generators[i].GetFirstInterestedOffset(askFrom);
					interest[i] = o;
					if (o >= askFrom && o < next)
						next = o;
				}
				if (next > offset) {
					elements.Add(new VisualLineText(this, next - offset));
					offset = next;
				}
				if (offset >= endOffset)
					break;
				VisualLineElement element = null;
				for (int i = 0; i < generators.Count && element == null; i++) {
					if (interest[i] == offset)
						element = generators[i].ConstructElement(offset);
				}
				// An element with no document length would make no progress, so it is dropped like
				// a refusal.
				if (element != null && element.DocumentLength > 0) {
					elements.Add(element);
					offset += element.DocumentLength;
					askFrom = offset;
				} else {
					// No generator took the offset: it stays plain text and the generators are
					// asked again from the next character.
					askFrom = offset + 1;
				}
			}
			foreach (var g in generators)
				g.FinishGeneration();
			CalculateOffsets(context.GlobalTextRunProperties);
		}

		/// <summary>
		/// Lays the elements end to end: VisualColumn sums visual lengths and RelativeTextOffset
		/// sums document lengths. A 4-character text followed by an element covering 3 characters
		/// but shown as 1 column gives columns 0 and 4, offsets 0 and 4, and the next element
		/// column 5, offset 7. Each element gets its own run properties built from the global ones.
		/// </summary>
		void CalculateOffsets(TextRunProperties globalTextRunProperties)
		{
			int visualOffset = 0;
			int textOffset = 0;
			foreach (VisualLineElement element in elements) {
				element.VisualColumn = visualOffset;
				element.RelativeTextOffset = textOffset;
				element.SetTextRunProperties(new VisualLineElementTextRunProperties(globalTextRunProperties));
				visualOffset += element.VisualLength;
				textOffset += element.DocumentLength;
			}
			VisualLength = visualOffset;
		}

		internal void RunTransformers(ITextRunConstructionContext context, IList<IVisualLineTransformer> transformers)
		{
			// Transformers change the working list; the read-only Elements is published only after
			// they have run.
			foreach (IVisualLineTransformer transformer in transformers)
				transformer.Transform(context, elements);
			// Splits may have added elements; the columns are counted again.
			int visualOffset = 0;
			foreach (var element in elements) {
				element.VisualColumn = visualOffset;
				visualOffset += element.VisualLength;
			}
			VisualLength = visualOffset;
			// RelativeTextOffset is not recounted here and keeps the values from CalculateOffsets.
			this.Elements = elements.AsReadOnly();
		}

		internal void SetTextLines(List<TextLine> textLines)
		{
			this.TextLines = textLines.AsReadOnly();
			// Height is the sum of the heights of the wrapped text lines.
			Height = 0;
			foreach (TextLine line in textLines)
				Height += line.Height;
		}

		public int GetRelativeOffset(int visualColumn)
		{
			// Finds the element whose column range holds the column and lets it convert; a column
			// past every element gives the total document length, the run's end, so virtual space
			// maps to the line end.
			int documentLength = 0;
			foreach (VisualLineElement element in elements) {
				if (element.VisualColumn <= visualColumn && element.VisualColumn + element.VisualLength > visualColumn)
					return element.GetRelativeOffset(visualColumn);
				documentLength += element.DocumentLength;
			}
			return documentLength;
		}

		public int GetVisualColumn(int relativeTextOffset)
		{
			foreach (VisualLineElement element in elements) {
				// The document range is closed at its end, so an offset on a boundary between two
				// elements belongs to the earlier one; past all elements gives VisualLength.
				if (element.RelativeTextOffset <= relativeTextOffset && element.RelativeTextOffset + element.DocumentLength >= relativeTextOffset)
					return element.GetVisualColumn(relativeTextOffset);
			}
			return VisualLength;
		}

		public TextLine GetTextLine(int visualColumn)
		{
			if (visualColumn < 0)
				throw new ArgumentOutOfRangeException("visualColumn");
			// Columns at or past the end belong to the last text line, which covers a caret after
			// the text or in virtual space.
			if (visualColumn >= VisualLength)
				return TextLines[TextLines.Count - 1];
			// Otherwise the column is reduced by each text line's length until it falls inside
			// one: with lengths 40 and 25, column 52 lands in the second line.
			foreach (TextLine line in TextLines) {
				if (visualColumn < line.Length)
					return line;
				else
					visualColumn -= line.Length;
			}
			throw new InvalidOperationException("Shouldn't happen (VisualLength incorrect?)");
		}

		/// <summary>
		/// The y of the text line, relative to the top of the document.
		/// </summary>
		public double GetTextLineVisualYPosition(TextLine textLine, VisualYPosition yPositionMode)
		{
			if (textLine == null)
				throw new ArgumentNullException("textLine");
			// y starts at the line's top and adds the heights of the text lines above the
			// requested one.
			double pos = VisualTop;
			foreach (TextLine tl in TextLines) {
				if (tl == textLine) {
					switch (yPositionMode) {
						case VisualYPosition.LineTop:
						case VisualYPosition.TextTop:
							return pos;
						case VisualYPosition.LineMiddle:
						case VisualYPosition.TextMiddle:
							return pos + tl.Height / 2;
						case VisualYPosition.LineBottom:
						case VisualYPosition.TextBottom:
							return pos + tl.Height;
						case VisualYPosition.Baseline:
							return pos + tl.Baseline;
						default:
							throw new ArgumentException("Invalid yPositionMode:" + yPositionMode);
					}
				} else {
					pos += tl.Height;
				}
			}
			throw new ArgumentException("textLine is not a line in this VisualLine");
		}

		public int GetTextLineVisualStartColumn(TextLine textLine)
		{
			if (!TextLines.Contains(textLine))
				throw new ArgumentException("textLine is not a line in this VisualLine");
			// The start column is the sum of the lengths of the text lines before it.
			return TextLines.TakeWhile(tl => tl != textLine).Sum(tl => tl.Length);
		}

		/// <summary>
		/// The text line at the y position (relative to the top of the document).
		/// </summary>
		public TextLine GetTextLineByVisualYPosition(double visualTop)
		{
			const double epsilon = 0.0001;
			double pos = this.VisualTop;
			foreach (TextLine tl in TextLines) {
				pos += tl.Height;
				if (visualTop + epsilon < pos)
					return tl;
			}
			return TextLines[TextLines.Count - 1];
		}

		public Point GetVisualPosition(int visualColumn, VisualYPosition yPositionMode)
		{
			TextLine textLine = GetTextLine(visualColumn);
			double xPos = GetTextLineVisualXPosition(textLine, visualColumn);
			double yPos = GetTextLineVisualYPosition(textLine, yPositionMode);
			return new Point(xPos, yPos);
		}

		public double GetTextLineVisualXPosition(TextLine textLine, int visualColumn)
		{
			if (textLine == null)
				throw new ArgumentNullException("textLine");
			// Columns past the end sit at the text end plus one wide space each: VisualLength 10,
			// column 13 and a width of 7 give the end x plus 21.
			double xPos = textLine.GetDistanceFromCharacterHit(new CharacterHit(Math.Min(visualColumn, VisualLength), 0));
			if (visualColumn > VisualLength)
				xPos += (visualColumn - VisualLength) * textView.WideSpaceWidth;
			return xPos;
		}

		/// <summary>
		/// The visual column at the point (relative to the document), rounded to the nearest
		/// character edge.
		/// </summary>
		public int GetVisualColumn(Point point, bool allowVirtualSpace)
		{
			TextLine textLine = GetTextLineByVisualYPosition(point.Y);
			int vc = GetTextLineVisualStartColumn(textLine);
			CharacterHit ch = textLine.GetCharacterHitFromDistance(point.X);
			// Adding the trailing length rounds to the nearer edge of the hit character.
			int column = ch.FirstCharacterIndex + ch.TrailingLength;
			// Virtual space exists only past the width of the last text line: 20 units past it
			// with a width of 7 round to 3 columns after VisualLength.
			if (allowVirtualSpace && textLine == TextLines[TextLines.Count - 1] && point.X > textLine.WidthIncludingTrailingWhitespace) {
				int virtualColumns = (int)Math.Round((point.X - textLine.WidthIncludingTrailingWhitespace) / textView.WideSpaceWidth);
				return VisualLength + virtualColumns;
			}
			// Otherwise the column is kept between this text line's start and the visual length.
			return Math.Max(vc, Math.Min(column, VisualLength));
		}

		/// <summary>
		/// The visual column for the document offset, unless visualColumn already lies at it (in
		/// virtual space after the line end when allowed).
		/// </summary>
		public int ValidateVisualColumn(int offset, int visualColumn, bool allowVirtualSpace)
		{
			int firstDocumentLineOffset = this.FirstDocumentLine.Offset;
			// A negative column means unknown, so it is taken from the offset.
			if (visualColumn < 0) {
				return GetVisualColumn(offset - firstDocumentLineOffset);
			} else {
				int offsetFromVisualColumn = GetRelativeOffset(visualColumn);
				offsetFromVisualColumn += firstDocumentLineOffset;
				// A column pointing at another offset is replaced by the offset's own column; a
				// matching column past the end is cut to VisualLength unless virtual space is
				// allowed.
				if (offsetFromVisualColumn != offset) {
					return GetVisualColumn(offset - firstDocumentLineOffset);
				} else {
					if (visualColumn > VisualLength && !allowVirtualSpace) {
						return VisualLength;
					}
				}
			}
			return visualColumn;
		}

		internal VisualLineElement GetElementAtVisualColumn(int visualColumn)
		{
			foreach (var element in elements) {
				// Half-open range, so the column at an element's start belongs to that element; a
				// column past the end gives null.
				if (element.VisualColumn <= visualColumn && visualColumn < element.VisualColumn + element.VisualLength)
					return element;
			}
			return null;
		}
	}
}
