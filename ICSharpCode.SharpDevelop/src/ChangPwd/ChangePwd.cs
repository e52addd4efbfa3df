/*
 * Runs a password-change dialog for the user in PersonOptionService.UserInfo. On OK the input is
 * checked locally first, then the old password's MD5 hex is verified by the data service, then the
 * new hash is written, and only after that is the in-memory SecurityPwd updated. Any failure shows
 * a message and leaves the dialog open; only full success sets DialogResult.OK, which closes it.
 */
using System;
using System.Drawing;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using JsmSoapService;

namespace ICSharpCode.SharpDevelop.ChangPwd
{
    /// <summary>
    /// 修改密码: the logged-in user's old password, the new one and the new one again. The old
    /// password is checked by the data service the way the login's re-validation checks it; the
    /// new one is stored in UserMng as the upper-case MD5 hex the login compares against.
    /// </summary>
    public class ChangePwd : Form
    {
        private TextBox textOldPwd;
        private TextBox textNewPwd;
        private TextBox textNewPwd2;
        private Button buttonOK;
        private Button buttonCancel;

        public ChangePwd()
        {
            Text = "修改密码";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(300, 150);
            // Each row is 30 pixels below the previous one; AddField adds the caption label and a
            // masked text box, and returns the box.
            textOldPwd = AddField("原密码：", 15, "textOldPwd");
            textNewPwd = AddField("新密码：", 45, "textNewPwd");
            textNewPwd2 = AddField("确认新密码：", 75, "textNewPwd2");
            buttonOK = new Button();
            buttonOK.Name = "buttonOK";
            buttonOK.Text = "确定";
            buttonOK.Location = new Point(120, 110);
            // OK has no DialogResult of its own, so clicking it does not close the dialog; the
            // handler closes it only on success.
            buttonOK.Click += new EventHandler(buttonOK_Click);
            buttonCancel = new Button();
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Text = "取消";
            buttonCancel.Location = new Point(205, 110);
            buttonCancel.DialogResult = DialogResult.Cancel;
            Controls.Add(buttonOK);
            Controls.Add(buttonCancel);
            // Enter runs buttonOK_Click and Escape closes the dialog with Cancel.
            AcceptButton = buttonOK;
            CancelButton = buttonCancel;
        }

        private TextBox AddField(string caption, int top, string name)
        {
            Label label = new Label();
            label.Text = caption;
            label.Location = new Point(15, top + 3);
            label.Size = new Size(95, 20);
            TextBox textBox = new TextBox();
            textBox.Name = name;
            textBox.PasswordChar = '*';
            textBox.Location = new Point(115, top);
            textBox.Size = new Size(165, 20);
            Controls.Add(label);
            Controls.Add(textBox);
            return textBox;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            string userName = PersonOptionService.UserInfo.Name;
            // The checks run in order, and the first one that fails shows its message and returns
            // without contacting the service.
            if (textOldPwd.Text == "")
            {
                MessageBox.Show("原密码不能为空!!!", "系统提示");
                return;
            }
            if (textNewPwd.Text == "")
            {
                MessageBox.Show("新密码不能为空!!!", "系统提示");
                return;
            }
            if (textNewPwd.Text != textNewPwd2.Text)
            {
                MessageBox.Show("两次输入的新密码不一致", "系统提示");
                // Only the confirmation box is cleared, so the user retypes just that field.
                textNewPwd2.Text = "";
                return;
            }
            // Both the user name and the MD5 hex of the old password are encrypted before being
            // sent; a false result is reported as a wrong old password and clears that field.
            byte[] byteName = WebServiceSecurite.encryptoStringForOO(userName);
            byte[] byteOldPwd = WebServiceSecurite.encryptoStringForOO(Md5Hex(textOldPwd.Text));
            if (!PubData.JsmService.SD_UserName(byteName, byteOldPwd))
            {
                MessageBox.Show("原密码错误", "系统提示");
                textOldPwd.Text = "";
                return;
            }
            // The new password's MD5 hex is written through the data service; a return value below
            // 1 is taken as failure, and the dialog stays open.
            if (PubData.JsmService.UpdateOneDataInfo("密码", Md5Hex(textNewPwd.Text), "UserMng", "登录名", userName) < 1)
            {
                MessageBox.Show("密码修改失败", "系统提示");
                return;
            }
            // Reached only after the store has succeeded; SecurityPwd takes the plain new password
            // through cPublic.EncrypString, not the MD5 hash.
            PersonOptionService.UserInfo.SecurityPwd = cPublic.EncrypString(textNewPwd.Text);
            DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Gives 32 upper-case hex characters from the UTF-8 bytes of text; the old and new
        /// passwords both go through it, so they are hashed the same way.
        /// </summary>
        private static string Md5Hex(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                {
                    sb.Append(b.ToString("X2"));
                }
                return sb.ToString();
            }
        }
    }
}
