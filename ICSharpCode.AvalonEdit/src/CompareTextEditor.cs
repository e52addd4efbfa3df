using System.Collections.Generic;
using System.Windows.Media;
using System;
using AlbeTix.APLEditor;
using System.Windows;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;
using AlbeTix.AplKeyboardTools;
using AlbeTix.DiffMatchPatchText;
using System.Linq;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// Describes how one line differs between the original and the edited text, with
	/// character-level diffs in TxtDiffs.
	/// </summary>
	public class AplCodeCompare
	{
		/// <summary>
		/// With this constructor, MaxTextLines stays 0 and TxtDiffs stays empty until set.
		/// </summary>
		public AplCodeCompare() { }

		public AplCodeCompare(int OLineNumber, AplAEDocLineChangeType AEDocLineChange, int MLineNumber, List<TxtDiff> txtdiffs, int originalLineTextLength, int editedLineTextLength)
		{
			this.OriginalLineNumber = OLineNumber;
			this.AplAEDocLineChange = AEDocLineChange;
			this.ModifiedLineNumber = MLineNumber;
			this.TxtDiffs = txtdiffs;
			this.OriginalLineTextLength = originalLineTextLength;
			this.EditedLineTextLength = editedLineTextLength;
			// Counts 9600-character blocks in the longer side. For lengths 100 and 19201:
			// 19201/9600 ≈ 2.0001, which rounds up to 3. Two zero lengths give 0.
			this.MaxTextLines = (int)Math.Ceiling(Math.Max(OriginalLineTextLength, EditedLineTextLength) / (double)MaxLineTextLength);

		}

		public int OriginalLineNumber { get; set; }
		public AplAEDocLineChangeType AplAEDocLineChange { get; set; }
		public int ModifiedLineNumber { get; set; }
		public List<TxtDiff> TxtDiffs = new List<TxtDiff>();
		public int OriginalLineTextLength { get; set; }
		public int EditedLineTextLength { get; set; }
		public int MaxTextLines { get; set; }
		private const int MaxLineTextLength = 9600;
		/// <summary>
		/// The length setters do not recompute MaxTextLines, so call this after changing either
		/// length.
		/// </summary>
		public void UpdateMaxTextLines()
		{
			this.MaxTextLines = (int)Math.Ceiling(Math.Max(OriginalLineTextLength, EditedLineTextLength) / (double)MaxLineTextLength);
		}


		public enum AplAEDocLineChangeType
		{
			None,
			Deleted,
			Inserted,
			Modified
		}
	}
    /// <summary>
    /// Draws line numbers for a compare view, taking brushes, comparisons and caret line from the
    /// given editor.
    /// </summary>
    internal class CompareLineNumberMargin : LineNumberMargin, System.Windows.IWeakEventListener
	{
		private readonly TextEditor _CompareAETE;
		static CompareLineNumberMargin()
		{
			DefaultStyleKeyProperty.OverrideMetadata(
			typeof(CompareLineNumberMargin),
			new FrameworkPropertyMetadata(typeof(CompareLineNumberMargin)));
		}

		public CompareLineNumberMargin(TextEditor compare)
		{
			_CompareAETE = compare;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			var textView = this.TextView;
			int lines = 1;
			// With no comparisons, the margin draws nothing at all.
			if (_CompareAETE == null || _CompareAETE.CodeComparisons == null || _CompareAETE.CodeComparisons.Count == 0)
			{
				return;
			}

			if (textView != null && textView.VisualLinesValid)
			{
				Brush foreground = _CompareAETE.LineNumbersForeground;
				Brush background = _CompareAETE.LineNumbersBackground;
				foreach (VisualLine line in textView.VisualLines)
				{
					// The shown number is one less than the document line, so the first line shows
					// 0.
					int lineNumber = line.FirstDocumentLine.LineNumber - 1;
					string text = lineNumber.ToString(System.Globalization.CultureInfo.CurrentCulture);
					// A wrapped line has several text lines, and the box height covers all of
					// them.
					lines = line.TextLines.Count;
					if (text.Length > 0)
					{
						double y = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
						// On the caret line, text uses the background brush, but only when more
						// than one visual line is visible.
						var txt = TextFormatterFactory.CreateFormattedText(
							this,
							text,
							this.typeface,
                                    this.emSize,
							line.FirstDocumentLine.LineNumber == _CompareAETE.TextArea.Caret.Line && textView.VisualLines.Count > 1 ? background : foreground);

						if (_CompareAETE.TextArea.TextView.APL64ReverseColorLineNumber)
						{
							drawingContext.DrawRectangle(line.FirstDocumentLine.LineNumber == _CompareAETE.TextArea.Caret.Line && textView.VisualLines.Count > 1 ? foreground : background,
							new Pen(line.FirstDocumentLine.LineNumber == _CompareAETE.TextArea.Caret.Line && textView.VisualLines.Count > 1 ? foreground : background, 3),
							new Rect(0, y - textView.VerticalOffset, this.RenderSize.Width, line.Height * lines));
						}
						else
						{
							drawingContext.DrawRectangle(background,
							new Pen(foreground, 3),
							new Rect(0, y - textView.VerticalOffset, this.RenderSize.Width, line.Height * lines));
						}
						if (_CompareAETE.TextArea.TextView.APL64ReverseColorLineNumber)
						drawingContext.DrawRectangle(line.FirstDocumentLine.LineNumber == _CompareAETE.TextArea.Caret.Line && textView.VisualLines.Count > 1 ? foreground : background,
							new Pen(line.FirstDocumentLine.LineNumber == _CompareAETE.TextArea.Caret.Line && textView.VisualLines.Count > 1 ? foreground : background, 3),
							new Rect(0, y - textView.VerticalOffset, this.RenderSize.Width, line.Height * lines));
						// For negative counts, text goes Height - Height/|n| below the line top. With height 20
						// and n = -4, that is 15 below the top.
						if (line.NumImaginaryLines < 0)
						{
							drawingContext.DrawText(txt, new Point(Math.Max(0, this.RenderSize.Width - txt.Width), y - textView.VerticalOffset + line.Height - line.Height / Math.Abs(line.NumImaginaryLines)));
						}
						else
						{
							drawingContext.DrawText(txt, new Point(Math.Max(0, this.RenderSize.Width - txt.Width), y - textView.VerticalOffset));
						}
					}
				}
			}
		}

	}
}
