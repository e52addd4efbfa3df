using System.Linq;
using System.IO.Compression;
using System.IO;

namespace ICSharpCode.Core
{
    public class szDataTransmission
    {
        public byte[] Compression(byte[] data, CompressionMode mode)
        {
            DeflateStream stream = null;
            try
            {
                if (mode == System.IO.Compression.CompressionMode.Compress)
                {
                    MemoryStream ms = new MemoryStream();
                    stream = new DeflateStream(ms, mode, true);

                    stream.Write(data, 0, data.Length);
                    // Closing flushes the final Deflate block; ToArray before this would return
                    // incomplete output. leaveOpen keeps ms readable afterwards.
                    stream.Close();

                    return ms.ToArray();
                }
                else
                {
                    MemoryStream ms1 = new MemoryStream();
                    ms1.Write(data, 0, data.Length);
                    ms1.Flush();
                    // Rewind so the DeflateStream reads the written bytes from the start.
                    ms1.Position = 0;

                    stream = new DeflateStream(ms1, mode, true);
                    MemoryStream msArray = new MemoryStream();
                    int size = 1024;
                    byte[] writeData = new byte[size];
                    int bytesRead = 0;

                    do
                    {
                        bytesRead = stream.Read(writeData, 0, size);
                        // A zero-byte read is retried once; the loop ends only when the retry also
                        // returns 0.
                        if (bytesRead == 0)
                        {
                            bytesRead = stream.Read(writeData, 0, size);
                        }

                        msArray.Write(writeData, 0, bytesRead);
                    } while (bytesRead != 0);

                    stream.Close();
                    return msArray.ToArray();
                }
            }
            catch
            {
                if (stream != null)
                    stream.Close();
                return null;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }
        }
    }
}
