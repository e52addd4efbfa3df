using System;
using System.Collections.Generic;
using System.Windows.Input;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Document;
using System.Windows;
using System.Windows.Media;
using SpecDesigner.Infrastructure.Model;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using SpecDesigner.Infrastructure.Service;
using SpecDesigner.Infrastructure.Helper;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
	/// <summary>
	/// Represents a code-completion window.
	/// </summary>
	public class DesignerCompletionWindow : CompletionWindow
	{
        public TextEditor Editor { get; private set; }

		/// <summary>
		/// Creates a new code completion window.
		/// </summary>
		public DesignerCompletionWindow(TextEditor editor, TextArea textArea, IEnumerable<ICompletionData> itemList) : base(textArea)
		{
            if (editor == null)
            {
                throw new ArgumentNullException("editor");
            }

			if (itemList == null) {
				throw new ArgumentNullException("itemList");
			}

            this.Editor = editor;

			foreach (var item in itemList) {
				// Each item is wrapped so its completion receives this window's editor and range.
				// A null item throws from the adapter constructor.
				this.CompletionList.CompletionData.Add(new CodeCompletionDataAdapter(this, item));
			}
		}


        /// <summary>
        /// Includes the last word before the start offset to the completion.
        /// </summary>
        /// <param name="word"></param>
        public void IncludeWordBefore(string word)
        {
            // Moves the replaced range back over the word already typed, so choosing an item
            // overwrites it. For example, a StartOffset of 10 with the word "ab" becomes 8. An
            // empty word leaves the offset unchanged and selects nothing.
            this.StartOffset -= word.Length;
            if (word.Length > 0)
            {
                this.CompletionList.SelectItem(word);
            }
        }

        protected override void OnTextInput(TextCompositionEventArgs e)
        {
            base.OnTextInput(e);
            // If the base window already handled the input, this filtering is skipped.
            if (!e.Handled)
            {
                char ch;
                string text = e.Text;
                // Each character of a composed input is checked in turn. The first one that closes
                // the window or requests insertion stops the loop, and later characters are not
                // checked.
                for (int i = 0; i < text.Length; i++)
                {
                    ch = text[i];
                    CompletionItemListKeyResult resultOfProcessinginput = this.ProcessInput(ch);
                    
                    switch (resultOfProcessinginput)
                    {
                        case CompletionItemListKeyResult.NormalKey:
                            break;
                        case CompletionItemListKeyResult.BeforeStartKey:
                            this.ExpectInsertionBeforeStart = true;
                            break;
                        case CompletionItemListKeyResult.InsertionKey:
                            this.CompletionList.RequestInsertion(e);
                            return;
                        case CompletionItemListKeyResult.Cancel:
                            this.Close();
                            return;
                    }
                }
            }
        }

        CompletionItemListKeyResult ProcessInput(char key)
        {
            switch (key)
            {
                case '_':
                    return CompletionItemListKeyResult.NormalKey;
            }

            // Char.IsLetterOrDigit accepts any Unicode letter or digit, not only ASCII, so such
            // characters keep narrowing the list.
            if (Char.IsLetterOrDigit(key))
            {
                return CompletionItemListKeyResult.NormalKey;
            }

            // Every other character, including spaces and punctuation, closes the window.
            return CompletionItemListKeyResult.Cancel;
        }
    }

    /// <summary>
    /// Adapter between <see cref="ICompletionData"/> and <see cref="ICompletionData"/>
    /// </summary>
    internal sealed class CodeCompletionDataAdapter : ICompletionData
    {
        readonly DesignerCompletionWindow window;
        readonly ICompletionData item;

        public CodeCompletionDataAdapter(DesignerCompletionWindow window, ICompletionData item)
        {
            if (window == null)
            {
                throw new ArgumentNullException("window");
            }

            if (item == null)
            {
                throw new ArgumentNullException("item");
            }

            this.window = window;
            this.item = item;
        }

        public ICompletionData Item
        {
            get
            {
                return item;
            }
        }

        #region ICompletionData Members

        /// <summary>
        /// <seealso cref="ICompletionData.Text"/>
        /// </summary>
        public string Text
        {
            get
            {
                return this.item.Text;
            }
        }

        /// <summary>
        /// <seealso cref="ICompletionData.Content"/>
        /// </summary>
        public object Content
        {
            get
            {
                return this.item.Content;
            }
        }

        /// <summary>
        /// <seealso cref="ICompletionData.Description"/>
        /// </summary>
        public object Description
        {
            get
            {
                return this.item.Description;
            }
        }

        /// <summary>
        /// <seealso cref="ICompletionData.Image"/>
        /// </summary>
        public ImageSource Image
        {
            get
            {
                if (this.item == null)
                {
                    return null;
                }

                return this.item.Image;
            }
        }

        /// <summary>
        /// <seealso cref="ICompletionData.Priority"/>
        /// </summary>
        public double Priority
        {
            get
            {
                return this.item.Priority;
            }
        }

        public IntellisenseEnum Type
        {
            get
            {
                return this.item.Type;
            }
        }

        /// <summary>
        /// <seealso cref="ICompletionData.Complete(TextArea,ISegment,EventArgs)"/>
        /// </summary>
        public void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs)
        {
            CompletionContext context = new CompletionContext();
            context.Editor = this.window.Editor;
            // The offsets are read when the item is chosen, so they include any earlier
            // IncludeWordBefore shift.
            context.StartOffset = this.window.StartOffset;
            context.EndOffset = this.window.EndOffset;

            var textEventArgs = insertionRequestEventArgs as TextCompositionEventArgs;

            var keyEventArgs =insertionRequestEventArgs as KeyEventArgs;

            // Only the first character of the composed text is passed on. Tab is mapped to '\t',
            // and any other key leaves CompletionChar unset.
            if (textEventArgs != null && textEventArgs.Text.Length > 0)
            {
                context.CompletionChar = textEventArgs.Text[0];
            }
            else if (keyEventArgs != null && keyEventArgs.Key == Key.Tab)
            {
                context.CompletionChar = '\t';
            }

            this.item.Complete(context);

            // Only a typed character can be taken over. Marking it handled keeps the editor from
            // inserting it after the completion. A Tab key event is not marked handled here.
            if (context.CompletionCharHandled)
            {
                if (textEventArgs != null)
                {
                    textEventArgs.Handled = true;
                }
            }
        }

        public void Complete(CompletionContext context)
        {

        }
        #endregion
    }
}
