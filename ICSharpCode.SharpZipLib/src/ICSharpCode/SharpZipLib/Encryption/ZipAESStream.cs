using ICSharpCode.SharpZipLib.Core;
using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace ICSharpCode.SharpZipLib.Encryption
{
    /// <summary>
    /// CryptoStream over a ZIP AES transform; reads fill the caller's buffer where possible, writes
    /// pass through unchanged.
    /// </summary>
    class ZipAESStream : CryptoStream
    {
        public ZipAESStream(Stream stream, ICryptoTransform transform, CryptoStreamMode mode)
            : base(stream, transform, mode)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int Read(byte[] outBuffer, int offset, int count)
        {
            // Here we attempt to fill the buffer by reading more than once if need be
            int numBytes = 0;
            int numToRead = count;
            do
            {
                // base.Read may return fewer bytes than asked before the data ends, so the loop
                // keeps reading into the unfilled tail of the buffer.
                int readResult = base.Read(outBuffer, offset, numToRead);
                // Zero means the underlying data is exhausted, so fewer than count bytes are
                // returned; count zero returns zero.
                if (readResult == 0)
                {
                    break;
                }
                numBytes += readResult;
                numToRead -= readResult;
                offset += readResult;
            }
            while (numBytes < count);

            return numBytes;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void Write(byte[] buffer, int offset, int count)
        {
            base.Write(buffer, offset, count);
        }
    }
}
