using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Rendering;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
	/// <summary>
	/// Base of the popup windows shown at the caret. The window watches the range from
	/// StartOffset to EndOffset; Escape or leaving the editor closes the window, and the keys
	/// pressed and the text typed in the text area reach the window first.
	/// </summary>
	public class CompletionWindowBase : Window
	{
		readonly Window parentWindow;

		/// <summary>
		/// The edits of the document move StartOffset and EndOffset.
		/// </summary>
		public CompletionWindowBase(TextArea textArea)
			: this(textArea, null)
		{
			TextArea.Document.Changing += TextArea_Document_Changing;
		}

		/// <summary>
		/// The window keeps StartOffset and EndOffset in step with the edits itself. With a null
		/// owner the window belongs to the window of the text area.
		/// </summary>
		public CompletionWindowBase(TextArea textArea, Window owner)
		{
			if (textArea == null)
				throw new ArgumentNullException("textArea");
			this.TextArea = textArea;
			parentWindow = owner ?? Window.GetWindow(textArea);
			this.Owner = parentWindow;
			this.AddHandler(MouseUpEvent, new MouseButtonEventHandler(OnMouseUp), true);
			StartOffset = EndOffset = this.TextArea.Caret.Offset;
			this.WindowStyle = WindowStyle.None;
			this.ResizeMode = ResizeMode.NoResize;
			this.ShowInTaskbar = false;
			this.ShowActivated = false;
			AttachBaseEvents();
		}

		public TextArea TextArea { get; private set; }

		public int StartOffset { get; set; }

		public int EndOffset { get; set; }

		/// <summary>
		/// When set, the next insertion exactly at StartOffset goes into the watched range.
		/// </summary>
		protected bool ExpectInsertionBeforeStart { get; set; }

		void AttachBaseEvents()
		{
			TextArea.PreviewKeyDown += TextArea_PreviewKeyDown;
			TextArea.PreviewTextInput += TextArea_PreviewTextInput;
			TextArea.LostKeyboardFocus += TextArea_LostKeyboardFocus;
			if (parentWindow != null)
				parentWindow.LocationChanged += parentWindow_LocationChanged;
		}

		/// <summary>
		/// Removes the window's handlers from the text area; runs when the window closes.
		/// </summary>
		protected virtual void DetachEvents()
		{
			TextArea.Document.Changing -= TextArea_Document_Changing;
			TextArea.PreviewKeyDown -= TextArea_PreviewKeyDown;
			TextArea.PreviewTextInput -= TextArea_PreviewTextInput;
			TextArea.LostKeyboardFocus -= TextArea_LostKeyboardFocus;
			if (parentWindow != null)
				parentWindow.LocationChanged -= parentWindow_LocationChanged;
		}

		void TextArea_Document_Changing(object sender, DocumentChangeEventArgs e)
		{
			if (e.Offset + e.RemovalLength == this.StartOffset && e.RemovalLength > 0)
				Close();
			if (e.Offset == this.StartOffset && e.RemovalLength == 0 && ExpectInsertionBeforeStart) {
				StartOffset = e.GetNewOffset(StartOffset, AnchorMovementType.AfterInsertion);
				this.ExpectInsertionBeforeStart = false;
			} else {
				StartOffset = e.GetNewOffset(StartOffset, AnchorMovementType.BeforeInsertion);
			}
			EndOffset = e.GetNewOffset(EndOffset, AnchorMovementType.AfterInsertion);
		}

		void TextArea_PreviewKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.DeadCharProcessed)
				return;
			var args = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, e.Key) { RoutedEvent = Keyboard.KeyDownEvent };
			RaiseEvent(args);
			e.Handled = args.Handled;
		}

		void TextArea_PreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			var args = new TextCompositionEventArgs(e.Device, e.TextComposition) { RoutedEvent = TextInputEvent };
			RaiseEvent(args);
			e.Handled = args.Handled;
		}

		void TextArea_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() => {
				if (!IsActive && !IsKeyboardFocusWithin && !TextArea.IsKeyboardFocusWithin)
					Close();
			}));
		}

		void parentWindow_LocationChanged(object sender, EventArgs e)
		{
			UpdatePosition();
		}

		void OnMouseUp(object sender, MouseButtonEventArgs e)
		{
			// Clicks in the window hand the focus back to the editor.
			TextArea.Focus();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && e.Key == Key.Escape) {
				e.Handled = true;
				Close();
			}
		}

		protected override void OnSourceInitialized(EventArgs e)
		{
			base.OnSourceInitialized(e);
			UpdatePosition();
		}

		protected override void OnClosed(EventArgs e)
		{
			base.OnClosed(e);
			DetachEvents();
		}

		/// <summary>
		/// Puts the window below the start of the watched range.
		/// </summary>
		protected void UpdatePosition()
		{
			TextView textView = this.TextArea.TextView;
			if (PresentationSource.FromVisual(textView) == null)
				return;
			var position = new TextViewPosition(TextArea.Document.GetLocation(Math.Min(StartOffset, TextArea.Document.TextLength)));
			Point location = textView.GetVisualPosition(position, VisualYPosition.LineBottom) - textView.ScrollOffset;
			Point screen = textView.PointToScreen(location);
			Matrix fromDevice = PresentationSource.FromVisual(textView).CompositionTarget.TransformFromDevice;
			Point dip = fromDevice.Transform(screen);
			this.Left = dip.X;
			this.Top = dip.Y;
		}
	}

	/// <summary>
	/// The completion list window: it filters on the typed word and inserts the chosen entry.
	/// </summary>
	public class CompletionWindow : CompletionWindowBase
	{
		readonly CompletionList completionList = new CompletionList();

		public CompletionWindow(TextArea textArea)
			: base(textArea)
		{
			this.CloseAutomatically = true;
			this.SizeToContent = SizeToContent.Height;
			this.MaxHeight = 300;
			this.Width = 175;
			this.Content = completionList;
			completionList.InsertionRequested += completionList_InsertionRequested;
			TextArea.Caret.PositionChanged += CaretPositionChanged;
		}

		public CompletionList CompletionList { get { return completionList; } }

		public bool CloseAutomatically { get; set; }

		public new bool ExpectInsertionBeforeStart
		{
			get { return base.ExpectInsertionBeforeStart; }
			set { base.ExpectInsertionBeforeStart = value; }
		}

		void completionList_InsertionRequested(object sender, EventArgs e)
		{
			Close();
			var item = completionList.SelectedItem;
			if (item != null)
				item.Complete(this.TextArea, new AnchorSegment(this.TextArea.Document, this.StartOffset, this.EndOffset - this.StartOffset), e);
		}

		protected override void DetachEvents()
		{
			TextArea.Caret.PositionChanged -= CaretPositionChanged;
			base.DetachEvents();
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled)
				completionList.HandleKey(e);
		}

		void CaretPositionChanged(object sender, EventArgs e)
		{
			int offset = this.TextArea.Caret.Offset;
			if (offset < this.StartOffset || offset > this.EndOffset) {
				if (CloseAutomatically)
					Close();
			} else {
				TextDocument document = this.TextArea.Document;
				if (document != null)
					completionList.SelectItem(document.GetText(this.StartOffset, offset - this.StartOffset));
			}
		}
	}

	/// <summary>
	/// The list of a completion window.
	/// </summary>
	public class CompletionList : ContentControl
	{
		readonly ObservableCollection<ICompletionData> completionData = new ObservableCollection<ICompletionData>();
		readonly ListBox listBox = new ListBox();

		public CompletionList()
		{
			listBox.ItemsSource = completionData;
			listBox.DisplayMemberPath = "Content";
			listBox.MouseDoubleClick += (s, e) => RequestInsertion(e);
			this.Content = listBox;
		}

		public event EventHandler InsertionRequested;

		public IList<ICompletionData> CompletionData { get { return completionData; } }

		public ICompletionData SelectedItem
		{
			get { return listBox.SelectedItem as ICompletionData; }
			set { listBox.SelectedItem = value; }
		}

		public void RequestInsertion(EventArgs e)
		{
			if (InsertionRequested != null)
				InsertionRequested(this, e);
		}

		/// <summary>
		/// Selects the entry that best fits the typed text: an exact match, else the first entry
		/// starting with it, else the first containing it (case-insensitive).
		/// </summary>
		public void SelectItem(string text)
		{
			if (string.IsNullOrEmpty(text)) {
				listBox.SelectedIndex = -1;
				return;
			}
			ICompletionData best =
				completionData.FirstOrDefault(d => string.Equals(d.Text, text, StringComparison.OrdinalIgnoreCase))
				?? completionData.FirstOrDefault(d => d.Text != null && d.Text.StartsWith(text, StringComparison.OrdinalIgnoreCase))
				?? completionData.FirstOrDefault(d => d.Text != null && d.Text.IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0);
			listBox.SelectedItem = best;
			if (best != null)
				listBox.ScrollIntoView(best);
		}

		/// <summary>
		/// Moves the selection with the arrow and page keys; Enter and Tab insert the entry.
		/// </summary>
		public void HandleKey(KeyEventArgs e)
		{
			int count = completionData.Count;
			if (count == 0)
				return;
			switch (e.Key) {
				case Key.Down:
					e.Handled = true;
					Select(listBox.SelectedIndex + 1);
					break;
				case Key.Up:
					e.Handled = true;
					Select(listBox.SelectedIndex - 1);
					break;
				case Key.PageDown:
					e.Handled = true;
					Select(listBox.SelectedIndex + 10);
					break;
				case Key.PageUp:
					e.Handled = true;
					Select(listBox.SelectedIndex - 10);
					break;
				case Key.Tab:
				case Key.Enter:
					e.Handled = true;
					RequestInsertion(e);
					break;
			}
		}

		void Select(int index)
		{
			index = Math.Max(0, Math.Min(completionData.Count - 1, index));
			listBox.SelectedIndex = index;
			listBox.ScrollIntoView(listBox.SelectedItem);
		}
	}

	/// <summary>
	/// A popup that shows information at the caret and closes when the caret leaves the watched
	/// range.
	/// </summary>
	public class InsightWindow : CompletionWindowBase
	{
		public InsightWindow(TextArea textArea)
			: base(textArea)
		{
			this.CloseAutomatically = true;
			this.SizeToContent = SizeToContent.WidthAndHeight;
			TextArea.Caret.PositionChanged += CaretPositionChanged;
		}

		public bool CloseAutomatically { get; set; }

		protected override void DetachEvents()
		{
			TextArea.Caret.PositionChanged -= CaretPositionChanged;
			base.DetachEvents();
		}

		void CaretPositionChanged(object sender, EventArgs e)
		{
			if (CloseAutomatically) {
				int offset = this.TextArea.Caret.Offset;
				if (offset < this.StartOffset || offset > this.EndOffset)
					Close();
			}
		}
	}

	/// <summary>
	/// The overloads an insight window can page through.
	/// </summary>
	public interface IOverloadProvider : INotifyPropertyChanged
	{
		int SelectedIndex { get; set; }
		int Count { get; }
		string CurrentIndexText { get; }
		object CurrentHeader { get; }
		object CurrentContent { get; }
	}

	/// <summary>
	/// An insight window showing the current overload of a provider; Up and Down page through
	/// the overloads.
	/// </summary>
	public class OverloadInsightWindow : InsightWindow
	{
		readonly ContentPresenter header = new ContentPresenter();
		readonly ContentPresenter content = new ContentPresenter();
		readonly TextBlock indexText = new TextBlock();
		IOverloadProvider provider;

		public OverloadInsightWindow(TextArea textArea)
			: base(textArea)
		{
			var panel = new StackPanel { Margin = new Thickness(2) };
			panel.Children.Add(indexText);
			panel.Children.Add(header);
			panel.Children.Add(content);
			this.Content = new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(1), Background = SystemColors.InfoBrush, Child = panel };
		}

		public IOverloadProvider Provider
		{
			get { return provider; }
			set
			{
				if (provider != null)
					provider.PropertyChanged -= Provider_PropertyChanged;
				provider = value;
				if (provider != null)
					provider.PropertyChanged += Provider_PropertyChanged;
				ShowCurrent();
			}
		}

		void Provider_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			ShowCurrent();
		}

		/// <summary>
		/// Shows the provider's current item as the window opens, so an item set after the
		/// provider is shown too.
		/// </summary>
		protected override void OnSourceInitialized(EventArgs e)
		{
			ShowCurrent();
			base.OnSourceInitialized(e);
		}

		void ShowCurrent()
		{
			header.Content = provider != null ? provider.CurrentHeader : null;
			content.Content = provider != null ? provider.CurrentContent : null;
			indexText.Text = provider != null && provider.Count > 1 ? provider.CurrentIndexText : string.Empty;
			indexText.Visibility = indexText.Text.Length > 0 ? Visibility.Visible : Visibility.Collapsed;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			base.OnKeyDown(e);
			if (!e.Handled && provider != null && provider.Count > 1) {
				switch (e.Key) {
					case Key.Up:
						e.Handled = true;
						provider.SelectedIndex = (provider.SelectedIndex + provider.Count - 1) % provider.Count;
						break;
					case Key.Down:
						e.Handled = true;
						provider.SelectedIndex = (provider.SelectedIndex + 1) % provider.Count;
						break;
				}
			}
		}
	}

	/// <summary>
	/// One method signature for an insight window; the parameter at HighlightParameter is shown
	/// bold in the header.
	/// </summary>
	public class MethodInsightItem : INotifyPropertyChanged
	{
		readonly string methodName;
		readonly IList<string> parameters;
		readonly object content;
		readonly TextBlock header = new TextBlock();
		int highlightParameter;

		public MethodInsightItem(string methodName, IEnumerable<string> parameters, object content)
		{
			if (methodName == null)
				throw new ArgumentNullException("methodName");
			this.methodName = methodName;
			this.parameters = (parameters ?? Enumerable.Empty<string>()).ToList();
			this.content = content;
			BuildHeader();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public int HighlightParameter
		{
			get { return highlightParameter; }
			set
			{
				if (highlightParameter != value) {
					highlightParameter = value;
					BuildHeader();
					if (PropertyChanged != null) {
						PropertyChanged(this, new PropertyChangedEventArgs("HighlightParameter"));
						PropertyChanged(this, new PropertyChangedEventArgs("Header"));
					}
				}
			}
		}

		/// <summary>
		/// The signature, e.g. "Name(a, b)", with the highlighted parameter bold. It is one text
		/// block that is rewritten when HighlightParameter changes, so a window showing it follows.
		/// </summary>
		public object Header
		{
			get { return header; }
		}

		void BuildHeader()
		{
			header.Inlines.Clear();
			header.Inlines.Add(methodName + "(");
			for (int i = 0; i < parameters.Count; i++) {
				if (i > 0)
					header.Inlines.Add(", ");
				var run = new System.Windows.Documents.Run(parameters[i]);
				if (i == highlightParameter)
					run.FontWeight = FontWeights.Bold;
				header.Inlines.Add(run);
			}
			header.Inlines.Add(")");
		}

		public object Content { get { return content; } }
	}

	/// <summary>
	/// A group of entries shown under a header in the completion list.
	/// </summary>
	public class CodeCompletionGroup : ICompletionGroup
	{
		bool isExpanded = true;

		public CodeCompletionGroup(string name)
		{
			this.Name = name;
			this.Data = new List<ICompletionData>();
		}

		public event PropertyChangedEventHandler PropertyChanged;

		public string Name { get; private set; }

		public IList<ICompletionData> Data { get; private set; }

		public bool IsExpanded
		{
			get { return isExpanded; }
			set
			{
				if (isExpanded != value) {
					isExpanded = value;
					if (PropertyChanged != null)
						PropertyChanged(this, new PropertyChangedEventArgs("IsExpanded"));
				}
			}
		}
	}
}
