/*
 * Keeps a System.Numerics.BigInteger, which stores little-endian two's-complement bytes, and
 * converts to and from the big-endian unsigned form at the constructors and in getBytes and
 * ToHexString.
 */
using System;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// Arbitrary-size integer for RSA's textbook block arithmetic: built from big-endian unsigned
    /// bytes (as RSA key XML holds them) or from digits in a radix, and handing back upper-case hex
    /// or big-endian bytes without leading zeros.
    /// </summary>
    public class BigInteger
    {
        private readonly System.Numerics.BigInteger value;

        private BigInteger(System.Numerics.BigInteger value)
        {
            this.value = value;
        }

        /// <summary>
        /// 大端无符号字节
        /// </summary>
        public BigInteger(byte[] inData)
        {
            // The array is one byte longer than the input, so the most significant byte after
            // reversal stays zero and the value is read as non-negative: input {0x80} becomes
            // {0x80, 0x00}, which is 128 rather than -128; empty input gives zero.
            byte[] little = new byte[inData.Length + 1];
            for (int i = 0; i < inData.Length; i++)
                little[i] = inData[inData.Length - 1 - i];
            value = new System.Numerics.BigInteger(little);
        }

        /// <summary>
        /// 按进制(2-36)解析的数字串，可带前导负号
        /// </summary>
        public BigInteger(string value, int radix)
        {
            System.Numerics.BigInteger result = System.Numerics.BigInteger.Zero;
            bool negative = value.StartsWith("-");
            for (int i = negative ? 1 : 0; i < value.Length; i++)
            {
                char c = char.ToUpperInvariant(value[i]);
                // Any character that is neither a digit nor a letter gets radix as its value so
                // that it fails the check below; in radix 16, "1F" gives 1*16 + 15 = 31, and "" or
                // "-" gives zero.
                int digit = c >= '0' && c <= '9' ? c - '0' : c >= 'A' && c <= 'Z' ? c - 'A' + 10 : radix;
                if (digit >= radix)
                    throw new FormatException("Invalid digit '" + value[i] + "' for radix " + radix + ".");
                result = result * radix + digit;
            }
            this.value = negative ? -result : result;
        }

        public BigInteger modPow(BigInteger exp, BigInteger n)
        {
            System.Numerics.BigInteger r = System.Numerics.BigInteger.ModPow(value, exp.value, n.value);
            // ModPow's remainder takes the sign of the base, so a negative base can give a
            // negative result; adding n moves it into 0..n-1.
            return new BigInteger(r.Sign < 0 ? r + n.value : r);
        }

        public string ToHexString()
        {
            // Format "X" can put a leading 0 to mark the value as positive, e.g. 255 gives "0FF",
            // so zeros are trimmed; zero trims to "" and is returned as "0".
            string hex = System.Numerics.BigInteger.Abs(value).ToString("X").TrimStart('0');
            if (hex == "")
                return "0";
            return value.Sign < 0 ? "-" + hex : hex;
        }

        /// <summary>
        /// 大端字节，无前导零(零为一个0字节)
        /// </summary>
        public byte[] getBytes()
        {
            // The sign is dropped by Abs, so -5 and 5 give the same bytes.
            byte[] little = System.Numerics.BigInteger.Abs(value).ToByteArray();
            int length = little.Length;
            // Strips the high zero bytes that ToByteArray adds as a sign byte, but keeps at least
            // one byte: 128 gives {0x80, 0x00}, then {0x80}; zero gives {0}.
            while (length > 1 && little[length - 1] == 0)
                length--;
            byte[] big = new byte[length];
            for (int i = 0; i < length; i++)
                big[i] = little[length - 1 - i];
            return big;
        }
    }
}
