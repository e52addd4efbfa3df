/*
 * Hosts a text view and a row of left margins as visual children, owns the caret and the current
 * selection, and turns typed text, routed editing commands and mouse drags into caret moves,
 * selection changes and document edits. Edits made through ReplaceSelectionWithText and Delete
 * first ask CanInsert or CanDelete, which consult the read-only flag and the document's section
 * provider. Handlers on the document's Changing and Changed events let the caret and selection
 * follow each edit, keeping a snapshot of the selection between the two events. RenderSelection
 * and RenderCaret draw into a drawing context handed in by the caller. Lists of bookmarks and
 * breakpoints are kept as well, with flags set on their lines.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.Editing
{
	/// <summary>
	/// The editing surface: the margins on the left and the text view, with the caret, the
	/// selection, typing and the editing commands.
	/// </summary>
	public class TextArea : Control, IServiceProvider
	{
		readonly TextView textView;
		readonly Caret caret;
		readonly ObservableCollection<UIElement> leftMargins = new ObservableCollection<UIElement>();
		Selection selection;
		TextDocument document;
		TextEditorOptions options;
		/// <summary>
		/// The selection captured in Document_Changing; Document_Changed compares it with the
		/// current one to tell whether the selection was replaced while the edit ran.
		/// </summary>
		Selection selectionBeforeChange;
		/// <summary>
		/// True only while the mouse is captured after a left press; OnMouseMove extends the
		/// selection only in that state.
		/// </summary>
		bool isMouseSelecting;

		public TextArea()
			: this(new TextView())
		{
		}

		protected TextArea(TextView textView)
		{
			if (textView == null)
				throw new ArgumentNullException("textView");
			this.textView = textView;
			this.Options = new TextEditorOptions();
			// Registers this area in the view's services under the TextArea type.
			textView.Services.AddService(typeof(TextArea), this);
			caret = new Caret(this);
			selection = new EmptySelection(this);
			// Alpha 100 of 255 keeps the fill translucent so the text shows through; the border
			// below uses alpha 160.
			SelectionBrush = new SolidColorBrush(Color.FromArgb(100, 51, 153, 255));
			SelectionForeground = null;
			SelectionBorder = new Pen(new SolidColorBrush(Color.FromArgb(160, 51, 153, 255)), 1);
			SelectionCornerRadius = 3;
			Bookmarks = new List<Bookmark>();
			Breakpoints = new List<Breakpoint>();
			leftMargins.CollectionChanged += LeftMargins_CollectionChanged;
			// Only the text view is added here; margins become visual children through
			// LeftMargins_CollectionChanged.
			AddVisualChild(textView);
			Focusable = true;
			FocusVisualStyle = null;
			Cursor = Cursors.IBeam;
			AddCommandBindings();
		}

		#region Properties
		public TextView TextView { get { return textView; } }

		public Caret Caret { get { return caret; } }

		public TextDocument Document
		{
			get { return document; }
			set
			{
				if (document == value)
					return;
				// Unsubscribing keeps edits to the old document from moving this caret or
				// selection.
				if (document != null) {
					document.Changing -= Document_Changing;
					document.Changed -= Document_Changed;
				}
				document = value;
				textView.Document = value;
				if (document != null) {
					document.Changing += Document_Changing;
					document.Changed += Document_Changed;
				}
				selection = new EmptySelection(this);
				caret.Position = new TextViewPosition(1, 1);
				if (DocumentChanged != null)
					DocumentChanged(this, EventArgs.Empty);
			}
		}

		public event EventHandler DocumentChanged;

		public TextEditorOptions Options
		{
			get { return options; }
			set
			{
				// A null value is replaced by defaults, so options is never null; the mouse
				// handlers read options.EnableVirtualSpace without a check.
				options = value ?? new TextEditorOptions();
				textView.Options = options;
			}
		}

		public Selection Selection
		{
			get { return selection; }
			set
			{
				if (value == null)
					throw new ArgumentNullException("value");
				// Reference comparison: only a different object invalidates the selection layer,
				// and no event is raised.
				if (selection != value) {
					selection = value;
					textView.InvalidateLayer(KnownLayer.Selection);
				}
			}
		}

		public Brush SelectionBrush { get; set; }

		/// <summary>
		/// The text colour inside the selection; null keeps the text colour.
		/// </summary>
		public Brush SelectionForeground { get; set; }

		public Pen SelectionBorder { get; set; }

		public double SelectionCornerRadius { get; set; }

		internal bool IsReadOnly { get; set; }

		public ObservableCollection<UIElement> LeftMargins { get { return leftMargins; } }

		public object GetService(Type serviceType)
		{
			return textView.GetService(serviceType);
		}
		#endregion

		#region Bookmarks and breakpoints
		/// <summary>
		/// The bookmarks of the document, kept ordered by line by the margin.
		/// </summary>
		public List<Bookmark> Bookmarks { get; private set; }

		public List<Breakpoint> Breakpoints { get; private set; }

		public void AddBookmark(Bookmark bookmark)
		{
			Bookmarks.Add(bookmark);
			// A bookmark without a line is only added to the list.
			if (bookmark.Line != null)
				bookmark.Line.IsBookmark = true;
		}

		/// <summary>
		/// Removes the bookmark, and the line's bookmark mark when no other bookmark is on it.
		/// </summary>
		public void RemoveBookmarkLines(Bookmark bookmark)
		{
			Bookmarks.Remove(bookmark);
			// The check runs after removal, so another bookmark on the same line keeps the flag:
			// with two bookmarks on one line, removing one leaves IsBookmark true.
			if (bookmark.Line != null && !Bookmarks.Any(b => b.Line == bookmark.Line))
				bookmark.Line.IsBookmark = false;
		}

		public void EnableBookmarkLine(Bookmark bookmark, string name, bool isEnabled)
		{
			bookmark.Name = name;
			bookmark.IsEnabled = isEnabled;
		}

		/// <summary>
		/// Sets every bookmark on or off; false when there is no bookmark.
		/// </summary>
		public bool EnableAllBookmarks(bool isEnabled)
		{
			foreach (var bookmark in Bookmarks)
				bookmark.IsEnabled = isEnabled;
			// Reports whether any bookmark exists, not whether any state changed.
			return Bookmarks.Count > 0;
		}

		public void AddBreakpoint(Breakpoint breakpoint)
		{
			Breakpoints.Add(breakpoint);
			if (breakpoint.Line != null)
				breakpoint.Line.IsBreakPoint = true;
		}

		/// <summary>
		/// Removes the breakpoint, and the line's breakpoint mark when no other breakpoint is on it.
		/// </summary>
		public void RemoveBreakPointLines(Breakpoint breakpoint)
		{
			Breakpoints.Remove(breakpoint);
			if (breakpoint.Line != null && !Breakpoints.Any(b => b.Line == breakpoint.Line))
				breakpoint.Line.IsBreakPoint = false;
		}

		/// <summary>
		/// Enables or disables every breakpoint. Invalid breakpoints change only when
		/// includeInvalid is set. False when no breakpoint changed.
		/// </summary>
		public bool EnableAllBreakpoints(bool isEnabled, bool includeInvalid)
		{
			bool changed = false;
			// Example: with includeInvalid false, enabling skips every Invalid breakpoint and
			// returns true only if some Disabled one became Enabled.
			BreakpointStatus status = isEnabled ? BreakpointStatus.Enabled : BreakpointStatus.Disabled;
			foreach (var breakpoint in Breakpoints) {
				if (breakpoint.Status == BreakpointStatus.Invalid && !includeInvalid)
					continue;
				if (breakpoint.Status != status) {
					breakpoint.Status = status;
					changed = true;
				}
			}
			return changed;
		}
		#endregion

		#region Document changes
		void Document_Changing(object sender, DocumentChangeEventArgs e)
		{
			// The caret hears of the edit before it happens, and the selection is snapshotted for
			// comparison in Document_Changed.
			caret.OnDocumentChanging();
			selectionBeforeChange = selection;
		}

		void Document_Changed(object sender, DocumentChangeEventArgs e)
		{
			caret.OnDocumentChanged(e);
			// A selection replaced between the two events is kept as is; otherwise the old one is
			// remapped through the change.
			if (selectionBeforeChange == selection)
				this.Selection = selection.UpdateOnDocumentChange(e);
			// Cleared so the snapshot is not held past the edit.
			selectionBeforeChange = null;
		}
		#endregion

		#region Editing
		public void ClearSelection()
		{
			this.Selection = new EmptySelection(this);
		}

		/// <summary>
		/// Whether the text at the offset can be changed: not in a read-only editor and not where
		/// the document's section provider forbids it.
		/// </summary>
		internal bool CanInsert(int offset)
		{
			// Precondition: document is not null, because the section provider is read without a
			// check; callers test document first.
			if (IsReadOnly)
				return false;
			return document.SectionProvider == null || document.SectionProvider.CanInsert(offset);
		}

		internal bool CanDelete(ISegment segment)
		{
			if (IsReadOnly)
				return false;
			// A segment counts as deletable when the provider yields at least one deletable part
			// of it.
			return document.SectionProvider == null || document.SectionProvider.GetDeletableSegments(segment).Any();
		}

		public void ReplaceSelectionWithText(string newText)
		{
			if (newText == null)
				throw new ArgumentNullException("newText");
			if (document == null)
				return;
			// An empty selection needs insertion allowed at the caret; otherwise every segment
			// must be deletable, and a single refusal leaves the text unchanged.
			if (selection.IsEmpty ? !CanInsert(caret.Offset) : !selection.Segments.All(s => CanDelete(s)))
				return;
			selection.ReplaceSelectionWithText(newText);
		}

		public void RemoveSelectedText()
		{
			ReplaceSelectionWithText(string.Empty);
		}

		/// <summary>
		/// Scrolls the line into view.
		/// </summary>
		public void ScrollTo(int line)
		{
			// Lines are 1-based; out-of-range numbers and a missing document are ignored silently.
			if (document == null || line < 1 || line > document.LineCount)
				return;
			textView.EnsureVisualLines();
			VisualLine visualLine = textView.GetVisualLine(line);
			// GetVisualLine can still return null, in which case nothing scrolls.
			if (visualLine != null)
				textView.BringIntoView(new Rect(0, visualLine.VisualTop - textView.VerticalOffset, 1, visualLine.Height));
		}

		/// <summary>
		/// The visual column of the position: its own, or the one of its column.
		/// </summary>
		internal int GetVisualColumn(TextViewPosition position)
		{
			// A negative visual column means none is set; the 1-based column is then made 0-based,
			// so column 5 gives 4 and column 0 gives 0.
			if (position.VisualColumn >= 0)
				return position.VisualColumn;
			return Math.Max(0, position.Column - 1);
		}

		public event TextCompositionEventHandler TextEntering;

		public event TextCompositionEventHandler TextEntered;

		protected override void OnTextInput(TextCompositionEventArgs e)
		{
			base.OnTextInput(e);
			// Escape and backspace also arrive as text input; they are dropped here so they are
			// never inserted, and backspace is handled by its command binding.
			if (e.Handled || document == null || string.IsNullOrEmpty(e.Text) || e.Text == "\x1b" || e.Text == "\b")
				return;
			// A TextEntering handler can set Handled to cancel the insertion.
			if (TextEntering != null)
				TextEntering(this, e);
			if (e.Handled)
				return;
			// A lone carriage return, as Enter produces, is inserted as the platform newline.
			string text = e.Text == "\r" ? Environment.NewLine : e.Text;
			ReplaceSelectionWithText(text);
			caret.BringCaretToView();
			if (TextEntered != null)
				TextEntered(this, e);
			// Marked handled even when ReplaceSelectionWithText refused the edit.
			e.Handled = true;
		}
		#endregion

		#region Commands
		void AddCommandBindings()
		{
			// Bind clamps the result to the document, so moving left at offset 0 computes -1 and
			// stays at 0.
			Bind(EditingCommands.MoveLeftByCharacter, false, p => p - 1);
			Bind(EditingCommands.MoveRightByCharacter, false, p => p + 1);
			Bind(EditingCommands.SelectLeftByCharacter, true, p => p - 1);
			Bind(EditingCommands.SelectRightByCharacter, true, p => p + 1);
			Bind(EditingCommands.MoveLeftByWord, false, WordLeft);
			Bind(EditingCommands.SelectLeftByWord, true, WordLeft);
			// EndOffset excludes the line delimiter, so line end stops before the newline.
			Bind(EditingCommands.MoveToLineStart, false, p => document.GetLineByOffset(p).Offset);
			Bind(EditingCommands.MoveToLineEnd, false, p => document.GetLineByOffset(p).EndOffset);
			Bind(EditingCommands.SelectToLineStart, true, p => document.GetLineByOffset(p).Offset);
			Bind(EditingCommands.SelectToLineEnd, true, p => document.GetLineByOffset(p).EndOffset);
			Bind(EditingCommands.MoveToDocumentStart, false, p => 0);
			Bind(EditingCommands.MoveToDocumentEnd, false, p => document.TextLength);
			// BindLines keeps the caret column and clamps the line number to the document.
			BindLines(EditingCommands.MoveUpByLine, false, () => -1);
			BindLines(EditingCommands.MoveDownByLine, false, () => 1);
			BindLines(EditingCommands.SelectUpByLine, true, () => -1);
			BindLines(EditingCommands.SelectDownByLine, true, () => 1);
			// The lambda calls LinesPerPage on every use, so a page follows the current viewport
			// height.
			BindLines(EditingCommands.MoveUpByPage, false, () => -LinesPerPage());
			BindLines(EditingCommands.MoveDownByPage, false, () => LinesPerPage());
			// Arguments are a line delta and a visual column delta.
			BindBox(RectangleSelection.BoxSelectLeftByCharacter, 0, -1);
			BindBox(RectangleSelection.BoxSelectRightByCharacter, 0, 1);
			BindBox(RectangleSelection.BoxSelectUpByLine, -1, 0);
			BindBox(RectangleSelection.BoxSelectDownByLine, 1, 0);
			CommandBindings.Add(new CommandBinding(EditingCommands.Backspace, (s, e) => Delete(false)));
			CommandBindings.Add(new CommandBinding(EditingCommands.Delete, (s, e) => Delete(true)));
			CommandBindings.Add(new CommandBinding(EditingCommands.EnterParagraphBreak, (s, e) => {
				ReplaceSelectionWithText(Environment.NewLine);
				caret.BringCaretToView();
			}));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Undo, (s, e) => {
				// Undo and redo are refused in read-only mode even though the undo stack could
				// run.
				if (document != null && !IsReadOnly) {
					document.UndoStack.Undo();
					caret.BringCaretToView();
				}
			}));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Redo, (s, e) => {
				if (document != null && !IsReadOnly) {
					document.UndoStack.Redo();
					caret.BringCaretToView();
				}
			}));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Copy, (s, e) => CopySelection()));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Cut, (s, e) => {
				CopySelection();
				// Removal can still be refused by CanDelete, leaving the text copied but in place.
				RemoveSelectedText();
			}));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.Paste, (s, e) => {
				if (Clipboard.ContainsText()) {
					ReplaceSelectionWithText(Clipboard.GetText());
					caret.BringCaretToView();
				}
			}));
			CommandBindings.Add(new CommandBinding(ApplicationCommands.SelectAll, (s, e) => {
				if (document != null) {
					// With the caret at the end, a later shift move takes offset 0 as the anchor
					// (see MoveCaretTo).
					caret.Offset = document.TextLength;
					Selection = Selection.Create(this, 0, document.TextLength);
				}
			}));
		}

		void CopySelection()
		{
			if (!selection.IsEmpty)
				Clipboard.SetText(selection.GetText());
		}

		void Delete(bool forward)
		{
			if (document == null)
				return;
			if (selection.IsEmpty) {
				int offset = caret.Offset;
				int start, end;
				if (forward) {
					if (offset >= document.TextLength)
						return;
					DocumentLine line = document.GetLineByOffset(offset);
					start = offset;
					// At a line end the whole delimiter goes in one step, e.g. both characters of
					// a CRLF.
					end = offset == line.EndOffset ? line.EndOffset + line.DelimiterLength : offset + 1;
				} else {
					// Offset 0 returns here, so a caret at a line start otherwise has a previous
					// line to read.
					if (offset == 0)
						return;
					DocumentLine line = document.GetLineByOffset(offset);
					end = offset;
					// At a line start the previous line's delimiter is removed, joining the two
					// lines.
					start = offset == line.Offset ? line.PreviousLine.EndOffset : offset - 1;
				}
				var segment = new SimpleSegment(start, end - start);
				// The whole computed range is checked once; if refused, nothing is removed.
				if (!CanDelete(segment))
					return;
				document.Remove(start, end - start);
			} else {
				RemoveSelectedText();
			}
			caret.BringCaretToView();
		}

		int WordLeft(int offset)
		{
			// Trailing whitespace is skipped first. Example: in "foo.bar  " from the end, this
			// stops after "bar"; the run is word characters, so the next loop stops before "bar"
			// at the dot. From the end of "foo..", the run is the two dots.
			while (offset > 0 && char.IsWhiteSpace(document.GetCharAt(offset - 1)))
				offset--;
			bool word = offset > 0 && IsWordChar(document.GetCharAt(offset - 1));
			while (offset > 0 && !char.IsWhiteSpace(document.GetCharAt(offset - 1)) && IsWordChar(document.GetCharAt(offset - 1)) == word)
				offset--;
			return offset;
		}

		static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		int LinesPerPage()
		{
			DependencyObject d = this;
			// Walks up the visual tree to the nearest ScrollViewer ancestor.
			while (d != null && !(d is ScrollViewer))
				d = VisualTreeHelper.GetParent(d);
			var scrollViewer = d as ScrollViewer;
			double lineHeight = textView.DefaultLineHeight;
			// Falls back to 20 lines without a scroll viewer or a positive line height.
			if (scrollViewer == null || lineHeight <= 0)
				return 20;
			// Example: a viewport of 400 with lines of 16 gives 25; never less than 1.
			return Math.Max(1, (int)(scrollViewer.ViewportHeight / lineHeight));
		}

		void Bind(RoutedCommand command, bool select, Func<int, int> move)
		{
			CommandBindings.Add(new CommandBinding(command, (s, e) => {
				if (document == null)
					return;
				int oldOffset = caret.Offset;
				// The target is clamped to 0..TextLength before conversion to a line and column.
				int newOffset = Math.Max(0, Math.Min(document.TextLength, move(oldOffset)));
				MoveCaretTo(new TextViewPosition(document.GetLocation(newOffset)), oldOffset, select);
				e.Handled = true;
			}));
		}

		void BindLines(RoutedCommand command, bool select, Func<int> lines)
		{
			CommandBindings.Add(new CommandBinding(command, (s, e) => {
				if (document == null)
					return;
				int oldOffset = caret.Offset;
				int line = Math.Max(1, Math.Min(document.LineCount, caret.Line + lines()));
				MoveCaretTo(new TextViewPosition(line, caret.Column), oldOffset, select);
				e.Handled = true;
			}));
		}

		void MoveCaretTo(TextViewPosition position, int oldOffset, bool select)
		{
			if (select) {
				// The anchor is the selection end away from the old caret: for a selection 10..20,
				// a caret at 20 anchors at 10, a caret at 10 anchors at 20.
				int anchor = selection.IsEmpty ? oldOffset : (selection.SurroundingSegment.Offset == oldOffset ? selection.SurroundingSegment.EndOffset : selection.SurroundingSegment.Offset);
				// The caret moves first so the selection ends at the caret's resulting offset
				// rather than the requested position.
				caret.Position = position;
				Selection = Selection.Create(this, anchor, caret.Offset);
			} else {
				caret.Position = position;
				ClearSelection();
			}
			caret.BringCaretToView();
		}

		void BindBox(RoutedCommand command, int lineDelta, int columnDelta)
		{
			CommandBindings.Add(new CommandBinding(command, (s, e) => {
				if (document == null)
					return;
				// A box keeps its start, even when it has no width yet.
				TextViewPosition start = selection is RectangleSelection || !selection.IsEmpty ? selection.StartPosition : new TextViewPosition(caret.Location, GetVisualColumn(caret.Position));
				// The box end keeps the requested visual column even past the line end.
				int line = Math.Max(1, Math.Min(document.LineCount, caret.Line + lineDelta));
				int visualColumn = Math.Max(0, GetVisualColumn(caret.Position) + columnDelta);
				DocumentLine docLine = document.GetLineByNumber(line);
				// Example: on a line of length 4 at visual column 7, Column becomes 5 (just past
				// the end) while VisualColumn stays 7.
				var end = new TextViewPosition(line, Math.Min(visualColumn, docLine.Length) + 1, visualColumn);
				Selection = new RectangleSelection(this, start, end);
				// Moving the caret to the end makes the next step grow from there while the start
				// stays fixed.
				caret.Position = end;
				caret.BringCaretToView();
				e.Handled = true;
			}));
		}
		#endregion

		#region Mouse
		protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonDown(e);
			if (e.Handled || document == null)
				return;
			Focus();
			Point point = e.GetPosition(textView);
			// A negative X is left of the text view, over the margins, and is not handled here.
			if (point.X < 0)
				return;
			// The vertical scroll offset is added to map the point into the view's document
			// coordinates.
			TextViewPosition? position = textView.GetPosition(new Point(point.X, point.Y + textView.VerticalOffset), options.EnableVirtualSpace);
			if (position == null)
				return;
			int oldOffset = caret.Offset;
			// With Shift held, the selection extends from the old caret instead of being cleared.
			bool shift = (Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift;
			MoveCaretTo(position.Value, oldOffset, shift);
			// The flag is set only if capture succeeds, so moves without capture do not select.
			if (CaptureMouse())
				isMouseSelecting = true;
			e.Handled = true;
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);
			if (!isMouseSelecting || document == null)
				return;
			Point point = e.GetPosition(textView);
			// X is clamped to 0, so dragging over the margins acts as the view's left edge.
			TextViewPosition? position = textView.GetPosition(new Point(Math.Max(0, point.X), point.Y + textView.VerticalOffset), options.EnableVirtualSpace);
			// Passing the current offset makes MoveCaretTo anchor at the selection end away from
			// the caret, so the drag keeps its start.
			if (position != null)
				MoveCaretTo(position.Value, caret.Offset, true);
		}

		protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
		{
			base.OnMouseLeftButtonUp(e);
			if (isMouseSelecting) {
				isMouseSelecting = false;
				ReleaseMouseCapture();
				e.Handled = true;
			}
		}

		protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnGotKeyboardFocus(e);
			textView.InvalidateLayer(KnownLayer.Caret);
		}

		protected override void OnLostKeyboardFocus(KeyboardFocusChangedEventArgs e)
		{
			base.OnLostKeyboardFocus(e);
			textView.InvalidateLayer(KnownLayer.Caret);
		}
		#endregion

		#region Drawing and layout
		internal void RenderSelection(DrawingContext drawingContext)
		{
			// An empty rectangular selection is still built, unlike an empty normal one.
			if (selection.IsEmpty && !(selection is RectangleSelection))
				return;
			var builder = new BackgroundGeometryBuilder();
			builder.AlignToWholePixels = true;
			builder.BorderThickness = SelectionBorder != null ? SelectionBorder.Thickness : 0;
			// Multi-line normal selections fill to the right edge at line ends; rectangular ones
			// keep their box shape.
			builder.ExtendToFullWidthAtLineEnd = selection.IsMultiline && !(selection is RectangleSelection);
			builder.CornerRadius = SelectionCornerRadius;
			foreach (SelectionSegment segment in selection.Segments)
				builder.AddSegment(textView, segment);
			Geometry geometry = builder.CreateGeometry();
			// CreateGeometry can return null when no segment produced an area.
			if (geometry != null)
				drawingContext.DrawGeometry(SelectionBrush, SelectionBorder, geometry);
		}

		internal void RenderCaret(DrawingContext drawingContext)
		{
			// Without keyboard focus no caret is drawn; the focus handlers below invalidate the
			// caret layer so it appears and disappears.
			if (!IsKeyboardFocusWithin || document == null)
				return;
			Rect r = caret.CalculateCaretRectangle();
			if (r.IsEmpty)
				return;
			// The caret rectangle is shifted by the scroll offset into viewport coordinates.
			r.Offset(-textView.ScrollOffset);
			drawingContext.DrawRectangle(Foreground, null, r);
		}

		void LeftMargins_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			if (e.OldItems != null) {
				foreach (UIElement margin in e.OldItems) {
					// Removed margins are detached from the text view and added ones attached,
					// alongside their visual-tree change.
					var abstractMargin = margin as AbstractMargin;
					if (abstractMargin != null)
						abstractMargin.TextView = null;
					RemoveVisualChild(margin);
				}
			}
			if (e.NewItems != null) {
				foreach (UIElement margin in e.NewItems) {
					var abstractMargin = margin as AbstractMargin;
					if (abstractMargin != null)
						abstractMargin.TextView = textView;
					AddVisualChild(margin);
				}
			}
			// The total width depends on the margins, so any change needs a new measure.
			InvalidateMeasure();
		}

		/// <summary>
		/// The extra child is the text view, which GetVisualChild puts after all margins.
		/// </summary>
		protected override int VisualChildrenCount { get { return leftMargins.Count + 1; } }

		protected override Visual GetVisualChild(int index)
		{
			return index < leftMargins.Count ? (Visual)leftMargins[index] : textView;
		}

		protected override Size MeasureOverride(Size constraint)
		{
			double width = 0, height = 0;
			var infinite = new Size(double.PositiveInfinity, double.PositiveInfinity);
			// The text view is measured first, unbounded, and its height becomes the height
			// offered to each margin; widths add up, e.g. margins of 20 and 30 beside a view of
			// 500 give 550.
			textView.Measure(infinite);
			height = textView.DesiredSize.Height;
			foreach (UIElement margin in leftMargins) {
				margin.Measure(new Size(double.PositiveInfinity, height));
				width += margin.DesiredSize.Width;
				height = Math.Max(height, margin.DesiredSize.Height);
			}
			width += textView.DesiredSize.Width;
			return new Size(width, height);
		}

		protected override Size ArrangeOverride(Size arrangeSize)
		{
			double x = 0;
			foreach (UIElement margin in leftMargins) {
				// Margins are laid out left to right at their desired widths and full height.
				margin.Arrange(new Rect(x, 0, margin.DesiredSize.Width, arrangeSize.Height));
				x += margin.DesiredSize.Width;
			}
			// The text view gets the rest of the width, never negative: 550 wide with 50 of
			// margins puts it at x 50 with width 500.
			textView.Arrange(new Rect(x, 0, Math.Max(0, arrangeSize.Width - x), arrangeSize.Height));
			return arrangeSize;
		}
		#endregion
	}
}
