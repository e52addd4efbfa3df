/*
 * Keeps XML files on disk in encrypted, compressed form and hands back their plain text.
 * ReadXmlFile checks the first six bytes for a plain root tag. A plain file is read, replaced on
 * disk by its encrypted form, and its text returned. Otherwise Decryptor skips a 16-byte header
 * and Rijndael-decrypts the rest, the result is Base64-decoded and DeCompress un-GZips it.
 * WriteXmlFile runs the reverse chain: UTF-8, GZip, Base64, then Encryptor, which writes the
 * header followed by the ciphertext.
 */
using System;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.IO;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace ICSharpCode.SharpDevelop
{
    class cPublic
    {

        #region 压缩解压方法


        public static byte[] Compress(byte[] buffer)
        {
            MemoryStream _stream = new MemoryStream();
            // leaveOpen is true so _stream stays readable after the GZip stream closes. The close
            // must come first because GZip writes its final data and footer only on close.
            System.IO.Compression.GZipStream _zipStream = new System.IO.Compression.GZipStream(_stream, System.IO.Compression.CompressionMode.Compress, true);
            _zipStream.Write(buffer, 0, buffer.Length);
            _zipStream.Close();
            long _length = _stream.Length;
            _stream.Position = 0;
            byte[] _bytes = new byte[_length];
            _stream.Read(_bytes, 0, (int)_length);
            _stream.Close();
            return _bytes;
        }
        /// <summary>
        /// Returns null instead of throwing when the input is not valid GZip; ReadXmlFile treats
        /// null as an empty result.
        /// </summary>
        public static byte[] DeCompress(byte[] buffer)
        {
            MemoryStream _stream = new MemoryStream();
            _stream.Write(buffer, 0, buffer.Length);
            _stream.Position = 0;
            long _length = _stream.Length;
            System.IO.Compression.GZipStream _zipStream = new System.IO.Compression.GZipStream(_stream, System.IO.Compression.CompressionMode.Decompress);
            try
            {
                MemoryStream _out = new MemoryStream();
                _zipStream.CopyTo(_out);
                byte[] _bytes = _out.ToArray();
                int i = _bytes.Length;

                byte[] _data = new byte[i];

                // Copies _bytes element by element into an array of the same length, so _data
                // equals _out.ToArray().
                for (int j = 0; j < i; j++)
                {
                    _data[j] = _bytes[j];
                }
               
                _stream.Close();
                return _data;
            }
            catch
            {
                _stream.Close();
                return null;
            }
        }

        /// <summary>
        /// Reads in steps of 100 bytes until Read returns 0, and returns the total. The buffer
        /// needs 100 free bytes beyond the data read so far, even on the last, empty read. For
        /// example, a 250-byte stream reads at offsets 0, 100 and 200, then needs room at offset
        /// 250, so the buffer must hold at least 350 bytes.
        /// </summary>
        public static Int32 ReadAllBytesFromStream(Stream stream, byte[] buffer)
        {
            Int32 dataReadTimes = 0;
            Int32 dataReadTotalLength = 0;
            while (true)
            {
                Int32 dataReadLength = stream.Read(buffer, dataReadTimes, 100);
                if (dataReadLength == 0)
                    break;
                dataReadTimes += dataReadLength;
                dataReadTotalLength += dataReadLength;
            }
            return dataReadTotalLength;
        }
        #endregion
        #region 加密解密方法
        /// <summary>
        /// 判断是否为标记XML
        /// </summary>
        public static bool isAsciiXMLFile(string filename)
        {
            // The match must be exact from byte 0. A byte order mark, leading whitespace, an XML
            // declaration, a file shorter than six bytes (ReadByte returns -1) or a file that
            // cannot be opened all give false.
            int[] dd = new int[6] { 60, 114, 111, 111, 116, 32 };//<root
            int[] recvint = new int[6];
            bool isAscii = true;
            try
            {
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
                long filelength = fs.Length;
                for (int i = 0; i < 6; i++)
                {
                    recvint[i] = fs.ReadByte();
                    if (recvint[i] != dd[i])
                    {
                        isAscii = false;
                        break;
                    }
                }
                fs.Close();
            }
            catch
            {
                isAscii = false;
            }

            return isAscii;

        }

        /// <summary>
        /// 加密函数
        /// </summary>
        public static long Encryptor(string ss, string FileName)
        {
            byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
            byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
            RijndaelManaged r = new RijndaelManaged();
            byte[] input = Encoding.UTF8.GetBytes(ss);

            MemoryStream msEn = new MemoryStream();
            CryptoStream cs = new CryptoStream(msEn, r.CreateEncryptor(Key, IV), CryptoStreamMode.Write);
            cs.Write(input, 0, input.Length);
            // Writes the padded final block; without it msEn would lack the last block and
            // decryption would fail.
            cs.FlushFinalBlock();
            long datalength = msEn.Length;
            msEn.Position = 0;

            string FileDir = Path.GetDirectoryName(FileName);
            if (!Directory.Exists(FileDir))
            {
                Directory.CreateDirectory(FileDir);
            }

            // FileMode.Create truncates any existing file, so a plain XML file is overwritten in
            // place.
            FileStream fs = File.Open(FileName, FileMode.Create, FileAccess.Write);
            byte[] data = new byte[msEn.Length + 16];
            // The ciphertext is read into data starting at offset 16, which leaves room for the
            // header bytes filled below.
            msEn.Read(data, 16, (int)msEn.Length);

            string VSS="JSM120901";
            int j=0;
            for (int i = 0; i < VSS.Length; i++)
            {
                data[i] = (byte)VSS[i];
                j++;
            }
            int VersionC=1;
            int VersionD = 1;

            data[j] = (byte)(VersionC >> 8);
            j=j+1;
            data[j] = (byte)(VersionC & 0x11111111);
            j=j+1;
            data[j] = (byte)(VersionD >> 8);
            j=j+1;
            data[j] = (byte)(VersionD & 0x11111111);
            j=j+1;
           
          

            fs.Write(data, 0, (int)msEn.Length + 16);
            fs.Close();
            cs.Close();
            msEn.Close();

            return datalength;
        }
        /// <summary>
        /// 解密
        /// </summary>
        public static byte[] Decryptor(string filename)
        {
            byte[] Key = Encoding.ASCII.GetBytes("KEY_PLACEHOLDER_32_BYTES_LONG___");
            byte[] IV = Encoding.ASCII.GetBytes("IV_PLACEHOLDER16");
            RijndaelManaged r = new RijndaelManaged();
            if (File.Exists(filename))
            {
                FileStream fs = File.Open(filename, FileMode.Open, FileAccess.Read);

                try
                {
                    byte[] sourceByt;
                    byte[] data = new byte[16];
                    // The header is read only to skip it; its marker and version bytes are not
                    // checked.
                    fs.Read(data, 0, 16);
                    sourceByt = new byte[fs.Length - 16];
                    fs.Read(sourceByt, 0, (int)fs.Length - 16);
                    MemoryStream msDe = new MemoryStream();
                    msDe.Write(sourceByt, 0, (int)fs.Length - 16);
                    msDe.Position = 0;
                    CryptoStream csDe = new CryptoStream(msDe, r.CreateDecryptor(Key, IV), CryptoStreamMode.Read);
                    StreamReader srDe = new StreamReader(csDe);

                    MemoryStream msWr = new MemoryStream();
                    StreamWriter sw = new StreamWriter(msWr);
                    // The decrypted bytes pass through a string and back to UTF-8 bytes. Since the
                    // encrypted content is Base64 text, the bytes come out unchanged.
                    sw.Write(srDe.ReadToEnd());
                    sw.Flush();
                    byte[] rev = new byte[msWr.Length];
                    msWr.Position = 0;
                    msWr.Read(rev, 0, rev.Length);
                    msWr.Close();
                    sw.Close();
                    srDe.Close();
                    fs.Close();
                    return rev;
                }
                catch (Exception ex)
                {
                    fs.Close();
                }
            }



            return null;
        }
        #endregion
        /// <summary>
        /// 读取XML文件
        /// </summary>
        public static string ReadXmlFile(string filename)
        {

            if (isAsciiXMLFile(filename))
            {
                FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read, FileShare.Read);
                string ssXml = "";
                try
                {
                    byte[] data = new byte[fs.Length];
                    fs.Read(data, 0, (int)fs.Length);
                    // Closing here frees the file before Encryptor reopens the same path for
                    // writing; this stream's FileShare.Read would otherwise block that open. The
                    // second Close in finally has no further effect.
                    fs.Close();
                    ssXml = Encoding.UTF8.GetString(data);

                    byte[] compressData = Encoding.UTF8.GetBytes(ssXml);
                    byte[] encompress = Compress(compressData);
                    string needbase64 = Convert.ToBase64String(encompress);
                    //开始对文件加密

                    Encryptor(needbase64, filename);

                    return ssXml;

                }
                catch
                {

                }
                finally
                {
                    fs.Close();
                }
                return ssXml;
            }
            else
            {
                // A missing or undecryptable file gives "", but text that is not valid Base64
                // makes FromBase64String throw FormatException.
                byte[] olddata = Decryptor(filename);
                if (olddata == null)
                    return "";

                string stuts = Encoding.UTF8.GetString(olddata);
                byte[] frombase64 = Convert.FromBase64String(stuts);
                byte[] decom = DeCompress(frombase64);
                if (decom == null)
                    return "";
                return Encoding.UTF8.GetString(decom);
            }
        }
        /// <summary>
        /// Applies the same chain as the plain-file branch of ReadXmlFile, so ReadXmlFile can read
        /// the result back.
        /// </summary>
        public static void WriteXmlFile(string ssXml, string filename)
        {
            byte[] _data = Encoding.UTF8.GetBytes(ssXml);
            byte[] temp = Compress(_data);

            string needbase64 = Convert.ToBase64String(temp);

            Encryptor(needbase64, filename);
            return;
           

        }

        /// <summary>
        /// Returns ss unchanged.
        /// </summary>
        public static string EncrypString(string ss)
        {

              return ss;
        }

        /// <summary>
        /// Returns ss unchanged.
        /// </summary>
        public static string DecrypString(string ss)
        {

              return ss;
        }
    }



}
