using System;
using System.Windows;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// The caret of a text area: a position in the document that follows the edits.
	/// </summary>
	public sealed class Caret
	{
		readonly TextArea textArea;
		TextViewPosition position = new TextViewPosition(1, 1, -1);
		int offsetBeforeChange = -1;

		internal Caret(TextArea textArea)
		{
			this.textArea = textArea;
			DesiredXPos = double.NaN;
		}

		public event EventHandler PositionChanged;

		/// <summary>
		/// The caret position; the line and column are clamped to the document, the visual column
		/// may lie past the line end only with virtual space.
		/// </summary>
		public TextViewPosition Position
		{
			get { return position; }
			set
			{
				TextViewPosition validated = Validate(value);
				if (position != validated) {
					position = validated;
					RaisePositionChanged();
				}
			}
		}

		TextViewPosition Validate(TextViewPosition value)
		{
			TextDocument document = textArea.Document;
			if (document == null)
				return value;
			int line = Math.Max(1, Math.Min(value.Line, document.LineCount));
			DocumentLine docLine = document.GetLineByNumber(line);
			int column = Math.Max(1, Math.Min(value.Column, docLine.Length + 1));
			int visualColumn = value.VisualColumn;
			if (visualColumn >= 0 && !(textArea.Options.EnableVirtualSpace || textArea.Selection is RectangleSelection))
				visualColumn = Math.Min(visualColumn, docLine.Length);
			if (visualColumn >= 0 && visualColumn < column - 1)
				visualColumn = column - 1;
			return new TextViewPosition(line, column, visualColumn);
		}

		public TextLocation Location
		{
			get { return position.Location; }
			set { this.Position = new TextViewPosition(value); }
		}

		public int Line
		{
			get { return position.Line; }
			set { this.Position = new TextViewPosition(value, position.Column); }
		}

		public int Column
		{
			get { return position.Column; }
			set { this.Position = new TextViewPosition(position.Line, value); }
		}

		public int VisualColumn
		{
			get { return position.VisualColumn; }
			set { this.Position = new TextViewPosition(position.Line, position.Column, value); }
		}

		public int Offset
		{
			get
			{
				TextDocument document = textArea.Document;
				if (document == null)
					return 0;
				return document.GetOffset(Validate(position).Location);
			}
			set
			{
				TextDocument document = textArea.Document;
				if (document != null)
					this.Position = new TextViewPosition(document.GetLocation(Math.Max(0, Math.Min(value, document.TextLength))));
			}
		}

		/// <summary>
		/// The x position vertical moves try to keep; NaN when not set.
		/// </summary>
		public double DesiredXPos { get; set; }

		internal void OnDocumentChanging()
		{
			offsetBeforeChange = Offset;
		}

		internal void OnDocumentChanged(DocumentChangeEventArgs e)
		{
			if (offsetBeforeChange < 0)
				return;
			int newOffset = e.GetNewOffset(offsetBeforeChange, AnchorMovementType.Default);
			offsetBeforeChange = -1;
			TextViewPosition newPosition = new TextViewPosition(textArea.Document.GetLocation(newOffset));
			if (newPosition != position) {
				position = newPosition;
				RaisePositionChanged();
			}
		}

		void RaisePositionChanged()
		{
			textArea.TextView.InvalidateLayer(KnownLayer.Caret);
			if (PositionChanged != null)
				PositionChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The caret rectangle, relative to the top of the document.
		/// </summary>
		internal Rect CalculateCaretRectangle()
		{
			TextView textView = textArea.TextView;
			if (textView.Document == null)
				return Rect.Empty;
			Point top = textView.GetVisualPosition(position, VisualYPosition.LineTop);
			Point bottom = textView.GetVisualPosition(position, VisualYPosition.LineBottom);
			return new Rect(top.X, top.Y, SystemParameters.CaretWidth, bottom.Y - top.Y);
		}

		public void BringCaretToView()
		{
			BringCaretToView(0);
		}

		/// <summary>
		/// Scrolls so that the caret, with the border around it, is visible.
		/// </summary>
		public void BringCaretToView(double border)
		{
			Rect caretRectangle = CalculateCaretRectangle();
			if (!caretRectangle.IsEmpty) {
				caretRectangle.Inflate(border, border);
				textArea.TextView.BringIntoView(caretRectangle);
			}
		}
	}
}
