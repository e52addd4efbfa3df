/*
 * Compresses and decompresses byte arrays, files and strings as single-entry zip archives through
 * SharpZipLib, and encrypts or decrypts files and strings with DES. The file and string
 * compression helpers all funnel into m_ByteToZip and m_ByteUnZipToByte. The string forms carry
 * the compressed bytes inside a string, one character per byte. The DES methods build the key from
 * the first eight characters of the caller's key string and pass the shared Keys array as the
 * initialization vector, so encryption and decryption must use the same key string. Many methods
 * catch every exception and hand back their input unchanged, or false, instead of throwing.
 */
namespace ICSharpCode.SharpZipLib
{
    /// <summary> 本类说明：本类是用于文件压缩和解压缩的类。 </summary>
    /// 使用了属于第三方的类库SharpZipLib,版本为 0.85.4。
    public class Main
    {
        #region 文件压缩文件解压缩
        /// <summary> 把一个文件压缩为数据 </summary>
        public byte[] m_FileZipToByte(string FileToZip)
        {
            // A missing path throws FileNotFoundException before any stream is opened.
            if (!System.IO.File.Exists(FileToZip))
            {
                throw new System.IO.FileNotFoundException("The specified file " + FileToZip + " could not be found. Zipping aborderd");
            }

            // FileShare.ReadWrite lets the file be read even while another process has it open for
            // writing.
            System.IO.FileStream StreamToZip = new System.IO.FileStream(FileToZip, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);

            return m_StreamToZipByte(StreamToZip);
        }
        /// <summary> 把文件流压缩为数据 </summary>
        public byte[] m_StreamToZipByte(System.IO.FileStream StreamToZip)
        {
            // SafeReadStream yields a byte array, which m_ByteToZip then compresses as a whole.
            byte[] baToZip = ZALVAFEN.Public.FileOperation.SafeReadStream(StreamToZip);

            return m_ByteToZip(baToZip);
        }
        /// <summary> 把压缩数据为解压到字节数组中 </summary>
        public byte[] m_ByteUnZipToByte(byte[] DataByte)
        {
            // Stays null when DataByte is null or the archive has no entry, so the caller gets
            // null in both cases.
            byte[] baUnZip = null;
            if (DataByte != null)
            {
                ICSharpCode.SharpZipLib.Zip.ZipInputStream s = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(new System.IO.MemoryStream(DataByte));

                try
                {
                    // Only the first entry is read, and any further entries are ignored.
                    ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = s.GetNextEntry();
                    if (theEntry != null)
                    {
                        // The buffer is sized from the stream's Length and filled by a single Read
                        // call.
                        baUnZip = new byte[s.Length];
                        s.Read(baUnZip, 0, baUnZip.Length);
                    }
                }
                catch
                {
                    // On any exception the input is returned as is, so data that fails to
                    // decompress passes through unchanged.
                    baUnZip = DataByte;
                }
                finally
                {
                    s.Close();
                }
                 
            }
            return baUnZip;
        }
        /// <summary> 把数据封装为SharpZipLib文件格式 </summary>
        public byte[] m_ByteToZip(byte[] DataByte)
        {
            byte[] baZip = null;
            System.IO.MemoryStream mo = new System.IO.MemoryStream();
            try
            {
                ICSharpCode.SharpZipLib.Zip.ZipOutputStream s = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(mo);
                // The archive holds one entry with the fixed name ZippedFile. The unzip methods
                // here use the name only for the directory check in m_ByteUnZipToFile.
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = new ICSharpCode.SharpZipLib.Zip.ZipEntry("ZippedFile");
                s.PutNextEntry(theEntry);

                s.Write(DataByte, 0, DataByte.Length);
                s.Flush();
                // Close finishes the archive into mo. MemoryStream.ToArray still works after its
                // stream is closed, which is why the bytes are taken afterwards.
                s.Close();
                baZip = mo.ToArray();
            }
            catch
            {
                // On failure the input comes back uncompressed; a null DataByte throws at Write
                // and so returns null.
                baZip = DataByte;
            }
            return baZip;
        }

        /// <summary> 把压缩数据解压到文件 </summary>
        public void m_ByteUnZipToFile(byte[] btObj,string UnZipFile)
        {
            ICSharpCode.SharpZipLib.Zip.ZipInputStream zipinput = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(new System.IO.MemoryStream(btObj));
            try
            {
                ICSharpCode.SharpZipLib.Zip.ZipEntry theEntry = zipinput.GetNextEntry();
                if (theEntry != null)
                {
                    // GetFileName is empty when the entry name ends in a directory separator, so a
                    // directory entry writes nothing. Otherwise the data goes to UnZipFile,
                    // whatever the entry is called.
                    string entryFileName = System.IO.Path.GetFileName(theEntry.Name);
                    if (entryFileName != string.Empty)
                    {
                        using (System.IO.FileStream streamWriter = System.IO.File.Create(UnZipFile))
                        {
                        int size = 2048;
                        byte[] data = new byte[size];
                        while (true)
                        {
                            // Read returns 0 at the end of the entry, which ends the loop. For
                            // example, a 5000-byte entry is copied as chunks of 2048, 2048 and 904
                            // bytes.
                            size = zipinput.Read(data, 0, data.Length);
                            if (size > 0)
                                streamWriter.Write(data, 0, size);
                            else
                                break;

                        }
                        streamWriter.Close();
                        }
                    }
                }
            }
            catch
            {
                // If unzipping fails, the raw input bytes are written to UnZipFile instead,
                // matching the pass-through in m_ByteUnZipToByte.
                System.IO.FileStream streamWriter = System.IO.File.Create(UnZipFile);
                streamWriter.Write(btObj, 0, btObj.Length);
                streamWriter.Close();
            }
            finally
            {
                zipinput.Close();
            }
        }
        #endregion
        #region 处理字符串文件压缩格式类似SharpZipLib

        /// <summary> 字符串类型数据的压缩操作 </summary> 
        public string m_StringZipToString(string strWaitZip)
        {
            // The Default encoding turns the text into bytes. Code page 28591 (ISO-8859-1) maps
            // every byte value to exactly one character, so the compressed bytes survive as a
            // string and m_StringUnZipToString can get them back.
            return System.Text.Encoding.GetEncoding(28591).GetString(m_ByteToZip(System.Text.Encoding.Default.GetBytes(strWaitZip)));
        }

        /// <summary> 字符串类型数据的解压缩操作 </summary>
        public string m_StringUnZipToString(string strWaitZip)
        {
            // Reverses m_StringZipToString. The text is decoded with the same Default encoding, so
            // both sides must run with the same system code page.
            return System.Text.Encoding.Default.GetString(m_ByteUnZipToByte(System.Text.Encoding.GetEncoding(28591).GetBytes(strWaitZip)));
        }
        #endregion

        #region DES加密解密
        //默认密钥向量
        byte[] Keys = { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };
        /// <summary>
        /// DES文件加密
        /// </summary>
        public bool EncryptDES(string inFilePath, string outFilePath, string encryptKey)
        {
            // Keys is passed as the initialization vector and rgbKey below as the DES key, so
            // decryption needs the same Keys array and the same first eight key characters.
            byte[] Key = Keys;
            System.IO.FileStream fin = null;
            System.IO.FileStream fout = null;
            try
            {
                // Substring throws for a key shorter than 8 characters. DES also needs exactly 8
                // key bytes, so non-ASCII characters that UTF-8 encodes in several bytes fail too.
                // Both cases end in the catch, which returns false.
                byte[] rgbKey = System.Text.Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));

                fin = new System.IO.FileStream(inFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                fout = new System.IO.FileStream(outFilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                // OpenOrCreate keeps an existing file's bytes, so truncating here stops a shorter
                // output from leaving old data at the end.
                fout.SetLength(0);
                //Create variables to help with read and write.
                byte[] bin = new byte[100];
                //This is intermediate storage for the encryption.
                long rdlen = 0;
                //This is the total number of bytes written.
                long totlen = fin.Length;
                //This is the total length of the input file.
                int len;
                //This is the number of bytes to be written at a time.
                System.Security.Cryptography.DES des = new System.Security.Cryptography.DESCryptoServiceProvider();
                System.Security.Cryptography.CryptoStream encStream = new System.Security.Cryptography.CryptoStream(fout, des.CreateEncryptor(rgbKey,Key),
                System.Security.Cryptography.CryptoStreamMode.Write);
                // Reads until fin.Length bytes are consumed, in 100-byte chunks. With the default
                // CBC mode and PKCS7 padding, a 250-byte file is read as 100, 100 and 50 bytes and
                // yields 256 encrypted bytes.
                while (rdlen < totlen)
                {
                    len = fin.Read(bin, 0, 100);
                    encStream.Write(bin, 0, len);
                    rdlen = rdlen + len;
                }
                // Closing the CryptoStream writes the final padded block and also closes fout. The
                // later Close calls, including those in finally, repeat it.
                encStream.Close();
                fout.Close();
                fin.Close();
                return true;
            }
            catch
            {
                // Any failure, such as a missing input file or a bad key, reports false. By then
                // fout may already be truncated or partly written.
                return false;
            }
            finally
            {
                if (fout != null) fout.Close();
                if (fin != null) fin.Close();
            }
        }
        /// <summary>
        /// DES文件解密
        /// </summary>
        public bool DecryptDES(string inFilePath, string outFilePath, string decryptKey)
        {
            byte[] Key = Keys;
            System.IO.FileStream fin = null;
            System.IO.FileStream fout = null;
            try
            {
                byte[] rgbKey = System.Text.Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));

                fin = new System.IO.FileStream(inFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                fout = new System.IO.FileStream(outFilePath, System.IO.FileMode.OpenOrCreate, System.IO.FileAccess.Write);
                fout.SetLength(0);
                //Create variables to help with read and write.
                byte[] bin = new byte[100];
                //This is intermediate storage for the encryption.
                long rdlen = 0;
                //This is the total number of bytes written.
                long totlen = fin.Length;
                //This is the total length of the input file.
                int len;
                //This is the number of bytes to be written at a time.
                System.Security.Cryptography.DES des = new System.Security.Cryptography.DESCryptoServiceProvider();
                // Same loop as the file EncryptDES but through a decryptor. A wrong key or damaged
                // input usually fails padding removal when the stream closes, so the method
                // returns false after writing part of the output.
                System.Security.Cryptography.CryptoStream encStream = new System.Security.Cryptography.CryptoStream(fout, des.CreateDecryptor(rgbKey, Key),
                System.Security.Cryptography.CryptoStreamMode.Write);
                while (rdlen < totlen)
                {
                    len = fin.Read(bin, 0, 100);
                    encStream.Write(bin, 0, len);
                    rdlen = rdlen + len;
                }
                encStream.Close();
                fout.Close();
                fin.Close();
                return true;
            }
            catch
            {
                return false;
            }
            finally
            {
                if (fout != null) fout.Close();
                if (fin != null) fin.Close();
            }
        }
        /// <summary>
        /// DES数据加密
        /// </summary>
        public string EncryptDES(string encryptStr, string encryptKey)
        {
            try
            {
                // Follows the same key rules as the file methods: fewer than 8 characters, or more
                // than 8 UTF-8 bytes in them, sends control to the catch.
                byte[] rgbKey = System.Text.Encoding.UTF8.GetBytes(encryptKey.Substring(0, 8));
                byte[] Key = Keys;
                byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(encryptStr);

                System.Security.Cryptography.DESCryptoServiceProvider dCSP = new System.Security.Cryptography.DESCryptoServiceProvider();
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cStream = new System.Security.Cryptography.CryptoStream(mStream,dCSP.CreateEncryptor(rgbKey, Key), System.Security.Cryptography.CryptoStreamMode.Write);
                cStream.Write(inputBytes, 0, inputBytes.Length);
                // FlushFinalBlock adds the PKCS7 padding block. For example, "abc" (3 bytes)
                // becomes 8 cipher bytes and a 12-character Base64 string.
                cStream.FlushFinalBlock();
                return System.Convert.ToBase64String(mStream.ToArray());
            }
            catch
            {
                // On any failure the plain input string is returned unchanged.
                return encryptStr;
            }
        }
        /// <summary>
        /// DSE数据解密
        /// </summary>
        public string DecryptDES(string decryptStr, string decryptKey)
        {
            try
            {
                byte[] rgbKey = System.Text.Encoding.UTF8.GetBytes(decryptKey.Substring(0, 8));
                byte[] Key = Keys;
                // Input must be Base64 from the string EncryptDES. Invalid Base64, a different key
                // or bad padding throws and lands in the catch.
                byte[] inputBytes = System.Convert.FromBase64String(decryptStr);
                System.Security.Cryptography.DESCryptoServiceProvider DCSP = new System.Security.Cryptography.DESCryptoServiceProvider();
                System.IO.MemoryStream mStream = new System.IO.MemoryStream();
                System.Security.Cryptography.CryptoStream cStream = new System.Security.Cryptography.CryptoStream(mStream,DCSP.CreateDecryptor(rgbKey, Key), System.Security.Cryptography.CryptoStreamMode.Write);
                cStream.Write(inputBytes, 0, inputBytes.Length);
                cStream.FlushFinalBlock();
                // Bytes are decoded as UTF-8, matching the encoding the string EncryptDES used
                // before encrypting.
                return System.Text.Encoding.UTF8.GetString(mStream.ToArray());
            }
            catch
            {
                // On any failure the input string is returned as it came in.
                return decryptStr;
            }
        }
        #endregion
    }
}
