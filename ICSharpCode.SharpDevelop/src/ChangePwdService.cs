using ICSharpCode.SharpDevelop;
using ICSharpCode.SharpDevelop.ChangPwd;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop
{
    public class ChangePwdService
    {

        public static bool ChangePassWord()
        {
            ChangePwd MyFoum = new ChangePwd();
            MyFoum.StartPosition = FormStartPosition.CenterScreen;
            if (MyFoum.ShowDialog() == DialogResult.OK)
            {
                return true;
            }
            return false;
        }
    }
}
