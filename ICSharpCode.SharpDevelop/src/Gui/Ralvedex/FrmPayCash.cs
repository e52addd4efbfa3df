/*
 * Shows a change amount in large blue text with 元 appended. Its one button carries DialogResult.OK
 * and is both AcceptButton and CancelButton, so clicking, Enter and Esc all close the dialog with
 * OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 找零: shows the change due after a checkout; OK, Enter or Esc closes it with OK.
    /// </summary>
    public class FrmPayCash : Form
    {
        public FrmPayCash(string changeText)
        {
            Label label1 = new Label();
            label1.Text = "找零：";
            label1.Font = new Font("宋体", 14.25F);
            label1.AutoSize = true;
            label1.Location = new Point(20, 34);
            Label lChange = new Label();
            lChange.Name = "lChange";
            // The text is shown as given with no number formatting; for example "12.5" displays as
            // "12.5 元".
            lChange.Text = changeText + " 元";
            lChange.Font = new Font("宋体", 26.25F);
            lChange.ForeColor = Color.Blue;
            lChange.AutoSize = true;
            lChange.Location = new Point(90, 22);
            Button btnOk = new Button();
            btnOk.Text = "确定";
            btnOk.Font = new Font("宋体", 15F, FontStyle.Bold);
            btnOk.Location = new Point(100, 90);
            btnOk.Size = new Size(90, 39);
            btnOk.DialogResult = DialogResult.OK;

            Controls.AddRange(new Control[] { label1, lChange, btnOk });
            AcceptButton = btnOk;
            // Esc returns OK as well, so the caller cannot tell a dismissal from a confirmation.
            CancelButton = btnOk;
            ClientSize = new Size(290, 150);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "找零";
        }
    }
}
