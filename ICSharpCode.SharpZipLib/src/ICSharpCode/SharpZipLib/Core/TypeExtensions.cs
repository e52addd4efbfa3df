using System;
using System.CodeDom.Compiler;
using System.Runtime.InteropServices;
using System.Security;

namespace ICSharpCode.SharpZipLib.Core
{
    static class TypeExtensions
    {

        public static String Unlock(this SecureString str)
        {
            var unlockedPtr = IntPtr.Zero;
            try
            {
                unlockedPtr = Marshal.SecureStringToGlobalAllocUnicode(str);
                // The returned managed string is an unprotected copy of the password.
                return Marshal.PtrToStringUni(unlockedPtr);
            }
            finally
            {
                // Runs even when marshalling throws; the pointer is still IntPtr.Zero then, so
                // only a buffer that was allocated gets zeroed and freed.
                Marshal.ZeroFreeGlobalAllocUnicode(unlockedPtr);
            }
        }
    }
}
