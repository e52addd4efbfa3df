/*
 * Editor control that hosts a TextArea inside a ScrollViewer, its one visual child, which it
 * measures and arranges directly. Document, options, caret and read-only state are passed through
 * to the text area. Syntax highlighting is stored as a definition plus a colorizer attached to the
 * text area's view; setting the definition, or setting the document while a colorizer exists,
 * rebuilds it.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// The editor control: a text area inside a scroll viewer, with the document, the options and
	/// the syntax highlighting.
	/// </summary>
	public class TextEditor : Control
	{
		readonly TextArea textArea;
		readonly ScrollViewer scrollViewer;
		/// <summary>
		/// Null while no highlighting is set or no document was present when it was set.
		/// </summary>
		HighlightingColorizer colorizer;
		IHighlightingDefinition syntaxHighlighting;

		public static readonly DependencyProperty IsReadOnlyProperty =
			DependencyProperty.Register("IsReadOnly", typeof(bool), typeof(TextEditor),
			                            new FrameworkPropertyMetadata(false, OnIsReadOnlyChanged));

		public TextEditor()
			: this(new TextArea())
		{
		}

		/// <summary>
		/// The document is assigned last; colorizer is still null then, so no highlighting is built
		/// during construction.
		/// </summary>
		protected TextEditor(TextArea textArea)
		{
			if (textArea == null)
				throw new ArgumentNullException("textArea");
			this.textArea = textArea;
			scrollViewer = new ScrollViewer {
				HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
				VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
				Content = textArea
			};
			AddVisualChild(scrollViewer);
			CodeComparisons = new List<AplCodeCompare>();
			LineNumbersForeground = Brushes.Gray;
			LineNumbersBackground = Brushes.White;
			this.Document = new TextDocument();
		}

		public TextArea TextArea { get { return textArea; } }

		public ScrollViewer ScrollViewer { get { return scrollViewer; } }

		public TextDocument Document
		{
			get { return textArea.Document; }
			set
			{
				// The text area takes the new document before the colorizer is rebuilt for it.
				textArea.Document = value;
				if (colorizer != null) {
					// The highlighter belongs to one document.
					SetSyntaxHighlighting(syntaxHighlighting);
				}
			}
		}

		public TextEditorOptions Options
		{
			get { return textArea.Options; }
			set { textArea.Options = value; }
		}

		public string Text
		{
			get { return Document != null ? Document.Text : string.Empty; }
			set
			{
				// With no document, a new one is made; a null value becomes an empty text.
				TextDocument document = this.Document ?? (this.Document = new TextDocument());
				document.Text = value ?? string.Empty;
				// The caret and selection are reset because positions from the old text may not
				// fit the new one.
				textArea.Caret.Offset = 0;
				textArea.ClearSelection();
			}
		}

		public int CaretOffset
		{
			get { return textArea.Caret.Offset; }
			set { textArea.Caret.Offset = value; }
		}

		public bool IsReadOnly
		{
			get { return (bool)GetValue(IsReadOnlyProperty); }
			set { SetValue(IsReadOnlyProperty, value); }
		}

		/// <summary>
		/// Passes the new value to the text area and, when an automation peer exists, reports the
		/// change to it.
		/// </summary>
		static void OnIsReadOnlyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			TextEditor editor = (TextEditor)d;
			editor.textArea.IsReadOnly = (bool)e.NewValue;
			var peer = UIElementAutomationPeer.FromElement(editor) as TextEditorAutomationPeer;
			if (peer != null)
				peer.RaiseIsReadOnlyChanged((bool)e.OldValue, (bool)e.NewValue);
		}

		/// <summary>
		/// The highlighting of the document; setting it puts a colorizer for it into the view.
		/// </summary>
		public IHighlightingDefinition SyntaxHighlighting
		{
			get { return syntaxHighlighting; }
			set { SetSyntaxHighlighting(value); }
		}

		/// <summary>
		/// The old colorizer is removed and detached before a new one is made. Null only removes; a
		/// definition set while Document is null is stored without a colorizer. Inserting at index
		/// 0 puts the colorizer ahead of the other line transformers.
		/// </summary>
		void SetSyntaxHighlighting(IHighlightingDefinition value)
		{
			if (colorizer != null) {
				textArea.TextView.LineTransformers.Remove(colorizer);
				colorizer.Detach(textArea.TextView);
				colorizer = null;
			}
			syntaxHighlighting = value;
			if (value != null && Document != null) {
				colorizer = new HighlightingColorizer(value);
				colorizer.Attach(textArea.TextView);
				textArea.TextView.LineTransformers.Insert(0, colorizer);
			}
		}

		/// <summary>
		/// The line comparisons of a compare view.
		/// </summary>
		public List<AplCodeCompare> CodeComparisons { get; set; }

		public Brush LineNumbersForeground { get; set; }

		public Brush LineNumbersBackground { get; set; }

		protected override AutomationPeer OnCreateAutomationPeer()
		{
			return new TextEditorAutomationPeer(this);
		}

		protected override int VisualChildrenCount { get { return 1; } }

		/// <summary>
		/// The scroll viewer is returned for any index, since the count is 1.
		/// </summary>
		protected override Visual GetVisualChild(int index)
		{
			return scrollViewer;
		}

		/// <summary>
		/// The control's size is just what the scroll viewer asks for and gets.
		/// </summary>
		protected override Size MeasureOverride(Size constraint)
		{
			scrollViewer.Measure(constraint);
			return scrollViewer.DesiredSize;
		}

		protected override Size ArrangeOverride(Size arrangeBounds)
		{
			scrollViewer.Arrange(new Rect(arrangeBounds));
			return arrangeBounds;
		}
	}
}
