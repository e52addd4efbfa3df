/*
 * A modal dialog, built entirely in code, that clears data older than a chosen date. OK first
 * checks that at least one of the two kinds of record is ticked, then asks for confirmation with
 * No as the default. It then calls LibDal.Menu.ClearData with the date and the two flags. The
 * number that call returns is shown as the count cleared, and the dialog closes with OK; Cancel or
 * Esc closes it without doing anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Project.Dialogs
{
    /// <summary>
    /// 清除数据: deletes the order records and bills from before a chosen day, after confirmation.
    /// </summary>
    public class FrmClearData : Form
    {
        /// <summary>
        /// The picker's full Value, including its time of day, is what gets passed on; only the
        /// date part appears in the confirmation text.
        /// </summary>
        private DateTimePicker dtpDate = new DateTimePicker();
        private CheckBox chkRecord = new CheckBox();
        private CheckBox chkPay = new CheckBox();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        public FrmClearData()
        {
            Label label1 = new Label();
            label1.Text = "清除此日期之前的数据：";
            label1.AutoSize = true;
            label1.Location = new Point(16, 20);
            dtpDate.Format = DateTimePickerFormat.Short;
            dtpDate.Location = new Point(16, 44);
            dtpDate.Width = 200;
            chkRecord.Text = "点单记录";
            chkRecord.Checked = true;
            chkRecord.Location = new Point(16, 80);
            chkPay.Text = "结帐记录";
            chkPay.Checked = true;
            chkPay.Location = new Point(130, 80);
            btnOk.Text = "确定";
            btnOk.Location = new Point(51, 120);
            btnOk.Size = new Size(68, 28);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "关闭";
            btnCancel.Location = new Point(146, 120);
            btnCancel.Size = new Size(72, 28);
            // With a DialogResult set, this button closes a modal dialog without needing a click
            // handler.
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { label1, dtpDate, chkRecord, chkPay, btnOk, btnCancel });
            // AcceptButton makes Enter run btnOk_Click, and CancelButton makes Esc act like the
            // close button.
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(260, 170);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "清除数据";
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // With neither box ticked there is nothing to clear, so the dialog stays open.
            if (!chkRecord.Checked && !chkPay.Checked)
            {
                MessageBox.Show("请选择要清除的数据。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Button2 is the default, so pressing Enter at this prompt answers No and nothing is
            // deleted.
            if (MessageBox.Show("确定要清除 " + dtpDate.Value.ToString("yyyy-MM-dd") + " 之前的数据吗？", "提示", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == DialogResult.No)
                return;
            int n = LibDal.Menu.ClearData(dtpDate.Value, chkRecord.Checked, chkPay.Checked);
            MessageBox.Show("已清除 " + n + " 条记录。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            // Setting DialogResult is what closes the modal dialog after a successful clear.
            DialogResult = DialogResult.OK;
        }
    }
}
