/*
 * Defines the pieces a visual line is built from and how each becomes a WPF TextRun. Every element
 * covers DocumentLength characters and VisualLength columns, placed by VisualColumn and
 * RelativeTextOffset. VisualLineText maps columns to characters one to one and can be split.
 * FormattedTextElement takes a single column and is drawn as an embedded object through
 * FormattedTextRun. Each element carries its own VisualLineElementTextRunProperties, and a split
 * gives the second part a clone of them. PrepareText formats a plain string into a TextLine
 * through SimpleTextSource and VisualLineTextParagraphProperties.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Rendering
{
	/// <summary>
	/// The context a visual line is built in.
	/// </summary>
	public interface ITextRunConstructionContext
	{
		TextDocument Document { get; }
		TextView TextView { get; }
		VisualLine VisualLine { get; }
		TextRunProperties GlobalTextRunProperties { get; }
		/// <summary>
		/// Returns a segment (string, offset and count) rather than a new string;
		/// VisualLineText.CreateTextRun passes these three values straight into TextCharacters.
		/// </summary>
		StringSegment GetText(int offset, int length);
	}

	/// <summary>
	/// Text run properties whose brushes and font can be changed by the colorizers.
	/// </summary>
	public class VisualLineElementTextRunProperties : TextRunProperties, ICloneable
	{
		/// <summary>
		/// These fields hold a snapshot of another run's properties, which the Set methods below
		/// replace one at a time.
		/// </summary>
		Brush backgroundBrush;
		CultureInfo cultureInfo;
		double fontHintingEmSize;
		double fontRenderingEmSize;
		Brush foregroundBrush;
		Typeface typeface;
		TextDecorationCollection textDecorations;

		/// <summary>
		/// Each value is read from the source once, so later reassignments on the source are not
		/// seen here; text effects are not copied (TextEffects is always null).
		/// </summary>
		public VisualLineElementTextRunProperties(TextRunProperties textRunProperties)
		{
			if (textRunProperties == null)
				throw new ArgumentNullException("textRunProperties");
			backgroundBrush = textRunProperties.BackgroundBrush;
			cultureInfo = textRunProperties.CultureInfo;
			fontHintingEmSize = textRunProperties.FontHintingEmSize;
			fontRenderingEmSize = textRunProperties.FontRenderingEmSize;
			foregroundBrush = textRunProperties.ForegroundBrush;
			typeface = textRunProperties.Typeface;
			textDecorations = textRunProperties.TextDecorations;
		}

		/// <summary>
		/// MemberwiseClone copies references, so the clone starts with the same brush, typeface and
		/// decoration objects; the Set methods replace references, so a setter called on one copy
		/// leaves the other unchanged.
		/// </summary>
		public virtual VisualLineElementTextRunProperties Clone()
		{
			return (VisualLineElementTextRunProperties)MemberwiseClone();
		}

		/// <summary>
		/// Routes ICloneable callers to the typed Clone, so a derived override is used there too.
		/// </summary>
		object ICloneable.Clone()
		{
			return Clone();
		}

		public override Brush BackgroundBrush { get { return backgroundBrush; } }

		/// <summary>
		/// A freezable brush is frozen before it is stored, so it can no longer be changed
		/// afterwards; a brush that cannot freeze is stored as is, and null clears the background.
		/// </summary>
		public void SetBackgroundBrush(Brush value)
		{
			if (value != null && value.CanFreeze)
				value.Freeze();
			backgroundBrush = value;
		}

		public override CultureInfo CultureInfo { get { return cultureInfo; } }

		public void SetCultureInfo(CultureInfo value)
		{
			cultureInfo = value;
		}

		public override double FontHintingEmSize { get { return fontHintingEmSize; } }

		public override double FontRenderingEmSize { get { return fontRenderingEmSize; } }

		/// <summary>
		/// Sets the hinting size together with the rendering size; there is no separate setter, so
		/// after this call both are equal.
		/// </summary>
		public void SetFontRenderingEmSize(double value)
		{
			fontRenderingEmSize = value;
			fontHintingEmSize = value;
		}

		public override Brush ForegroundBrush { get { return foregroundBrush; } }

		public void SetForegroundBrush(Brush value)
		{
			if (value != null && value.CanFreeze)
				value.Freeze();
			foregroundBrush = value;
		}

		public override TextDecorationCollection TextDecorations { get { return textDecorations; } }

		public void SetTextDecorations(TextDecorationCollection value)
		{
			textDecorations = value;
		}

		/// <summary>
		/// Text effects are not supported by these properties.
		/// </summary>
		public override TextEffectCollection TextEffects { get { return null; } }

		public override Typeface Typeface { get { return typeface; } }

		public void SetTypeface(Typeface value)
		{
			typeface = value;
		}
	}

	/// <summary>
	/// A piece of a visual line: it covers DocumentLength characters of the document and
	/// VisualLength columns of the line.
	/// </summary>
	public abstract class VisualLineElement
	{
		/// <summary>
		/// Either length may be zero but not negative.
		/// </summary>
		protected VisualLineElement(int visualLength, int documentLength)
		{
			if (visualLength < 0)
				throw new ArgumentOutOfRangeException("visualLength", visualLength, "Value must be at least 0");
			if (documentLength < 0)
				throw new ArgumentOutOfRangeException("documentLength", documentLength, "Value must be at least 0");
			this.VisualLength = visualLength;
			this.DocumentLength = documentLength;
		}

		public int VisualLength { get; private set; }

		public int DocumentLength { get; private set; }

		/// <summary>
		/// Column of the element's first position in its visual line; outside the assembly it is
		/// read-only, and SplitHelper sets it for both parts of a split.
		/// </summary>
		public int VisualColumn { get; internal set; }

		/// <summary>
		/// Offset of the element relative to the start of its visual line.
		/// </summary>
		public int RelativeTextOffset { get; internal set; }

		/// <summary>
		/// Only SetTextRunProperties and SplitHelper assign this.
		/// </summary>
		public VisualLineElementTextRunProperties TextRunProperties { get; private set; }

		internal void SetTextRunProperties(VisualLineElementTextRunProperties p)
		{
			this.TextRunProperties = p;
		}

		/// <summary>
		/// startVisualColumn may lie inside the element; VisualLineText then builds a run for just
		/// the rest of the element.
		/// </summary>
		public abstract TextRun CreateTextRun(int startVisualColumn, ITextRunConstructionContext context);

		/// <summary>
		/// The base element can't be split, and its Split throws NotSupportedException.
		/// </summary>
		public virtual bool CanSplit { get { return false; } }

		/// <summary>
		/// Splits the element at the visual column; the part after it is put behind it in the list.
		/// </summary>
		public virtual void Split(int splitVisualColumn, IList<VisualLineElement> elements, int elementIndex)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// The split column must lie strictly inside this element; for example, an element at
		/// column 10 with VisualLength 6 accepts splits at columns 11 to 15. The first part keeps
		/// this element's column, offset and properties object, while the second starts at the
		/// split column and offset and gets a clone of the properties, so recoloring one part
		/// leaves the other alone.
		/// </summary>
		protected void SplitHelper(VisualLineElement firstPart, VisualLineElement secondPart, int splitVisualColumn, int splitRelativeTextOffset)
		{
			if (firstPart == null)
				throw new ArgumentNullException("firstPart");
			if (secondPart == null)
				throw new ArgumentNullException("secondPart");
			int relativeSplitVisualColumn = splitVisualColumn - VisualColumn;
			int relativeSplitRelativeTextOffset = splitRelativeTextOffset - RelativeTextOffset;
			if (relativeSplitVisualColumn <= 0 || relativeSplitVisualColumn >= VisualLength)
				throw new ArgumentOutOfRangeException("splitVisualColumn");
			firstPart.VisualColumn = this.VisualColumn;
			secondPart.VisualColumn = splitVisualColumn;
			firstPart.RelativeTextOffset = this.RelativeTextOffset;
			secondPart.RelativeTextOffset = splitRelativeTextOffset;
			firstPart.DocumentLength = relativeSplitRelativeTextOffset;
			secondPart.DocumentLength = this.DocumentLength - relativeSplitRelativeTextOffset;
			firstPart.VisualLength = relativeSplitVisualColumn;
			secondPart.VisualLength = this.VisualLength - relativeSplitVisualColumn;
			firstPart.TextRunProperties = this.TextRunProperties;
			secondPart.TextRunProperties = this.TextRunProperties.Clone();
		}

		/// <summary>
		/// Treats the element as one unit: an offset before its end maps to its first column, one
		/// at or past its end to the column after it. E.g. column 5, VisualLength 1, offset 8,
		/// DocumentLength 4: offsets 8 to 11 give 5, offset 12 gives 6.
		/// </summary>
		public virtual int GetVisualColumn(int relativeTextOffset)
		{
			if (relativeTextOffset >= this.RelativeTextOffset + DocumentLength)
				return VisualColumn + VisualLength;
			else
				return VisualColumn;
		}

		/// <summary>
		/// Inverse of GetVisualColumn: with the same numbers, column 5 gives offset 8 and column 6
		/// or later gives 12.
		/// </summary>
		public virtual int GetRelativeOffset(int visualColumn)
		{
			if (visualColumn >= this.VisualColumn + VisualLength)
				return RelativeTextOffset + DocumentLength;
			else
				return RelativeTextOffset;
		}

		/// <summary>
		/// The mouse hooks do nothing here; derived elements override them.
		/// </summary>
		protected internal virtual void OnQueryCursor(QueryCursorEventArgs e)
		{
		}

		protected internal virtual void OnMouseDown(MouseButtonEventArgs e)
		{
		}

		protected internal virtual void OnMouseUp(MouseButtonEventArgs e)
		{
		}
	}

	/// <summary>
	/// Document text shown as it is.
	/// </summary>
	public class VisualLineText : VisualLineElement
	{
		/// <summary>
		/// Needed by CreateInstance so the part split off belongs to the same line.
		/// </summary>
		readonly VisualLine parentVisualLine;

		/// <summary>
		/// The same length is used for columns and characters: one column per character.
		/// </summary>
		public VisualLineText(VisualLine parentVisualLine, int length)
			: base(length, length)
		{
			if (parentVisualLine == null)
				throw new ArgumentNullException("parentVisualLine");
			this.parentVisualLine = parentVisualLine;
		}

		public VisualLine ParentVisualLine { get { return parentVisualLine; } }

		/// <summary>
		/// Split uses this to make the second part; a derived class can override it so that part
		/// has the derived type.
		/// </summary>
		protected virtual VisualLineText CreateInstance(int length)
		{
			return new VisualLineText(parentVisualLine, length);
		}

		/// <summary>
		/// Reads from the start column to the element's end. E.g. VisualColumn 4,
		/// RelativeTextOffset 4, DocumentLength 10, line at document offset 100, start column 7:
		/// relativeOffset 3, so 7 characters are read from offset 107.
		/// </summary>
		public override TextRun CreateTextRun(int startVisualColumn, ITextRunConstructionContext context)
		{
			if (context == null)
				throw new ArgumentNullException("context");
			int relativeOffset = startVisualColumn - VisualColumn;
			StringSegment text = context.GetText(context.VisualLine.FirstDocumentLine.Offset + RelativeTextOffset + relativeOffset, DocumentLength - relativeOffset);
			return new TextCharacters(text.Text, text.Offset, text.Count, this.TextRunProperties);
		}

		public override bool CanSplit { get { return true; } }

		/// <summary>
		/// This element becomes the first part and the new instance is put right behind it at
		/// elementIndex + 1, so elementIndex must point at this element. Since columns and
		/// characters match one to one, relativeSplitPos also serves as the text offset inside the
		/// element.
		/// </summary>
		public override void Split(int splitVisualColumn, IList<VisualLineElement> elements, int elementIndex)
		{
			if (splitVisualColumn <= VisualColumn || splitVisualColumn >= VisualColumn + VisualLength)
				throw new ArgumentOutOfRangeException("splitVisualColumn", splitVisualColumn, "Value must be between " + (VisualColumn + 1) + " and " + (VisualColumn + VisualLength - 1));
			if (elements == null)
				throw new ArgumentNullException("elements");
			if (elements[elementIndex] != this)
				throw new ArgumentException("Invalid elementIndex - couldn't find this element at the index");
			int relativeSplitPos = splitVisualColumn - VisualColumn;
			VisualLineText splitPart = CreateInstance(DocumentLength - relativeSplitPos);
			SplitHelper(this, splitPart, splitVisualColumn, relativeSplitPos + RelativeTextOffset);
			elements.Insert(elementIndex + 1, splitPart);
		}

		/// <summary>
		/// Plain one-to-one shift, not clamped to the element: at column 4 and offset 4, offset 9
		/// gives column 9.
		/// </summary>
		public override int GetVisualColumn(int relativeTextOffset)
		{
			return this.VisualColumn + relativeTextOffset - this.RelativeTextOffset;
		}

		public override int GetRelativeOffset(int visualColumn)
		{
			return this.RelativeTextOffset + visualColumn - this.VisualColumn;
		}
	}

	/// <summary>
	/// An element drawn from a prepared FormattedText or TextLine.
	/// </summary>
	public class FormattedTextElement : VisualLineElement
	{
		/// <summary>
		/// Each constructor sets one of these three; a string is turned into textLine on the first
		/// CreateTextRun and then dropped.
		/// </summary>
		internal readonly FormattedText formattedText;
		internal string text;
		internal TextLine textLine;

		/// <summary>
		/// Takes one column however many document characters it stands for.
		/// </summary>
		public FormattedTextElement(string text, int documentLength)
			: base(1, documentLength)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			this.text = text;
		}

		public FormattedTextElement(TextLine text, int documentLength)
			: base(1, documentLength)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			this.textLine = text;
		}

		public FormattedTextElement(FormattedText text, int documentLength)
			: base(1, documentLength)
		{
			if (text == null)
				throw new ArgumentNullException("text");
			this.formattedText = text;
		}

		/// <summary>
		/// On the first call for an element made from a string, the text is formatted with the
		/// view's formatting mode and the run properties current at that time, and text is cleared;
		/// later calls reuse that TextLine, so property changes made after it no longer reformat
		/// it.
		/// </summary>
		public override TextRun CreateTextRun(int startVisualColumn, ITextRunConstructionContext context)
		{
			if (textLine == null && formattedText == null) {
				var formatter = TextFormatter.Create(TextOptions.GetTextFormattingMode(context.TextView));
				textLine = PrepareText(formatter, this.text, this.TextRunProperties);
				this.text = null;
			}
			return new FormattedTextRun(this, this.TextRunProperties);
		}

		/// <summary>
		/// The whole string is formatted from index 0 as one left-to-right line without wrapping,
		/// using the given properties for both the runs and the paragraph defaults.
		/// </summary>
		public static TextLine PrepareText(TextFormatter formatter, string text, TextRunProperties properties)
		{
			if (formatter == null)
				throw new ArgumentNullException("formatter");
			if (text == null)
				throw new ArgumentNullException("text");
			if (properties == null)
				throw new ArgumentNullException("properties");
			return formatter.FormatLine(
				new SimpleTextSource(text, properties),
				0,
				32000,
				new VisualLineTextParagraphProperties(properties),
				null);
		}
	}

	/// <summary>
	/// The run of a <see cref="FormattedTextElement"/>.
	/// </summary>
	public class FormattedTextRun : TextEmbeddedObject
	{
		readonly FormattedTextElement element;
		readonly TextRunProperties properties;

		public FormattedTextRun(FormattedTextElement element, TextRunProperties properties)
		{
			if (element == null)
				throw new ArgumentNullException("element");
			if (properties == null)
				throw new ArgumentNullException("properties");
			this.properties = properties;
			this.element = element;
		}

		public FormattedTextElement Element { get { return element; } }

		/// <summary>
		/// A line break may fall before or after the embedded object.
		/// </summary>
		public override LineBreakCondition BreakBefore { get { return LineBreakCondition.BreakPossible; } }

		public override LineBreakCondition BreakAfter { get { return LineBreakCondition.BreakPossible; } }

		/// <summary>
		/// The object's size comes from Format and not from any characters, so the buffer reference
		/// below is empty.
		/// </summary>
		public override bool HasFixedSize { get { return true; } }

		public override CharacterBufferReference CharacterBufferReference { get { return new CharacterBufferReference(); } }

		/// <summary>
		/// One for every FormattedTextElement, since their constructors pass a visual length of 1.
		/// </summary>
		public override int Length { get { return element.VisualLength; } }

		public override TextRunProperties Properties { get { return properties; } }

		/// <summary>
		/// Uses formattedText when the element holds one, otherwise the TextLine that CreateTextRun
		/// built before it made this run.
		/// </summary>
		public override TextEmbeddedObjectMetrics Format(double remainingParagraphWidth)
		{
			var formattedText = element.formattedText;
			if (formattedText != null) {
				return new TextEmbeddedObjectMetrics(formattedText.WidthIncludingTrailingWhitespace, formattedText.Height, formattedText.Baseline);
			} else {
				var text = element.textLine;
				return new TextEmbeddedObjectMetrics(text.WidthIncludingTrailingWhitespace, text.Height, text.Baseline);
			}
		}

		public override Rect ComputeBoundingBox(bool rightToLeft, bool sideways)
		{
			var formattedText = element.formattedText;
			if (formattedText != null) {
				return new Rect(0, 0, formattedText.WidthIncludingTrailingWhitespace, formattedText.Height);
			} else {
				var text = element.textLine;
				return new Rect(0, 0, text.WidthIncludingTrailingWhitespace, text.Height);
			}
		}

		/// <summary>
		/// The origin is moved up by the baseline, so the text's top-left corner lands where
		/// DrawText and TextLine.Draw draw from.
		/// </summary>
		public override void Draw(DrawingContext drawingContext, Point origin, bool rightToLeft, bool sideways)
		{
			if (element.formattedText != null) {
				origin.Y -= element.formattedText.Baseline;
				drawingContext.DrawText(element.formattedText, origin);
			} else {
				origin.Y -= element.textLine.Baseline;
				element.textLine.Draw(drawingContext, origin, InvertAxes.None);
			}
		}
	}

	/// <summary>
	/// Serves one string to the formatter as a single run: any index inside the string gets the
	/// rest of it, and any index at or past its end gets an end of paragraph. E.g. for "abc", index
	/// 1 gives a run of 2 characters and index 3 the paragraph end.
	/// </summary>
	sealed class SimpleTextSource : TextSource
	{
		readonly string text;
		readonly TextRunProperties properties;

		public SimpleTextSource(string text, TextRunProperties properties)
		{
			this.text = text;
			this.properties = properties;
		}

		public override TextRun GetTextRun(int textSourceCharacterIndex)
		{
			if (textSourceCharacterIndex < text.Length)
				return new TextCharacters(text, textSourceCharacterIndex, text.Length - textSourceCharacterIndex, properties);
			else
				return new TextEndOfParagraph(1);
		}

		public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex(int textSourceCharacterIndex)
		{
			throw new NotImplementedException();
		}

		public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText(int textSourceCharacterIndexLimit)
		{
			throw new NotImplementedException();
		}
	}

	/// <summary>
	/// Paragraph settings for PrepareText: left to right, left aligned, no wrapping, no indent and
	/// no marker.
	/// </summary>
	sealed class VisualLineTextParagraphProperties : TextParagraphProperties
	{
		readonly TextRunProperties defaultTextRunProperties;

		public VisualLineTextParagraphProperties(TextRunProperties defaultTextRunProperties)
		{
			this.defaultTextRunProperties = defaultTextRunProperties;
		}

		/// <summary>
		/// Tab stops every four em sizes: at 12 that is 48.
		/// </summary>
		public override double DefaultIncrementalTab { get { return 4 * defaultTextRunProperties.FontRenderingEmSize; } }
		public override FlowDirection FlowDirection { get { return FlowDirection.LeftToRight; } }
		public override TextAlignment TextAlignment { get { return TextAlignment.Left; } }
		/// <summary>
		/// NaN leaves the line height to the font.
		/// </summary>
		public override double LineHeight { get { return double.NaN; } }
		public override bool FirstLineInParagraph { get { return false; } }
		public override TextRunProperties DefaultTextRunProperties { get { return defaultTextRunProperties; } }
		public override TextWrapping TextWrapping { get { return TextWrapping.NoWrap; } }
		public override TextMarkerProperties TextMarkerProperties { get { return null; } }
		public override double Indent { get { return 0; } }
	}
}
