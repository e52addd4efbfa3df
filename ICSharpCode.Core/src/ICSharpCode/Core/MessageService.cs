/*
 * Shows error, information and custom-button dialogs owned by the current service's main form, and
 * defines the service contract that supplies that form and the product name. Every text passes
 * through StringParser.Parse, so ${res:key} tags are resolved from the string table before
 * display. Errors are also written to LoggingService, together with their exception, before the
 * box appears. ShowCustomDialog builds its form in code and returns the index of the chosen
 * button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.Core
{
    public interface IMessageService
    {
        Form MainForm { get; set; }

        event Action<Exception, string> CustomErrorReporter;

        string ProductName { get; set; }
    }

    /// <summary>
    /// Message boxes over the main form of <see cref="Service"/>; texts go through the
    /// <see cref="StringParser"/>, the caption is the product name.
    /// </summary>
    public static class MessageService
    {
        /// <summary>
        /// This instance can be replaced through Service; every dialog reads MainForm and
        /// ProductName from whatever instance is set at the time of the call.
        /// </summary>
        static IMessageService service = new MessageServiceAdapter();

        public static IMessageService Service
        {
            get { return service; }
            set { service = value; }
        }

        static string Caption
        {
            // Falls back to the adapter's default title when no product name is set.
            get { return service.ProductName ?? MessageServiceAdapter.DefaultMessageBoxTitle; }
        }

        public static void ShowError(string message)
        {
            ShowError(null, message);
        }

        public static void ShowError(Exception ex, string message)
        {
            // A null message becomes empty text so that the exception can be shown alone;
            // ShowException(ex), for example, ends up showing just ex.Message.
            string text = message == null ? "" : StringParser.Parse(message);
            LoggingService.Error(text, ex);
            if (ex != null)
            {
                // Two line breaks separate the message from the exception text: the message "Save
                // failed" with the exception message "Disk full" shows "Save failed", a blank
                // line, then "Disk full".
                text = (text.Length > 0 ? text + Environment.NewLine + Environment.NewLine : "") + ex.Message;
            }
            MessageBox.Show(service.MainForm, text, Caption, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static void ShowException(Exception ex)
        {
            ShowError(ex, null);
        }

        public static void ShowMessage(string message)
        {
            MessageBox.Show(service.MainForm, StringParser.Parse(message), Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Shows the text with one button per entry and returns the index of the button pressed;
        /// Enter presses the accept button, Esc or closing the box the cancel button.
        /// </summary>
        public static int ShowCustomDialog(string caption, string dialogText, int acceptButtonIndex, int cancelButtonIndex, params string[] buttontexts)
        {
            using (Form form = new Form())
            {
                form.Text = StringParser.Parse(caption);
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.StartPosition = FormStartPosition.CenterParent;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.ShowInTaskbar = false;
                form.AutoSize = true;
                form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
                FlowLayoutPanel panel = new FlowLayoutPanel();
                panel.FlowDirection = FlowDirection.TopDown;
                panel.AutoSize = true;
                panel.Padding = new Padding(10);
                Label label = new Label();
                label.AutoSize = true;
                // A height of 0 leaves the height unlimited, so long text wraps at 500 pixels and
                // the box grows downward.
                label.MaximumSize = new Size(500, 0);
                label.Text = StringParser.Parse(dialogText);
                panel.Controls.Add(label);
                FlowLayoutPanel buttons = new FlowLayoutPanel();
                buttons.AutoSize = true;
                // The result starts as the cancel index, so closing the box without pressing a
                // button reports cancel, even when that index matches no button.
                int result = cancelButtonIndex;
                for (int i = 0; i < buttontexts.Length; i++)
                {
                    Button button = new Button();
                    button.Text = StringParser.Parse(buttontexts[i]);
                    button.AutoSize = true;
                    // Copies the loop counter. Without the copy, all handlers would share one
                    // variable and report buttontexts.Length after the loop ends.
                    int index = i;
                    button.Click += delegate { result = index; form.Close(); };
                    buttons.Controls.Add(button);
                    // An accept or cancel index that matches no button leaves Enter or Esc with no
                    // button to press.
                    if (i == acceptButtonIndex)
                        form.AcceptButton = button;
                    if (i == cancelButtonIndex)
                        form.CancelButton = button;
                }
                panel.Controls.Add(buttons);
                form.Controls.Add(panel);
                // ShowDialog blocks until the form closes; the using block then disposes the form,
                // which ShowDialog does not do by itself.
                form.ShowDialog(service.MainForm);
                return result;
            }
        }
    }
}
