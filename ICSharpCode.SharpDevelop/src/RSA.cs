/*
 * Offers two RSA paths. Init_RSA creates an RSACryptoServiceProvider key pair and keeps its XML
 * forms in shared static fields. GetD, GetN and GetE read the Base64 parameters back out of the
 * private-key XML, and RSAEncrypt and RSADecrypt apply padded RSA to UTF-8 text. On the other
 * path, EncryptString cuts text into 128-character pieces and raises each one to d mod n, writing
 * hex. DecryptString cuts hex into 256-character pieces and raises each one to e mod n. The
 * Process helpers first turn Base64 parameters into big integers.
 */
using System;
using System.Text;
using System.Security.Cryptography;
using System.Xml;
using System.Numerics;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// 最底层做RSA接替用的
    /// 加密基数=解密基数=BitInteger整数最长位数-2
    /// </summary>
    public class RSA
    {
        private static int length = 10;//RSA加解密的基数，最大length =  xml.Modules.length

        public static string m_PubKey = null;//公钥
        public static string m_SecKey = null;//私钥
        /// <summary>
        /// 生成公钥和私钥
        /// </summary>
        public static void Init_RSA()
        {
            // Each call makes a new key pair of the provider's default size and overwrites both
            // static keys, so values read earlier through GetD, GetN or GetE no longer belong to
            // the current keys.
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            m_PubKey = rsa.ToXmlString(false);//公匙
            m_SecKey = rsa.ToXmlString(true);//secrect key
        }

        /// <summary>
        /// 获取d
        /// </summary>
        /// <returns></returns>
        public static string GetD()
        {
            // Requires Init_RSA to have run: D is present only in the private-key XML, which
            // ToXmlString(true) wrote to m_SecKey. The returned text is Base64.
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(m_SecKey);
            string d = doc.SelectSingleNode("/RSAKeyValue/D").InnerText;
            return d;
        }

        /// <summary>
        /// 获取n
        /// </summary>
        /// <returns></returns>
        public static string GetN()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(m_SecKey);
            // The modulus appears in both key forms. It is read here from m_SecKey, so the same
            // Init_RSA precondition applies.
            string n = doc.SelectSingleNode("/RSAKeyValue/Modulus").InnerText;  
            return n;
        }

        /// <summary>
        /// 获取e
        /// </summary>
        /// <returns></returns>
        public static string GetE()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(m_SecKey);
            // The public exponent, in Base64, is the form DecryptProcess accepts as e.
            string e = doc.SelectSingleNode("/RSAKeyValue/Exponent").InnerText;
            return e;
        }

        /// <summary>
        /// 使用RSA算法加密
        /// </summary>
        /// <param name="content"></param>
        /// <param name="publickey"></param>
        /// <returns></returns>
        public static byte[] RSAEncrypt(string content, string publickey)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(publickey);//公匙
            // false selects PKCS#1 v1.5 padding rather than OAEP. The UTF-8 bytes must fit within
            // the key size minus the padding overhead, or Encrypt throws.
            byte[] encrypt= rsa.Encrypt(Encoding.UTF8.GetBytes(content), false);
            return encrypt;
        }

        /// <summary>
        /// 使用RSA算法解密
        /// </summary>
        /// <param name="content"></param>
        /// <param name="privatekey"></param>
        /// <returns></returns>
        public static string RSADecrypt(byte[] content, string privatekey)
        {
            RSACryptoServiceProvider rsa = new RSACryptoServiceProvider();
            rsa.FromXmlString(privatekey);
            // The padding flag must match RSAEncrypt, and privatekey must be XML that carries the
            // private parameters, such as m_SecKey.
            byte[] decrypt = rsa.Decrypt(content, false);
            return Encoding.UTF8.GetString(decrypt);
        }

        /// <summary>
        /// 数据的加密，返回的值是加密后的数据，字符串格式
        /// </summary>
        /// <param name="source"></param>
        /// <param name="d"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string EncryptString(string source, BigInteger d, BigInteger n)
        {
            int iLength = source.Length;
            int multiple = 0; //基本块数量
            int strLength = 0;
            // The piece count rounds up. A 300-character source gives 300 % 128 = 44, so multiple
            // = 3 pieces of 128, 128 and 44 characters. An empty source gives zero pieces and
            // returns an empty string.
            if (iLength % 128 == 0)
                multiple = iLength / 128;
            else
                multiple = iLength / 128 + 1;
            string strSource = ""; //元字符串
            string strResult = ""; //加密后字符串
            for (int i = 0; i < multiple; i++)
            {
                // iLength counts the characters not yet consumed, so only the last piece can be
                // shorter than 128.
                if (iLength >= 128)
                    strLength = 128;
                else
                    strLength = iLength;
                strSource = source.Substring(i * 128, strLength);//分块
                // The system default encoding turns the piece into bytes. Its byte count can
                // therefore exceed its character count, and DecryptString decodes with the same
                // encoding.
                byte[] bSource = Encoding.Default.GetBytes(strSource);
                BigInteger bi = new BigInteger(bSource);//字节转BigInteger
                BigInteger encryptbi = bi.modPow(d, n); //加密
                // The hex of every piece is appended with no separator; DecryptString later cuts
                // its input into fixed 256-character pieces.
                string sHex = encryptbi.ToHexString(); //转字符串
                strResult += sHex;
                iLength = iLength - strLength;
            }
            return strResult;
        }

        /// <summary>
        /// 数据的解密，返回的是解密之后的数据，字符串格式
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string DecryptString(string source, BigInteger e, BigInteger n)
        {
            int iLength = source.Length;
            int multiple = 0; //基本块数量
            int strLength = 0;
            // Example: 600 hex characters give 600 % 256 = 88, so the loop takes three pieces of
            // 256, 256 and 88 characters.
            if (iLength % 256 == 0)
                multiple = iLength / 256;
            else
                multiple = iLength / 256 + 1;
            string strSource = ""; //元字符串
            string strResult = ""; //解密后字符串
            for (int i = 0; i < multiple; i++)
            {
                if (iLength >= 256)
                    strLength = 256;
                else
                    strLength = iLength;
                strSource = source.Substring(i * 256, strLength);//分块
                // Each piece is parsed as base 16 and raised to e mod n. The resulting bytes are
                // decoded with the default encoding and appended to the result.
                BigInteger bi = new BigInteger(strSource, 16);//转大数
                BigInteger decryptBi = bi.modPow(e, n); //解密
                string sDecrypt = Encoding.Default.GetString(decryptBi.getBytes());   //字节转字符串
                strResult += sDecrypt;
                iLength = iLength - strLength;
            }
            return strResult;
        }

        /// <summary>
        /// 加密公共模块，base64生成字符串
        /// </summary>
        /// <param name="source"></param>
        /// <param name="d"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string EncryptProcess(string source, string d, string n)
        {
            // n and d arrive as Base64 text, the form GetN and GetD return. Their decoded bytes go
            // straight to the BigInteger constructor.
            byte[] bn = Convert.FromBase64String(n); //根据私钥，生成n、d
            byte[] bd = Convert.FromBase64String(d); //根据私钥，生成n、d
            BigInteger big = new BigInteger(bn);   //字节数组转大数
            BigInteger bigD = new BigInteger(bd);   //字节数组转大数
            return EncryptString(source, bigD, big);//加密处理
        }

        /// <summary>
        /// 解密处理公共模块
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        /// <param name="n"></param>
        /// <returns></returns>
        public static string DecryptProcess(string source, string e, string n)
        {
            // e and n are decoded from Base64 the same way as in EncryptProcess, then passed to
            // DecryptString.
            byte[] bn = Convert.FromBase64String(n); //根据私钥，生成n、e
            byte[] be = Convert.FromBase64String(e); //根据私钥，生成n、e
            BigInteger big = new BigInteger(bn);    //字节数组转大数
            BigInteger bige = new BigInteger(be);    //字节数组转大数
            return DecryptString(source, bige, big); //解密处理
        }

        /*
         * 方便后面加密，直接输入BigInteger
         */
        public static string EncryptProcessBiginteger(string source, BigInteger biD, BigInteger biN)
        {
            // Skips the Base64 step for callers that already hold d and n as BigInteger values.
            return EncryptString(source, biD, biN);//加密处理
        }

        public static string DecryptProcessBiginteger(string source, string e, BigInteger biN)
        {
            // Only e is decoded from Base64 here; n is passed in as a ready BigInteger.
            byte[] be = Convert.FromBase64String(e); //根据私钥，生成n、e
            BigInteger bige = new BigInteger(be);    //字节数组转大数
            return DecryptString(source, bige, biN); //解密处理
        }
    }

}
