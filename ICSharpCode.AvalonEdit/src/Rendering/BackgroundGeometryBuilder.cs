/*
 * Collects rectangles and merges them into a single geometry. Rectangles come either directly or
 * from a document segment, which is mapped through each visual line and its wrapped text lines.
 * Options are read as rectangles are added, so they must be set beforehand, except CornerRadius,
 * which CreateGeometry reads. With AlignToWholePixels set, each rectangle is snapped to the device
 * pixel size. CreateGeometry then returns a frozen group of rounded rectangles, or null when
 * nothing visible was added.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Rendering
{
	/// <summary>
	/// Collects rectangles (of text segments or given directly) and turns them into one geometry.
	/// </summary>
	public sealed class BackgroundGeometryBuilder
	{
		/// <summary>
		/// May contain empty rects from ProcessTextLines, which CreateGeometry skips.
		/// </summary>
		readonly List<Rect> rects = new List<Rect>();

		public BackgroundGeometryBuilder()
		{
		}

		/// <summary>
		/// Used as both the X and Y radius of every rectangle.
		/// </summary>
		public double CornerRadius { get; set; }

		public bool AlignToWholePixels { get; set; }

		public double BorderThickness { get; set; }

		public bool ExtendToFullWidthAtLineEnd { get; set; }

		public void AddSegment(TextView textView, ISegment segment)
		{
			if (textView == null)
				throw new ArgumentNullException("textView");
			// Pixel size is read once per segment and applied to every rect it yields.
			Size pixelSize = PixelSnapHelpers.GetPixelSize(textView);
			foreach (Rect r in GetRectsForSegment(textView, segment, ExtendToFullWidthAtLineEnd))
				AddRectangle(pixelSize, r);
		}

		public void AddRectangle(TextView textView, Rect rectangle)
		{
			AddRectangle(PixelSnapHelpers.GetPixelSize(textView), rectangle);
		}

		void AddRectangle(Size pixelSize, Rect r)
		{
			if (AlignToWholePixels) {
				double halfBorder = 0.5 * BorderThickness;
				// Each edge is moved out by half the border, snapped, then moved back. A border of
				// BorderThickness drawn centred on the edge then has its outer side on the snapped
				// position.
				double left = PixelSnapHelpers.Round(r.Left - halfBorder, pixelSize.Width) + halfBorder;
				double top = PixelSnapHelpers.Round(r.Top - halfBorder, pixelSize.Height) + halfBorder;
				double right = PixelSnapHelpers.Round(r.Right + halfBorder, pixelSize.Width) - halfBorder;
				double bottom = PixelSnapHelpers.Round(r.Bottom + halfBorder, pixelSize.Height) - halfBorder;
				// Rect built from two points would swap inverted corners, so they are clamped
				// instead to a zero-size edge.
				if (right < left)
					right = left;
				if (bottom < top)
					bottom = top;
				r = new Rect(new Point(left, top), new Point(right, bottom));
			}
			rects.Add(r);
		}

		/// <summary>
		/// The rectangles the segment covers in the built lines, in view coordinates.
		/// </summary>
		public static IEnumerable<Rect> GetRectsForSegment(TextView textView, ISegment segment, bool extendToFullWidthAtLineEnd = false)
		{
			if (textView == null)
				throw new ArgumentNullException("textView");
			if (segment == null)
				throw new ArgumentNullException("segment");
			// The iterator body runs only when enumerated, so the argument checks sit in this
			// separate method to run at call time.
			return GetRectsForSegmentImpl(textView, segment, extendToFullWidthAtLineEnd);
		}

		static IEnumerable<Rect> GetRectsForSegmentImpl(TextView textView, ISegment segment, bool extendToFullWidthAtLineEnd)
		{
			int segmentStart = segment.Offset;
			int segmentEnd = segment.Offset + segment.Length;
			var selectionSegment = segment as SelectionSegment;
			Vector scrollOffset = textView.ScrollOffset;
			// Visual lines must be built before they are read.
			textView.EnsureVisualLines();
			foreach (VisualLine vl in textView.VisualLines) {
				int vlStartOffset = vl.FirstDocumentLine.Offset;
				// Visual lines come in document order, so once one starts past the segment, none
				// later can overlap it.
				if (vlStartOffset > segmentEnd)
					break;
				int vlEndOffset = vl.LastDocumentLine.Offset + vl.LastDocumentLine.Length;
				if (vlEndOffset < segmentStart)
					continue;
				int segmentStartVC;
				if (segmentStart < vlStartOffset)
					segmentStartVC = 0;
				else
					segmentStartVC = vl.GetVisualColumn(segmentStart - vlStartOffset);
				int segmentEndVC;
				// int.MaxValue asks ProcessTextLines to run the rectangle to the full view width.
				if (segmentEnd > vlEndOffset)
					segmentEndVC = extendToFullWidthAtLineEnd ? int.MaxValue : vl.VisualLength;
				else
					segmentEndVC = vl.GetVisualColumn(segmentEnd - vlStartOffset);
				// Selection visual columns, which can lie in virtual space past the line end,
				// apply only on the line holding that end of the segment.
				if (selectionSegment != null && selectionSegment.StartVisualColumn >= 0 && segmentStart >= vlStartOffset)
					segmentStartVC = selectionSegment.StartVisualColumn;
				if (selectionSegment != null && selectionSegment.EndVisualColumn >= 0 && segmentEnd <= vlEndOffset)
					segmentEndVC = selectionSegment.EndVisualColumn;
				foreach (Rect r in ProcessTextLines(textView, vl, segmentStartVC, segmentEndVC, scrollOffset))
					yield return r;
			}
		}

		static IEnumerable<Rect> ProcessTextLines(TextView textView, VisualLine visualLine, int segmentStartVC, int segmentEndVC, Vector scrollOffset)
		{
			TextLine lastTextLine = visualLine.TextLines.Last();
			for (int i = 0; i < visualLine.TextLines.Count; i++) {
				TextLine line = visualLine.TextLines[i];
				double y = visualLine.GetTextLineVisualYPosition(line, VisualYPosition.LineTop);
				int visualStartCol = visualLine.GetTextLineVisualStartColumn(line);
				int visualEndCol = visualStartCol + line.Length;
				// On wrapped lines, trailing whitespace is left out of the text bounds, and the
				// extension below covers that part up to the view width.
				if (line == lastTextLine)
					visualEndCol -= 1;
				else
					visualEndCol -= line.TrailingWhitespaceLength;
				if (segmentEndVC < visualStartCol)
					break;
				// The last text line is never skipped, because the segment may start in virtual
				// space beyond it.
				if (lastTextLine != line && segmentStartVC > visualEndCol)
					continue;
				int segmentStartVCInLine = Math.Max(segmentStartVC, visualStartCol);
				int segmentEndVCInLine = Math.Min(segmentEndVC, visualEndCol);
				y -= scrollOffset.Y;
				Rect lastRect = Rect.Empty;
				if (segmentStartVCInLine == segmentEndVCInLine) {
					double pos = visualLine.GetTextLineVisualXPosition(line, segmentStartVCInLine);
					pos -= scrollOffset.X;
					// This column equals the next text line's start column and the segment
					// continues there, so the next line draws it instead of drawing it twice.
					if (segmentEndVCInLine == visualEndCol && i < visualLine.TextLines.Count - 1 && segmentEndVC > segmentEndVCInLine && line.TrailingWhitespaceLength == 0)
						continue;
					// Likewise, the column equals the previous line's end, where the segment has
					// already been drawn.
					if (segmentStartVCInLine == visualStartCol && i > 0 && segmentStartVC < segmentStartVCInLine && visualLine.TextLines[i - 1].TrailingWhitespaceLength == 0)
						continue;
					// An empty range is drawn as a box one wide space wide.
					lastRect = new Rect(pos, y, textView.WideSpaceWidth, line.Height);
				} else {
					if (segmentStartVCInLine <= visualEndCol) {
						// Each bounds rect is yielded once the next one arrives. The last is kept
						// in lastRect so it can merge with the extension. Min and Abs handle
						// right-to-left bounds.
						foreach (TextBounds b in line.GetTextBounds(segmentStartVCInLine, segmentEndVCInLine - segmentStartVCInLine)) {
							double left = b.Rectangle.Left - scrollOffset.X;
							double right = b.Rectangle.Right - scrollOffset.X;
							if (!lastRect.IsEmpty)
								yield return lastRect;
							lastRect = new Rect(Math.Min(left, right), y, Math.Abs(right - left), line.Height);
						}
					}
				}
				// Past the end of the line: up to the requested column in virtual space, or to the
				// full width of the view.
				if (segmentEndVC > visualEndCol) {
					double left, right;
					// A start in virtual space begins at its own column; otherwise the extension
					// starts at the line's end, including trailing whitespace only on the last
					// text line.
					if (segmentStartVC > visualLine.VisualLengthWithEndOfLineMarker) {
						left = visualLine.GetTextLineVisualXPosition(lastTextLine, segmentStartVC);
					} else {
						left = line == lastTextLine ? line.WidthIncludingTrailingWhitespace : line.Width;
					}
					// Wrapped lines and full-width requests run to the larger of the desired and
					// actual view width, and otherwise to the requested virtual column.
					if (line != lastTextLine || segmentEndVC == int.MaxValue) {
						right = Math.Max(textView.DesiredSize.Width, textView.ActualWidth);
					} else {
						right = visualLine.GetTextLineVisualXPosition(lastTextLine, segmentEndVC);
					}
					Rect extendSelection = new Rect(Math.Min(left, right), y, Math.Abs(right - left), line.Height);
					if (!lastRect.IsEmpty) {
						// Overlapping parts are returned as one rectangle.
						if (extendSelection.IntersectsWith(lastRect)) {
							lastRect.Union(extendSelection);
							yield return lastRect;
						} else {
							yield return lastRect;
							yield return extendSelection;
						}
					} else {
						yield return extendSelection;
					}
				} else {
					// This can be Rect.Empty when nothing on this text line is covered.
					yield return lastRect;
				}
			}
		}

		/// <summary>
		/// The collected rectangles as one geometry, or null when there are none.
		/// </summary>
		public Geometry CreateGeometry()
		{
			if (rects.Count == 0)
				return null;
			var group = new GeometryGroup();
			// Nonzero fill paints overlapping rectangles as their union.
			group.FillRule = FillRule.Nonzero;
			foreach (Rect r in rects) {
				if (r.IsEmpty)
					continue;
				group.Children.Add(new RectangleGeometry(r, CornerRadius, CornerRadius));
			}
			// Every collected rect was empty.
			if (group.Children.Count == 0)
				return null;
			group.Freeze();
			return group;
		}
	}
}
