using System;
using System.Text;
using ICSharpCode.SharpDevelop;
using Xunit;
using RSA = ICSharpCode.SharpDevelop.RSA;

namespace Tests.Data
{
    public class CryptoTests
    {
        [Fact]
        public void AesEncryptsToStableHexAndDecryptsBack()
        {
            string cipher = AES.Encrypt("CPU-DISK 中文", AES.sha1);
            // Tool.GetUUID names files after it: the same input gives the same hex text
            Assert.Equal(cipher, AES.Encrypt("CPU-DISK 中文", AES.sha1));
            Assert.Matches("^[0-9A-F]+$", cipher);
            Assert.Equal("CPU-DISK 中文", AES.DecryptString(cipher));
            Assert.Equal("licence", AES.Decrypt(AES.Encrypt("licence", "other key"), "other key"));
            Assert.NotEqual(cipher, AES.Encrypt("CPU-DISK 中文", "other key"));
        }

        [Fact]
        public void Base64DecodesUtf8AndDefaultEncoding()
        {
            Assert.Equal("名称\tA", Base64.Base64StringToStringUtf8(Convert.ToBase64String(Encoding.UTF8.GetBytes("名称\tA"))));
            Assert.Equal("abc", Base64.Base64StringToString(Convert.ToBase64String(Encoding.Default.GetBytes("abc"))));
        }

        [Fact]
        public void RsaBlockCipherRoundTripsThroughBigInteger()
        {
            RSA.Init_RSA();
            string text = "uuid\thotel\t2020-01-01";
            string cipher = RSA.EncryptProcess(text, RSA.GetD(), RSA.GetN());
            Assert.Equal(text, RSA.DecryptProcess(cipher, RSA.GetE(), RSA.GetN()));
            // key bytes are big-endian and unsigned; hex and bytes come back without leading zeros
            BigInteger b = new BigInteger(new byte[] { 0x00, 0x80, 0x01 });
            Assert.Equal("8001", b.ToHexString());
            Assert.Equal(new byte[] { 0x80, 0x01 }, new BigInteger("08001", 16).getBytes());
        }
    }
}
