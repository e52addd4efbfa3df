using System;
using System.Text;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// Base64 text back to the text it encodes.
    /// </summary>
    public static class Base64
    {
        /// <summary>
        /// 按系统默认编码还原
        /// </summary>
        public static string Base64StringToString(string base64)
        {
            return Encoding.Default.GetString(Convert.FromBase64String(base64));
        }

        /// <summary>
        /// 按UTF8还原
        /// </summary>
        public static string Base64StringToStringUtf8(string base64)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(base64));
        }
    }
}
