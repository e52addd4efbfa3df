using System;
using System.Text;
using System.Security;
using System.Security.Cryptography;
using static JsmSoapService.PubData;


namespace ICSharpCode.SharpDevelop
{
    public class WebServiceSecurite
    {
        private static RSACryptoServiceProvider rsacsp = null;
        public WebServiceSecurite()
        {
            // Every new instance replaces the shared static key, so decryptoBytes always uses the
            // key pair created by the most recent construction, held in the machine key store.
            rsacsp = new RSACryptoServiceProvider(new CspParameters { Flags = CspProviderFlags.UseMachineKeyStore });
        }
        /// <summary>
        /// 公钥加密///
        /// </summary>
        /// <param name="str">原始字符串</param>
        /// <returns>已公钥加密字符, </returns>
        public static byte[] encryptoStringForOO(string str)
        {
            // A fresh provider per call, so the shared key used for decryption is left untouched.
            RSACryptoServiceProvider rsacsp = new RSACryptoServiceProvider();
            UTF8Encoding ObjUTF8 = new UTF8Encoding();
            byte[] bytesplaintext = ObjUTF8.GetBytes(str);
            rsacsp.FromXmlString(JsmService.GetPublicKey());
            // false selects PKCS#1 v1.5 padding, which caps the input at modulus size minus 11
            // bytes; a 1024-bit key takes at most 117 UTF-8 bytes.
            bytesplaintext = rsacsp.Encrypt(bytesplaintext, false);
            return bytesplaintext;
        }

        public static byte[] encryptoStringFor_wzdm(string str)
        {
            RSACryptoServiceProvider rsacsp = new RSACryptoServiceProvider();
            UTF8Encoding ObjUTF8 = new UTF8Encoding();
            byte[] bytesplaintext = ObjUTF8.GetBytes(str);
            rsacsp.FromXmlString(WebServiceSecurite.rsacsp.ToXmlString(false));
            bytesplaintext = rsacsp.Encrypt(bytesplaintext, false);
            return bytesplaintext;
        }

        /// <summary>
        /// 私钥解密///
        /// </summary>
        /// <param name="bytes">加密数组</param>
        /// <returns>原始字符, </returns>
        public  static string decryptoBytes(byte[] bytes)
        {
            // A null input yields an empty string rather than an exception.
            if (bytes == null)
                return "";
            UTF8Encoding ObjUTF8 = new UTF8Encoding();
            // The padding must match the encrypting side's false flag, or decryption throws.
            return ObjUTF8.GetString(rsacsp.Decrypt(bytes, false));
        }

        /// <summary>
        /// 重新获得公钥///
        /// </summary>
        /// <returns>公钥字串, </returns>
        private string GetPublicKey()
        {

            // false exports only the public part of the shared key.
            string publickkey = rsacsp.ToXmlString(false);


            return publickkey;
        }
    }
}
