/*
 * MessageViewCategory gathers text under a lock and raises TextAppended on whatever thread wrote
 * it, with null meaning the text was cleared. CompilerMessageView copies the category's current
 * text when it is created, then applies each later event, moving the work to the UI thread with
 * BeginInvoke where needed, and stops listening when disposed.
 */
using System;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// A category of messages (the build's output and the like): its text grows line by line.
    /// </summary>
    public class MessageViewCategory
    {
        readonly StringBuilder text = new StringBuilder();

        public string Text
        {
            // The lock keeps a reader from seeing the builder in the middle of an Append or a
            // clear on another thread.
            get { lock (text) { return text.ToString(); } }
        }

        /// <summary>
        /// Raised with the text added, or with null when the text was cleared.
        /// </summary>
        public event Action<string> TextAppended;

        public void AppendLine(string line)
        {
            string value = line + Environment.NewLine;
            lock (text)
            {
                text.Append(value);
            }
            // The event is raised after the lock is released, on the writer's thread, with the
            // added text including its line break.
            if (TextAppended != null)
            {
                TextAppended(value);
            }
        }

        public void ClearText()
        {
            lock (text)
            {
                // Setting Length to 0 empties the builder in place.
                text.Length = 0;
            }
            if (TextAppended != null)
            {
                TextAppended(null);
            }
        }
    }

    /// <summary>
    /// The pad with the text of the build message category.
    /// </summary>
    public class CompilerMessageView : UserControl
    {
        readonly TextBox textBox = new TextBox();
        readonly MessageViewCategory category = TaskService.BuildMessageViewCategory;

        public CompilerMessageView()
        {
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.BackColor = SystemColors.Window;
            textBox.Dock = DockStyle.Fill;
            textBox.Text = category.Text;
            Controls.Add(textBox);
            category.TextAppended += CategoryTextAppended;
        }

        void CategoryTextAppended(string value)
        {
            if (InvokeRequired)
            {
                // BeginInvoke posts the call to the UI thread without blocking the writer, and the
                // posted call runs this method again on that thread.
                BeginInvoke(new Action<string>(CategoryTextAppended), value);
                return;
            }
            // A null value is the clear signal from ClearText, not a line.
            if (value == null)
            {
                textBox.Clear();
            }
            else
            {
                textBox.AppendText(value);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Without this the category keeps a reference to the disposed view and goes on
                // calling its handler.
                category.TextAppended -= CategoryTextAppended;
            }
            base.Dispose(disposing);
        }
    }
}
