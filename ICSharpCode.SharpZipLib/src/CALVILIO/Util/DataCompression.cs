#region Using directives

using System;
using System.Data;
using System.Text;
using System.IO;
using System.Xml;
using System.Security;
using System.Security.Cryptography;
using ICSharpCode.SharpZipLib.GZip;

#endregion

namespace CALVILIO.Util
{
	/// <summary>
	/// Static-only helper: every method builds its own streams and keeps no state, so calls share
	/// nothing.
	/// </summary>
	public sealed class DataCompression
	{
		private DataCompression()
		{
		}

		/// <summary>
		/// Compress the DataSet passed as parameter and return and compressed byte array.
		/// </summary>
		public static byte[] Compress(DataSet dataset)
		{
			MemoryStream ms = new MemoryStream();
			GZipOutputStream gzip = new GZipOutputStream(ms);
			XmlTextWriter xmlWriter = new XmlTextWriter(gzip, Encoding.UTF8);

			// Embedding the schema lets Uncompress rebuild tables and column types without a
			// separate schema.
			dataset.WriteXml(xmlWriter, XmlWriteMode.WriteSchema);
			// Finish writes the gzip trailer; without it the buffer holds an incomplete stream
			// that GZipInputStream cannot read.
			gzip.Finish();

			byte[] buftemp = new byte[ms.Length];
			// GetBuffer returns the whole internal array, which can be longer than the data, so
			// only ms.Length bytes are copied.
			Array.Copy(ms.GetBuffer(),0, buftemp, 0, buftemp.Length);	
			ms.Close();

			return buftemp;
		}
		
		/// <summary>
		/// Uncompress a byte array and return a DataSet. The byte array must have been created by Compress function
		/// of this class
		/// </summary>
		public static DataSet Uncompress(byte[] data)
		{
			MemoryStream ms = new MemoryStream(data);
			GZipInputStream gzip = new GZipInputStream(ms);
			XmlTextReader xmlReader = new XmlTextReader(gzip);
			DataSet ds = new DataSet();
			ds.ReadXml(xmlReader);
			return ds;
		}

		/// <summary>
		/// Compress a file indicated in path and return a compressed byte array.
		/// </summary>
		public static byte[] Compress(string path)
		{
			FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read);
			MemoryStream ms = new MemoryStream();
			GZipOutputStream gzip = new GZipOutputStream(ms);

			byte[] bufin = new Byte[fs.Length];
			fs.Read(bufin, 0, bufin.Length);

			gzip.Write(bufin, 0, bufin.Length);
			gzip.Finish();

			fs.Close();

			byte[] buftemp = new byte[ms.Length];
			Array.Copy(ms.GetBuffer(), 0, buftemp, 0, buftemp.Length);	
			ms.Close();

			return buftemp;
		}

		/// <summary>
		/// Uncompress a byte array and return a file on the path indicated
		/// </summary>
		public static void UncompressToFile(string path, byte[] data)
		{
			MemoryStream ms = new MemoryStream(data);
			GZipInputStream gzip = new GZipInputStream(ms);
			// FileMode.Create overwrites any existing file at path.
			FileStream fs = new FileStream(path, FileMode.Create);

			// Decompressed size is unknown in advance, so output is copied in 64 KB chunks until
			// Read returns 0.
			byte[] bufout = new Byte[65536];
			int read;
			try
			{
				while ((read = gzip.Read(bufout, 0, bufout.Length)) > 0)
				{
					fs.Write(bufout, 0 , read);
				}
			}
			finally
			{
				fs.Close();
			}
		}
	}
}
