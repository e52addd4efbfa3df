/*
 * Supplies the margins beside the text view and a margin that draws line numbers. Setting TextView
 * moves the DocumentChanged subscription to the new view and then syncs the cached document, so
 * subclasses learn of both view and document switches through two overridable hooks.
 * LineNumberMargin listens weakly for the document's LineCount change to keep its width equal to
 * the widest number, and it redraws whenever the view's visual lines change. The typeface and font
 * size found in MeasureOverride are reused by OnRender, so rendering relies on a prior measure
 * pass.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// Base of the margins left of the text view; it follows the text view and its document.
	/// </summary>
	public abstract class AbstractMargin : FrameworkElement
	{
		public static readonly DependencyProperty ForegroundProperty =
			Control.ForegroundProperty.AddOwner(typeof(AbstractMargin));

		TextView textView;
		TextDocument document;

		public TextView TextView
		{
			get { return textView; }
			set
			{
				if (textView == value)
					return;
				TextView oldValue = textView;
				textView = value;
				OnTextViewChanged(oldValue, value);
			}
		}

		public TextDocument Document { get { return document; } }

		protected virtual void OnTextViewChanged(TextView oldTextView, TextView newTextView)
		{
			if (oldTextView != null)
				oldTextView.DocumentChanged -= TextViewDocumentChanged;
			if (newTextView != null)
				newTextView.DocumentChanged += TextViewDocumentChanged;
			// The handler ignores its arguments and reads the document from the current view, so
			// it can be called directly to sync right after a view switch.
			TextViewDocumentChanged(null, null);
		}

		void TextViewDocumentChanged(object sender, EventArgs e)
		{
			TextDocument newDocument = textView != null ? textView.Document : null;
			// A derived margin is only told when the document really changes, including to or from
			// null.
			if (document != newDocument) {
				TextDocument oldDocument = document;
				document = newDocument;
				OnDocumentChanged(oldDocument, newDocument);
			}
		}

		protected virtual void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
		{
		}
	}

	/// <summary>
	/// Shows the line numbers.
	/// </summary>
	public class LineNumberMargin : AbstractMargin, IWeakEventListener
	{
		/// <summary>
		/// These are set in MeasureOverride and read in OnRender.
		/// </summary>
		protected Typeface typeface;
		protected double emSize;
		/// <summary>
		/// The number of digits the margin is sized for. Because of the minimum in
		/// OnDocumentLineCountChanged, it is at least 2 once a view is attached.
		/// </summary>
		protected int maxLineNumberLength = 1;

		static LineNumberMargin()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(LineNumberMargin),
			                                         new FrameworkPropertyMetadata(typeof(LineNumberMargin)));
		}

		protected override Size MeasureOverride(Size availableSize)
		{
			typeface = this.CreateTypeface();
			emSize = (double)GetValue(TextBlock.FontSizeProperty);
			// The width is the width of the widest number with that many digits, for example
			// "9999" for 4 digits. The height is 0, so the margin's height comes from layout.
			FormattedText text = TextFormatterFactory.CreateFormattedText(
				this, new string('9', maxLineNumberLength), typeface, emSize, (Brush)GetValue(Control.ForegroundProperty));
			return new Size(text.Width, 0);
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			TextView textView = this.TextView;
			Size renderSize = this.RenderSize;
			if (textView != null && textView.VisualLinesValid) {
				var foreground = (Brush)GetValue(Control.ForegroundProperty);
				foreach (VisualLine line in textView.VisualLines) {
					int lineNumber = line.FirstDocumentLine.LineNumber;
					FormattedText text = TextFormatterFactory.CreateFormattedText(
						this, lineNumber.ToString(CultureInfo.CurrentCulture), typeface, emSize, foreground);
					double y = line.GetTextLineVisualYPosition(line.TextLines[0], VisualYPosition.TextTop);
					// Numbers are right-aligned, and subtracting the vertical offset turns
					// document coordinates into coordinates in the margin.
					drawingContext.DrawText(text, new Point(renderSize.Width - text.Width, y - textView.VerticalOffset));
				}
			}
		}

		protected override void OnTextViewChanged(TextView oldTextView, TextView newTextView)
		{
			if (oldTextView != null)
				oldTextView.VisualLinesChanged -= TextViewVisualLinesChanged;
			// The view's old subscription is removed before the base hook and the new one is added
			// after it, so the base can sync the document in between.
			base.OnTextViewChanged(oldTextView, newTextView);
			if (newTextView != null)
				newTextView.VisualLinesChanged += TextViewVisualLinesChanged;
			InvalidateVisual();
		}

		protected override void OnDocumentChanged(TextDocument oldDocument, TextDocument newDocument)
		{
			// The listener is weak, so a document that lives longer than the margin does not keep
			// the margin alive. The shown TextDocument raises "LineCount" only when the number of
			// lines changes.
			if (oldDocument != null)
				PropertyChangedEventManager.RemoveListener(oldDocument, this, "LineCount");
			base.OnDocumentChanged(oldDocument, newDocument);
			if (newDocument != null)
				PropertyChangedEventManager.AddListener(newDocument, this, "LineCount");
			// Called once even when only the view changed, so the width fits the new document at
			// once.
			OnDocumentLineCountChanged();
		}

		protected virtual bool ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			if (managerType == typeof(PropertyChangedEventManager)) {
				OnDocumentLineCountChanged();
				return true;
			}
			return false;
		}

		bool IWeakEventListener.ReceiveWeakEvent(Type managerType, object sender, EventArgs e)
		{
			return ReceiveWeakEvent(managerType, sender, e);
		}

		void OnDocumentLineCountChanged()
		{
			// With no document, one line is assumed. Example: 1234 lines give 4 digits, and 5
			// lines give 1 digit, raised to the minimum of 2.
			int documentLineCount = Document != null ? Document.LineCount : 1;
			int newLength = documentLineCount.ToString(CultureInfo.CurrentCulture).Length;
			if (newLength < 2)
				newLength = 2;
			// A new measure is requested only when the digit count changes, not on every edit.
			if (newLength != maxLineNumberLength) {
				maxLineNumberLength = newLength;
				InvalidateMeasure();
			}
		}

		void TextViewVisualLinesChanged(object sender, EventArgs e)
		{
			InvalidateVisual();
		}
	}
}
