using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using System;
using System.Collections.Specialized;
using System.Windows.Input;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
    /// <summary>
    /// Parameter popup for a single method item; advances the highlighted parameter as commas are
    /// typed and re-raises document and caret events for its owner.
    /// </summary>
    public class DesignerInsightWindow : OverloadInsightWindow
    {
        public DesignerInsightWindow(TextArea textArea, MethodInsightItem item)
            : base(textArea)
        {
            // The handler below hooks this provider instance; assigning another Provider later
            // would leave it unobserved.
            Provider = new SDItemProvider(this);
            Provider.PropertyChanged += (sender, e) =>
                {
                    // Only a SelectedIndex change surfaces as SelectedItemChanged; header or
                    // content notifications do not.
                    if (e.PropertyName == "SelectedIndex")
                    {
                        this.OnSelectedItemChanged(EventArgs.Empty);
                    }
                };
            // Assigned through the plain setter, which raises no event, so the initial item fires
            // no SelectedItemChanged.
            this.SelectedItem = item;
            this.AttachEvents();
        }

        MethodInsightItem selectedItem;

        public MethodInsightItem SelectedItem
        {
            get { return selectedItem; }
            set { selectedItem = value; }
        }

        TextDocument document;
        Caret caret;
        int initCaretOffset = -1;

        #region Events

        private void AttachEvents()
        {
            this.document = this.TextArea.Document;
            this.caret = this.TextArea.Caret;
            this.initCaretOffset = caret.Offset;
            if (document != null)
            {
                document.Changed += document_Changed;
            }

            if (this.TextArea != null)
            {
                this.TextArea.TextEntering += TextArea_TextEntering;
            }

            if (caret != null)
            {
                caret.PositionChanged += new EventHandler(caret_PositionChanged);
            }
        }

        void TextArea_TextEntering(object sender, TextCompositionEventArgs e)
        {
            // Each comma in the entered text moves the highlight one parameter on; e.g. entering
            // ",," at once advances by two. Other characters are ignored.
            foreach (var item in e.Text)
            {
                switch (item)
                {
                    case ',':
                        if (this.SelectedItem != null)
                        {
                            this.SelectedItem.HighlightParameter++;
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        #region Caret position changed event

        void caret_PositionChanged(object sender, EventArgs e)
        {
            this.OnCaretPositionChanged(e);
        }

        #endregion

        protected override void DetachEvents()
        {
            if (document != null)
            {
                document.Changed -= document_Changed;
            }

            if (this.TextArea != null)
            {
                this.TextArea.TextEntering -= TextArea_TextEntering;
            }

            if (caret != null)
            {
                // A fresh delegate still removes the earlier one, because delegate equality
                // compares target and method.
                caret.PositionChanged -= new EventHandler(caret_PositionChanged);
            }
            // Own handlers are removed first, then the base detaches its own.
            base.DetachEvents();
        }

        #region Document changed event

        public event EventHandler<TextChangeEventArgs> DocumentChanged;

        private void document_Changed(object sender, DocumentChangeEventArgs e)
        {
            if (DocumentChanged != null)
            {
                // Re-raised with this window as sender, carrying offset, removed and inserted
                // text.
                DocumentChanged(this, new TextChangeEventArgs(e.Offset, e.RemovedText, e.InsertedText));
            }
        }

        #endregion

        #region Selected item changed event

        public event EventHandler SelectedItemChanged;

        protected virtual void OnSelectedItemChanged(EventArgs e)
        {
            if (SelectedItemChanged != null)
            {
                SelectedItemChanged(this, e);
            }
        }

        #endregion

        #region Caret position changed event

        public event EventHandler CaretPositionChanged;

        protected virtual void OnCaretPositionChanged(EventArgs e)
        {
            if (CaretPositionChanged != null)
            {
                CaretPositionChanged(this, e);
            }
        }

        #endregion

        #endregion

        #region Private classes

        /// <summary>
        /// Overload provider that always reports one overload, drawn from the window's
        /// SelectedItem.
        /// </summary>
        private sealed class SDItemProvider : IOverloadProvider, System.ComponentModel.INotifyPropertyChanged
        {
            private readonly DesignerInsightWindow insightWindow;

            public SDItemProvider(DesignerInsightWindow insightWindow)
            {
                this.insightWindow = insightWindow;
            }
            private void insightWindow_items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
            {
                OnPropertyChanged("Count");
                OnPropertyChanged("CurrentHeader");
                OnPropertyChanged("CurrentContent");
                OnPropertyChanged("CurrentIndexText");
            }

            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            private int selectedIndex;

            public int SelectedIndex
            {
                get { return selectedIndex; }
                set
                {
                    // Raises only on a real change; the dependent display properties are announced
                    // together so bindings refresh header, content and index text at once.
                    if (selectedIndex != value)
                    {
                        this.selectedIndex = value;
                        OnPropertyChanged("SelectedIndex");
                        OnPropertyChanged("CurrentHeader");
                        OnPropertyChanged("CurrentContent");
                        OnPropertyChanged("CurrentIndexText");
                    }
                }
            }

            public int Count
            {
                // Fixed at one, so CurrentIndexText reads "1 of 1" while the index is 0.
                get { return 1; }
            }

            public string CurrentIndexText
            {
                get 
                {
                    int count = selectedIndex + 1;
                    return count.ToString() + " of " + this.Count.ToString();
                }
            }

            public object CurrentHeader
            {
                get 
                {
                    // Null when no item is set.
                    if (insightWindow.SelectedItem == null)
                        return null;
                    return insightWindow.SelectedItem.Header;
                }
            }

            public object CurrentContent
            {
                get 
                {
                    if (insightWindow.SelectedItem == null)
                        return null;
                    return insightWindow.SelectedItem.Content;
                }
            }

            private void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion
    }
}
