using System;
using System.Windows.Input;

namespace ICSharpCode.AvalonEdit.Vi
{
    /// <summary>
    /// Maps a WPF key to the character it types under the current keyboard state, for the vi
    /// commands.
    /// </summary>
    public static class KeyboardHelper
    {
        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int ToAscii(
                int uVirtKey, //[in] 指定虚拟关键代码进行转换。
                int uScanCode, // [in] 指定硬件扫描码的关键须被转换,如果键按下则最高位为0
                byte[] lpbKeyState, // [in] 指针，以256字节数组，包含当前键盘的状态。每个元素(字节)的数组包含状态的一个关键。
                byte[] lpwTransKey, // [out] 指针，接收翻译的字符或字符的缓冲区。
                int fuState    // [in] 指定是否菜单是激活的。
                );


        [System.Runtime.InteropServices.DllImport("User32.dll")]
        private static extern int GetKeyboardState(byte[] pbKeyState);

        /// <summary>
        /// 根据传入的键盘按键数据返回对应的字符
        /// </summary>
        /// <param name="e">键盘数据</param>
        /// <returns>char 字符</returns>
        public static char GetAsciiCharacter(KeyEventArgs e)
        {
            int uVirtKey = KeyInterop.VirtualKeyFromKey(e.Key);

            byte[] bKeyState = new byte[256];
            // The Win32 keyboard state carries Shift and Caps Lock, so shifted keys translate to
            // their shifted characters.
            GetKeyboardState(bKeyState);

            byte[] lpwTransKey = new byte[2];
            // ToAscii returns 1 only when exactly one character was produced; 0 and 2 both fall
            // through to '\0'.
            if (ToAscii(uVirtKey, 0, bKeyState, lpwTransKey, 0) == 1)
            {
                string s = char.ConvertFromUtf32(lpwTransKey[0]);
                if (s.Length > 0)
                {
                    return s[0];
                }
            }
            // '\0' signals that the key produced no single character.
            return Convert.ToChar(0);
        }
    }
}
