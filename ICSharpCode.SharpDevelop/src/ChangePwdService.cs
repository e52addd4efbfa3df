/*
 * Opens the ChangePwd dialog centred on the screen and returns true only when it closes with
 * DialogResult.OK, false otherwise.
 */
using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.ChangPwd;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop
{
    public class ChangePwdService
    {

        public static bool ChangePassWord()
        {
            ChangePwd form = new ChangePwd();
            form.StartPosition = FormStartPosition.CenterScreen;
            if (form.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
    }
}
