/*
 * Builds and draws the text of a TextDocument. A Redraw (from a document edit, a new document, a
 * change to the generator or transformer lists, or a bookmark toggle) marks the visual lines
 * invalid and invalidates measure. The next MeasureOverride then rebuilds every line in
 * BuildVisualLines, stacking them from y 0 and recording the widest text line. The layers are
 * visual children drawn back to front: Layer and TextLayer call back into RenderBackground and
 * RenderText, and the view itself paints the Background renderers plus a transparent hit-test
 * rectangle. Position queries and mouse handling map between y positions, visual lines and
 * document positions through the built list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Design;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.TextFormatting;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit.Rendering
{
	/// <summary>
	/// Shows a document: every line is built into a visual line (elements from the generators,
	/// changed by the transformers) and drawn in layers. The view is as large as the whole
	/// document, so a surrounding ScrollViewer scrolls it and the scroll offset here stays 0.
	/// </summary>
	public class TextView : FrameworkElement, IServiceProvider
	{
		TextDocument document;
		readonly ObservableCollection<UIElement> layers = new ObservableCollection<UIElement>();
		readonly ObservableCollection<VisualLineElementGenerator> elementGenerators = new ObservableCollection<VisualLineElementGenerator>();
		readonly ObservableCollection<IVisualLineTransformer> lineTransformers = new ObservableCollection<IVisualLineTransformer>();
		readonly ObservableCollection<IBackgroundRenderer> backgroundRenderers = new ObservableCollection<IBackgroundRenderer>();
		readonly ServiceContainer services = new ServiceContainer();
		/// <summary>
		/// One built visual line per run of shown document lines, from the first document line to
		/// the last, not only those on screen; each build replaces the whole list.
		/// </summary>
		List<VisualLine> visibleVisualLines = new List<VisualLine>();
		/// <summary>
		/// Created on the first build with the formatting mode read at that time, then reused by
		/// every later build.
		/// </summary>
		TextFormatter formatter;
		/// <summary>
		/// Width of the widest text line of the last build, trailing whitespace included;
		/// MeasureOverride reads it.
		/// </summary>
		double documentWidth;
		/// <summary>
		/// False from Redraw until BuildVisualLines finishes; VisualLines, GetVisualLine and the
		/// render methods check it.
		/// </summary>
		bool visualLinesValid;

		public TextView()
		{
			// Registers the view as a service of its own container, so code holding only the
			// container can find the view.
			services.AddService(typeof(TextView), this);
			// The handler is attached before the built-in layers are added below, so each of them
			// becomes a visual child.
			layers.CollectionChanged += Layers_CollectionChanged;
			// Generators and transformers shape the lines, so a change to them needs a full
			// rebuild; background renderers only draw, so a repaint is enough for them.
			elementGenerators.CollectionChanged += delegate { Redraw(); };
			lineTransformers.CollectionChanged += delegate { Redraw(); };
			backgroundRenderers.CollectionChanged += delegate { InvalidateLayers(); };
			// The order is back to front: selection under the text, caret above it.
			layers.Add(new Layer(this, KnownLayer.Selection));
			layers.Add(new TextLayer(this));
			layers.Add(new Layer(this, KnownLayer.Caret));
			this.Options = new TextEditorOptions();
			FocusVisualStyle = null;
		}

		#region Document
		public TextDocument Document
		{
			get { return document; }
			set
			{
				// Assigning the same document does nothing and raises no event.
				if (document == value)
					return;
				TextDocument oldValue = document;
				// Moving the Changed subscription means edits in the previous document no longer
				// cause redraws here.
				if (oldValue != null)
					oldValue.Changed -= Document_Changed;
				document = value;
				if (document != null)
					document.Changed += Document_Changed;
				Redraw();
				if (DocumentChanged != null)
					DocumentChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler DocumentChanged;

		/// <summary>
		/// Any edit rebuilds every visual line, not only the changed ones.
		/// </summary>
		void Document_Changed(object sender, DocumentChangeEventArgs e)
		{
			Redraw();
		}

		public TextEditorOptions Options { get; set; }
		#endregion

		#region Services and extensions
		public ServiceContainer Services { get { return services; } }

		public object GetService(Type serviceType)
		{
			return services.GetService(serviceType);
		}

		public IList<VisualLineElementGenerator> ElementGenerators { get { return elementGenerators; } }

		public IList<IVisualLineTransformer> LineTransformers { get { return lineTransformers; } }

		public IList<IBackgroundRenderer> BackgroundRenderers { get { return backgroundRenderers; } }

		/// <summary>
		/// The layers drawn over the text view, from back to front.
		/// </summary>
		public IList<UIElement> Layers { get { return layers; } }

		/// <summary>
		/// Keeps the visual children in step with the list so GetVisualChild can index the list
		/// directly; a Replace supplies both old and new items.
		/// </summary>
		void Layers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null)
				foreach (UIElement layer in e.OldItems)
					RemoveVisualChild(layer);
			if (e.NewItems != null)
				foreach (UIElement layer in e.NewItems)
					AddVisualChild(layer);
			InvalidateMeasure();
		}

		protected override int VisualChildrenCount { get { return layers.Count; } }

		protected override Visual GetVisualChild(int index)
		{
			return layers[index];
		}
		#endregion

		#region Visual lines
		public event EventHandler VisualLinesChanged;

		public event EventHandler ScrollOffsetChanged;

		public bool VisualLinesValid { get { return visualLinesValid; } }

		public ReadOnlyCollection<VisualLine> VisualLines
		{
			get
			{
				// Throws instead of building; callers check VisualLinesValid or call
				// EnsureVisualLines first.
				if (!visualLinesValid)
					throw new VisualLinesInvalidException();
				return visibleVisualLines.AsReadOnly();
			}
		}

		/// <summary>
		/// Drops the built lines; they are built again at the next layout.
		/// </summary>
		public void Redraw()
		{
			visualLinesValid = false;
			// Invalidating measure makes layout call MeasureOverride, whose EnsureVisualLines does
			// the actual rebuild.
			InvalidateMeasure();
			InvalidateLayers();
		}

		void InvalidateLayers()
		{
			InvalidateVisual();
			foreach (var layer in layers)
				layer.InvalidateVisual();
		}

		public void InvalidateLayer(KnownLayer knownLayer)
		{
			// Only layers of the Layer type are matched; Background has no layer of its own and is
			// drawn by the view's OnRender, so for it the view itself repaints.
			foreach (var layer in layers.OfType<Layer>()) {
				if (layer.KnownLayer == knownLayer)
					layer.InvalidateVisual();
			}
			if (knownLayer == KnownLayer.Background)
				InvalidateVisual();
		}

		public void EnsureVisualLines()
		{
			if (!visualLinesValid)
				BuildVisualLines();
		}

		/// <summary>
		/// Font size and foreground are read from TextBlock's attached properties on this view, so
		/// values set on the view or inherited by it are used.
		/// </summary>
		TextRunProperties CreateGlobalTextRunProperties()
		{
			var p = new GlobalTextRunProperties();
			p.typeface = this.CreateTypeface();
			p.fontRenderingEmSize = TextBlock.GetFontSize(this);
			p.foregroundBrush = (Brush)GetValue(TextBlock.ForegroundProperty);
			p.cultureInfo = System.Globalization.CultureInfo.CurrentCulture;
			return p;
		}

		/// <summary>
		/// Builds the whole list synchronously and raises VisualLinesChanged only after marking it
		/// valid, so handlers may read VisualLines. With no document the list is empty and the
		/// width 0.
		/// </summary>
		void BuildVisualLines()
		{
			var lines = new List<VisualLine>();
			documentWidth = 0;
			if (document != null) {
				if (formatter == null)
					formatter = TextFormatter.Create(TextOptions.GetTextFormattingMode(this));
				var globalProperties = CreateGlobalTextRunProperties();
				var paragraphProperties = new VisualLineTextParagraphProperties(globalProperties);
				// Only generators implementing IBuiltinElementGenerator get the current options,
				// once per build.
				foreach (var g in elementGenerators.OfType<IBuiltinElementGenerator>())
					g.FetchOptions(this.Options);
				double top = 0;
				var foldingManager = services.GetService(typeof(Folding.FoldingManager)) as Folding.FoldingManager;
				for (int lineIndex = 0; lineIndex < document.LineCount; lineIndex++) {
					DocumentLine documentLine = document.Lines[lineIndex];
					var visualLine = new VisualLine(this, documentLine);
					visualLine.LastDocumentLine = GetLastLineOfFoldedRun(foldingManager, documentLine);
					lineIndex = visualLine.LastDocumentLine.LineNumber - 1;
					var context = new RunConstructionContext(this, visualLine, globalProperties);
					// ToArray gives each line a snapshot of the two lists.
					visualLine.ConstructVisualElements(context, elementGenerators.ToArray());
					visualLine.RunTransformers(context, lineTransformers.ToArray());
					var textSource = new VisualLineTextSource(visualLine, context);
					var textLines = new List<TextLine>();
					int textOffset = 0;
					// Formats text lines until the visual length is used up; the test comes after
					// formatting, so a line of visual length 0 still gets one text line.
					while (true) {
						TextLine textLine = formatter.FormatLine(textSource, textOffset, 32000, paragraphProperties, null);
						textLines.Add(textLine);
						textOffset += textLine.Length;
						if (textOffset >= visualLine.VisualLength)
							break;
					}
					visualLine.SetTextLines(textLines);
					// Lines stack without gaps: each top is the sum of the heights above it, so
					// heights 15 and 30 put the third line at 45.
					visualLine.VisualTop = top;
					top += visualLine.Height;
					foreach (var tl in textLines)
						documentWidth = Math.Max(documentWidth, tl.WidthIncludingTrailingWhitespace);
					lines.Add(visualLine);
				}
			}
			visibleVisualLines = lines;
			visualLinesValid = true;
			if (VisualLinesChanged != null)
				VisualLinesChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// The last line shown together with the line: folded sections starting on the shown text
		/// hide everything up to their end.
		/// </summary>
		DocumentLine GetLastLineOfFoldedRun(Folding.FoldingManager foldingManager, DocumentLine firstLine)
		{
			DocumentLine last = firstLine;
			if (foldingManager == null)
				return last;
			bool extended = true;
			while (extended) {
				extended = false;
				foreach (var section in foldingManager.AllFoldings) {
					if (section.IsFolded && section.StartOffset >= firstLine.Offset && section.StartOffset <= last.EndOffset && section.EndOffset > last.EndOffset) {
						last = document.GetLineByOffset(section.EndOffset);
						extended = true;
					}
				}
			}
			return last;
		}

		public double DocumentHeight
		{
			get
			{
				EnsureVisualLines();
				// Bottom of the last line, or 0 with no lines; reading it may trigger a full
				// build.
				return visibleVisualLines.Count == 0 ? 0 : visibleVisualLines[visibleVisualLines.Count - 1].VisualTop + visibleVisualLines[visibleVisualLines.Count - 1].Height;
			}
		}

		/// <summary>
		/// Width of a wide space, used for columns in virtual space after the line end.
		/// </summary>
		public double WideSpaceWidth
		{
			get
			{
				// Measured anew on every read by formatting a one-character string for this view.
				var text = TextFormatterFactory.CreateFormattedText(this, "x", null, null, null);
				return text.WidthIncludingTrailingWhitespace;
			}
		}

		public double DefaultLineHeight
		{
			get
			{
				var text = TextFormatterFactory.CreateFormattedText(this, "x", null, null, null);
				return text.Height;
			}
		}

		/// <summary>
		/// The built line of the document line, or null.
		/// </summary>
		public VisualLine GetVisualLine(int documentLineNumber)
		{
			// Unlike the other queries this does not build; it also matches only a line that
			// starts a visual line, so a line hidden inside a fold gives null.
			if (!visualLinesValid)
				return null;
			foreach (VisualLine visualLine in visibleVisualLines) {
				if (visualLine.FirstDocumentLine.LineNumber == documentLineNumber)
					return visualLine;
			}
			return null;
		}

		/// <summary>
		/// The built line at the y position (relative to the top of the document), or null.
		/// </summary>
		public VisualLine GetVisualLineFromVisualTop(double visualTop)
		{
			EnsureVisualLines();
			foreach (VisualLine vl in visibleVisualLines) {
				// In order, the first line with VisualTop <= y < VisualTop + Height wins; a
				// negative y or one past the bottom gives null.
				if (visualTop < vl.VisualTop)
					continue;
				if (visualTop < vl.VisualTop + vl.Height)
					return vl;
			}
			return null;
		}

		/// <summary>
		/// The document line at the y position; above the first line gives the first, below the
		/// last line gives the last.
		/// </summary>
		public DocumentLine GetDocumentLineByVisualTop(double visualTop)
		{
			if (document == null)
				return null;
			EnsureVisualLines();
			if (visibleVisualLines.Count == 0)
				return document.GetLineByNumber(1);
			VisualLine vl = GetVisualLineFromVisualTop(visualTop);
			if (vl != null)
				return vl.FirstDocumentLine;
			// Lines touch, so a miss means above the first or below the last; below gives the last
			// document line of the final visual line, which may lie inside a fold.
			return visualTop < 0 ? visibleVisualLines[0].FirstDocumentLine : visibleVisualLines[visibleVisualLines.Count - 1].LastDocumentLine;
		}

		/// <summary>
		/// The point of a position, relative to the top of the document.
		/// </summary>
		public Point GetVisualPosition(TextViewPosition position, VisualYPosition yPositionMode)
		{
			EnsureVisualLines();
			if (document == null)
				throw new InvalidOperationException("There is no document assigned to the TextView");
			// Line numbers out of range are clamped to the first or last line.
			DocumentLine documentLine = document.GetLineByNumber(Math.Max(1, Math.Min(position.Line, document.LineCount)));
			VisualLine visualLine = GetVisualLine(documentLine.LineNumber);
			if (visualLine == null)
				return new Point(0, 0);
			int visualColumn = position.VisualColumn;
			// A negative visual column means the 1-based text column is used: Column 5 on a line
			// at offset 100 gives offset 104, clamped to the line's length, and then relative to
			// the visual line's start.
			if (visualColumn < 0) {
				int offset = documentLine.Offset + Math.Max(0, Math.Min(position.Column - 1, documentLine.Length));
				visualColumn = visualLine.GetVisualColumn(offset - visualLine.FirstDocumentLine.Offset);
			}
			return visualLine.GetVisualPosition(visualColumn, yPositionMode);
		}

		/// <summary>
		/// The position under the point (relative to the top of the document), or null.
		/// </summary>
		public TextViewPosition? GetPosition(Point visualPosition, bool allowVirtualSpace)
		{
			// No clamping here: a point above or below all lines yields null.
			VisualLine line = GetVisualLineFromVisualTop(visualPosition.Y);
			if (line == null)
				return null;
			int visualColumn = line.GetVisualColumn(visualPosition, allowVirtualSpace);
			// The visual column goes back to an offset in the run and then to a document location;
			// a column in virtual space maps to the line end but is kept as the visual column.
			int documentOffset = line.GetRelativeOffset(visualColumn) + line.FirstDocumentLine.Offset;
			return new TextViewPosition(document.GetLocation(documentOffset), visualColumn);
		}

		public Vector ScrollOffset { get { return new Vector(0, 0); } }

		public double VerticalOffset { get { return ScrollOffset.Y; } }

		public double HorizontalOffset { get { return ScrollOffset.X; } }
		#endregion

		#region Layout and drawing
		protected override Size MeasureOverride(Size availableSize)
		{
			EnsureVisualLines();
			// Width leaves room for one wide-space column past the widest line; height is at least
			// one default line, so an empty document still gets a row.
			var size = new Size(documentWidth + WideSpaceWidth, Math.Max(DocumentHeight, DefaultLineHeight));
			foreach (var layer in layers)
				layer.Measure(size);
			return size;
		}

		protected override Size ArrangeOverride(Size finalSize)
		{
			EnsureVisualLines();
			// Every layer covers the whole view from the origin.
			foreach (var layer in layers)
				layer.Arrange(new Rect(new Point(0, 0), finalSize));
			return finalSize;
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			// Makes the whole area hit-testable.
			drawingContext.DrawRectangle(Brushes.Transparent, null, new Rect(RenderSize));
			// Background renderers lie under every layer, because the view draws before its
			// children.
			RenderBackground(drawingContext, KnownLayer.Background);
		}

		/// <summary>
		/// Draws the background renderers of the layer.
		/// </summary>
		public void RenderBackground(DrawingContext drawingContext, KnownLayer layer)
		{
			// Draws nothing while the lines are invalid, between a Redraw and the next build.
			if (!visualLinesValid)
				return;
			foreach (IBackgroundRenderer bg in backgroundRenderers) {
				if (bg.Layer == layer)
					bg.Draw(this, drawingContext);
			}
		}

		internal void RenderText(DrawingContext drawingContext)
		{
			if (!visualLinesValid)
				return;
			foreach (VisualLine visualLine in visibleVisualLines) {
				// Text lines of one visual line are drawn below each other, each advancing y by
				// its height.
				double y = visualLine.VisualTop - VerticalOffset;
				foreach (TextLine textLine in visualLine.TextLines) {
					textLine.Draw(drawingContext, new Point(-HorizontalOffset, y), InvertAxes.None);
					y += textLine.Height;
				}
			}
		}
		#endregion

		#region Mouse
		/// <summary>
		/// The point is taken in view coordinates and shifted by the vertical offset into document
		/// coordinates.
		/// </summary>
		VisualLineElement GetElementFromMousePosition(MouseEventArgs e)
		{
			if (!visualLinesValid)
				return null;
			Point pos = e.GetPosition(this);
			pos.Y += VerticalOffset;
			VisualLine vl = GetVisualLineFromVisualTop(pos.Y);
			if (vl == null)
				return null;
			TextLine textLine = vl.GetTextLineByVisualYPosition(pos.Y);
			CharacterHit hit = textLine.GetCharacterHitFromDistance(pos.X);
			// A point past the end of the text line hits nothing, so the empty area after a line
			// does not reach its last element.
			if (pos.X > textLine.WidthIncludingTrailingWhitespace)
				return null;
			return vl.GetElementAtVisualColumn(hit.FirstCharacterIndex);
		}

		protected override void OnQueryCursor(QueryCursorEventArgs e)
		{
			// The element under the mouse may set the cursor; elsewhere the event is left as it
			// is.
			VisualLineElement element = GetElementFromMousePosition(e);
			if (element != null)
				element.OnQueryCursor(e);
		}

		protected override void OnMouseDown(MouseButtonEventArgs e)
		{
			// The base handlers run first, and the element sees only events they left unhandled.
			base.OnMouseDown(e);
			if (!e.Handled) {
				VisualLineElement element = GetElementFromMousePosition(e);
				if (element != null)
					element.OnMouseDown(e);
			}
		}

		protected override void OnMouseUp(MouseButtonEventArgs e)
		{
			base.OnMouseUp(e);
			if (!e.Handled) {
				VisualLineElement element = GetElementFromMousePosition(e);
				if (element != null)
					element.OnMouseUp(e);
			}
		}
		#endregion

		#region Line marks
		/// <summary>
		/// Sets or clears the bookmark flag of the line and redraws.
		/// </summary>
		public void ToggleBookmark(int lineNumber)
		{
			// A missing document and out-of-range numbers are ignored.
			if (document == null || lineNumber < 1 || lineNumber > document.LineCount)
				return;
			DocumentLine line = document.GetLineByNumber(lineNumber);
			line.IsBookmark = !line.IsBookmark;
			// The flag is stored on the document line; the rebuild lets the view show the change.
			Redraw();
		}

		/// <summary>
		/// Whether a compare view draws the line numbers in reverse colours.
		/// </summary>
		public bool APL64ReverseColorLineNumber { get; set; }
		#endregion

		/// <summary>
		/// Handed to generators and transformers while one visual line is built, giving them the
		/// view, that line and the run properties shared by the build.
		/// </summary>
		sealed class RunConstructionContext : ITextRunConstructionContext
		{
			readonly TextView textView;
			readonly VisualLine visualLine;
			readonly TextRunProperties globalTextRunProperties;

			public RunConstructionContext(TextView textView, VisualLine visualLine, TextRunProperties globalTextRunProperties)
			{
				this.textView = textView;
				this.visualLine = visualLine;
				this.globalTextRunProperties = globalTextRunProperties;
			}

			public TextDocument Document { get { return textView.Document; } }
			public TextView TextView { get { return textView; } }
			public VisualLine VisualLine { get { return visualLine; } }
			public TextRunProperties GlobalTextRunProperties { get { return globalTextRunProperties; } }

			/// <summary>
			/// Reads from the view's current document at each call.
			/// </summary>
			public StringSegment GetText(int offset, int length)
			{
				return new StringSegment(textView.Document.GetText(offset, length));
			}
		}

		/// <summary>
		/// Run properties shared by one build: hinting uses the rendering size, and there are no
		/// decorations, background or effects.
		/// </summary>
		sealed class GlobalTextRunProperties : TextRunProperties
		{
			internal Typeface typeface;
			internal double fontRenderingEmSize;
			internal Brush foregroundBrush;
			internal System.Globalization.CultureInfo cultureInfo;

			public override Typeface Typeface { get { return typeface; } }
			public override double FontRenderingEmSize { get { return fontRenderingEmSize; } }
			public override double FontHintingEmSize { get { return fontRenderingEmSize; } }
			public override TextDecorationCollection TextDecorations { get { return null; } }
			public override Brush ForegroundBrush { get { return foregroundBrush; } }
			public override Brush BackgroundBrush { get { return null; } }
			public override System.Globalization.CultureInfo CultureInfo { get { return cultureInfo; } }
			public override TextEffectCollection TextEffects { get { return null; } }
		}

		sealed class VisualLineTextSource : TextSource
		{
			readonly VisualLine visualLine;
			readonly ITextRunConstructionContext context;

			public VisualLineTextSource(VisualLine visualLine, ITextRunConstructionContext context)
			{
				this.visualLine = visualLine;
				this.context = context;
			}

			public override TextRun GetTextRun(int textSourceCharacterIndex)
			{
				// Linear search for the element whose half-open visual range holds the index; an
				// index past the last element ends the paragraph, which ends the formatted line.
				foreach (VisualLineElement element in visualLine.Elements) {
					if (textSourceCharacterIndex >= element.VisualColumn
					    && textSourceCharacterIndex < element.VisualColumn + element.VisualLength) {
						return element.CreateTextRun(textSourceCharacterIndex, context);
					}
				}
				return new TextEndOfParagraph(1);
			}

			public override TextSpan<CultureSpecificCharacterBufferRange> GetPrecedingText(int textSourceCharacterIndexLimit)
			{
				// No text before the line is offered to the formatter as context.
				return new TextSpan<CultureSpecificCharacterBufferRange>(0, new CultureSpecificCharacterBufferRange(null, CharacterBufferRange.Empty));
			}

			public override int GetTextEffectCharacterIndexFromTextSourceCharacterIndex(int textSourceCharacterIndex)
			{
				throw new NotSupportedException();
			}
		}
	}

	/// <summary>
	/// Thrown when the visual lines are read while they are being rebuilt.
	/// </summary>
	[Serializable]
	public class VisualLinesInvalidException : Exception
	{
		public VisualLinesInvalidException()
			: base("The visual lines are not valid.")
		{
		}
	}

	/// <summary>
	/// A layer of a text view. The built-in layers draw the background renderers of their
	/// KnownLayer; the selection layer also draws the selection and the caret layer the caret.
	/// </summary>
	public class Layer : UIElement
	{
		protected readonly TextView textView;
		protected readonly KnownLayer knownLayer;

		public Layer(TextView textView, KnownLayer knownLayer)
		{
			if (textView == null)
				throw new ArgumentNullException("textView");
			this.textView = textView;
			this.knownLayer = knownLayer;
			// Layers let the mouse through, so the view's own hit-test rectangle and handlers
			// receive it.
			this.IsHitTestVisible = false;
		}

		public KnownLayer KnownLayer { get { return knownLayer; } }

		protected override void OnRender(DrawingContext drawingContext)
		{
			// Only plain Layer instances draw here; a subclass draws nothing unless it overrides
			// OnRender, as TextLayer does.
			if (this.GetType() != typeof(Layer))
				return;
			textView.RenderBackground(drawingContext, knownLayer);
			// Selection and caret come from a TextArea registered in the view's services; without
			// one only the background renderers are drawn.
			var textArea = textView.GetService(typeof(Editing.TextArea)) as Editing.TextArea;
			if (textArea == null)
				return;
			if (knownLayer == KnownLayer.Selection)
				textArea.RenderSelection(drawingContext);
			else if (knownLayer == KnownLayer.Caret)
				textArea.RenderCaret(drawingContext);
		}
	}

	sealed class TextLayer : Layer
	{
		public TextLayer(TextView textView)
			: base(textView, KnownLayer.Text)
		{
		}

		protected override void OnRender(DrawingContext drawingContext)
		{
			// Text-layer backgrounds are drawn before the text so they lie beneath it.
			textView.RenderBackground(drawingContext, KnownLayer.Text);
			textView.RenderText(drawingContext);
		}
	}

	/// <summary>
	/// Weak event managers for the events of a text view.
	/// </summary>
	public static class TextViewWeakEventManager
	{
		/// <summary>
		/// Each manager attaches DeliverEvent to a text view's event when listening starts and
		/// detaches it when listening stops.
		/// </summary>
		public sealed class VisualLinesChanged : WeakEventManagerBase<VisualLinesChanged, TextView>
		{
			protected override void StartListening(TextView source)
			{
				source.VisualLinesChanged += DeliverEvent;
			}

			protected override void StopListening(TextView source)
			{
				source.VisualLinesChanged -= DeliverEvent;
			}
		}

		public sealed class ScrollOffsetChanged : WeakEventManagerBase<ScrollOffsetChanged, TextView>
		{
			protected override void StartListening(TextView source)
			{
				source.ScrollOffsetChanged += DeliverEvent;
			}

			protected override void StopListening(TextView source)
			{
				source.ScrollOffsetChanged -= DeliverEvent;
			}
		}
	}
}
