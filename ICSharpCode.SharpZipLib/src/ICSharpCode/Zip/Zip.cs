using System;

using System.IO;
using System.Security.Cryptography;

namespace ICSharpCode.Zip
{
	/// <summary>
	/// Summary description for Zip.
	/// </summary>
	public class Zip
	{
		//-----------------------------------
		//ファイルの圧縮
		//-----------------------------------
		/// <summary>
		/// ファイル群の圧縮
		/// </summary>
		/// <param name="filesPath">圧縮ファイル群</param>
		/// <param name="zipFilePath">出力zipファイル</param>
		/// <returns>成功：true</returns>
		public static bool CreateZipFile(string filesPath, string zipFilePath)
		{
			//圧縮対象ファイル
			if(System.IO.Directory.Exists(filesPath) == false){
				return false;
			}
			string[] filenames = System.IO.Directory.GetFiles(filesPath);
			if(filenames.Length <= 0){
				return false;
			}

			//出力ファイル削除
			System.IO.FileStream ostream = null;
			try{
				System.IO.FileInfo fi = new System.IO.FileInfo(zipFilePath);
				// Hidden and read-only flags are cleared first because File.Delete refuses a
				// read-only file; any failure, including a missing file, is ignored and
				// FileMode.Create then overwrites.
				System.IO.File.SetAttributes(zipFilePath, fi.Attributes & ~System.IO.FileAttributes.Hidden & ~System.IO.FileAttributes.ReadOnly);
				System.IO.File.Delete( zipFilePath);
			}catch(Exception){
			}

			try{
				ostream = new System.IO.FileStream(zipFilePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
			}catch(Exception){
				return false;
			}
			
			ICSharpCode.SharpZipLib.Zip.ZipOutputStream zipStream = null;
			try{
				zipStream = new ICSharpCode.SharpZipLib.Zip.ZipOutputStream(ostream); //SharpZipLib
			}catch(Exception){
				ostream.Close();
				return false;
			}
			
			zipStream.SetLevel(9);

			byte[] buffer = new byte[ 4096 ];
			int readen = 0;
			ICSharpCode.SharpZipLib.Zip.ZipEntry entry = null;
			string basename = "";
			// Entries use only the file name, so subfolders are never included and the archive is
			// flat.
			foreach( string fname in filenames ){
				basename = System.IO.Path.GetFileName(fname);
				
				entry = new ICSharpCode.SharpZipLib.Zip.ZipEntry( basename );
				entry.DateTime = System.DateTime.Now;
				zipStream.PutNextEntry( entry );

				// A file that cannot be read is left as an empty entry in the archive and the
				// result is still true.
				try{
					using(System.IO.FileStream istream = System.IO.File.OpenRead( fname )){
						while( 0 < (readen = istream.Read( buffer, 0, 4096 )) )
							zipStream.Write( buffer, 0, readen );
					}
				}catch(Exception){
				}
				
			}

			zipStream.Finish( );
			zipStream.Close( );
			
			return true;
		}

		//-----------------------------------
		//ファイルの展開
		//-----------------------------------
		/// <summary>
		/// ファイルの展開
		/// </summary>
		/// <param name="filesPath">展開先</param>
		/// <param name="zipFilePath">zipファイルパス</param>
		/// <returns>成功：true</returns>
		public static bool UnZipFile(string filesPath, string zipFilePath)
		{
			//展開先を削除
			try{
				// The target folder is wiped before extracting, so anything already in it is lost
				// even if extraction then fails.
				System.IO.Directory.Delete(filesPath, true);
			}catch(Exception){ 
			}

			//展開先を作る
			try{
				System.IO.Directory.CreateDirectory(filesPath);
			}catch(Exception){
			}

			// On every failure path the freshly created folder is removed again, so false leaves
			// no target folder behind.
			if(System.IO.File.Exists(zipFilePath) == false){
				try{
					System.IO.Directory.Delete(filesPath, true);
				}catch(Exception){ 
				}
				return false;
			}

			//Stream
			System.IO.FileStream istream = null;
			try{
				istream = new System.IO.FileStream(zipFilePath, System.IO.FileMode.Open, System.IO.FileAccess.Read);

				if(istream.Length <= 0){
					try{
						System.IO.Directory.Delete(filesPath, true);
					}catch(Exception){ 
					}
					return false;
				}
			}catch(Exception){
				try{
					System.IO.Directory.Delete(filesPath, true);
				}catch(Exception){ 
				}
				return false;
			}

			ICSharpCode.SharpZipLib.Zip.ZipInputStream zipStream  = null;
			try{
				zipStream = new ICSharpCode.SharpZipLib.Zip.ZipInputStream(istream);
			}catch(Exception){
				istream.Close();
				try{
					System.IO.Directory.Delete(filesPath, true);
				}catch(Exception){ 
				}
				return false;
			}

			
			//圧縮されたファイル
			string fname = "";
			int size = 2048;
			System.IO.FileStream ostream = null;
			byte[] data = new byte[2048];
			
			// The trailing separator makes the prefix check below match only paths inside the
			// folder, so a sibling such as "out2" does not pass for "out".
			string baseFullPath = System.IO.Path.GetFullPath(filesPath + System.IO.Path.DirectorySeparatorChar);
			
			ICSharpCode.SharpZipLib.Zip.ZipEntry entry = zipStream.GetNextEntry();
			
			while (entry != null) {
				fname = entry.Name;

				if(string.IsNullOrWhiteSpace(fname)){
					entry = zipStream.GetNextEntry();
					continue;
				}
				
				fname = System.IO.Path.Combine(filesPath, fname);

				string fullName = System.IO.Path.GetFullPath(fname);
				// Entries whose combined path resolves outside the target folder, for example
				// through "..", are skipped rather than written.
				if(!fullName.StartsWith(baseFullPath, StringComparison.OrdinalIgnoreCase)){
					entry = zipStream.GetNextEntry();
					continue;
				}

				// The entry's folder is created first; a folder entry needs nothing more.
				System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(fullName));
				if(entry.IsDirectory){
					entry = zipStream.GetNextEntry();
					continue;
				}
				ostream = new System.IO.FileStream(fullName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
				
				while (true) {
					size = zipStream.Read(data, 0, 2048);
					if (size <= 0) break;
					ostream.Write(data, 0, size);
				}
				ostream.Flush();
				ostream.Close();

				entry = zipStream.GetNextEntry();
			}
			zipStream.Close();
			
			return true;
		}
	}
}
