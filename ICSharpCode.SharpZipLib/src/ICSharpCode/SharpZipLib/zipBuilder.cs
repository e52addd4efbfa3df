using System;
using System.IO;
using System.Windows.Forms;

using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.Checksum;

namespace ICSharpCode.SharpZipLib
{
	public class DirectoryCount
	{
		private long fileCount;
		private long directoryCount;
		private bool cancelRequested;

		public DirectoryCount()
		{
			this.ResetCounters();
			cancelRequested = false;
		}

		public void ResetCounters()
		{
			fileCount = 0;
			directoryCount = 0;
			cancelRequested = false;
		}

		public bool CancelCalculation
		{
			get
			{
				return cancelRequested;
			}
			set
			{
				cancelRequested = value;
			}
		}

		public long GetFileCount
		{
			get
			{
				return fileCount;
			}
		}

		public long GetDirectoryCount
		{
			get
			{
				return directoryCount;
			}
		}

		/// <summary>
		/// Adds to the running totals rather than replacing them; call ResetCounters between runs.
		/// Directories that throw, such as access-denied ones, are silently skipped and add
		/// nothing.
		/// </summary>
		public void calculateDirectory(string path, bool drillingDown)
		{
			if (cancelRequested) return;
			try
			{
				if (Directory.Exists(path))
				{
					DirectoryInfo di = new DirectoryInfo(path);
					FileInfo[] files = di.GetFiles("*");
					fileCount += files.Length;

					string[] dirList = Directory.GetDirectories(path);

					foreach (string dir in dirList)
					{
						// DoEvents lets the UI set CancelCalculation while a deep tree is being
						// walked.
						Application.DoEvents();
						if (cancelRequested) break;

						if (drillingDown)
						{
                            calculateDirectory(dir, true);
						}

						// Counts the subdirectory even when drillingDown is false, so only direct
						// children are counted then.
						directoryCount++;
					} //end foreach
				} //end if

			} //end try
			catch
			{ //this appears to catch access denied errors
			}


		}  //end calculateDirectory
	}

	public class ZipBuilder
	{
		private bool deflateFiles;
		private int compressionLevel;
		private string originalPath = "";
		private Crc32 crc = null;
		private ZipEntry entry = null;
		private string zipFileName = "";
		private string zipDataPath = "";
		private string baseDataPath = "";
		string[] zipDataPaths = null;
		private int pathStyle = 0;

		private ZipOutputStream outStream = null;

		public ZipBuilder(string zipFileName, string zipDataPath, int myStyle, bool deflateFiles, int compressionLevel)
		{
			//at this point, zipDataPath must be a single path and may not be null
			this.zipFileName = Path.GetFileName(zipFileName);
			this.zipDataPath = zipDataPath;
			// The trailing separator makes the Substring in addFileToZip drop the separator as
			// well as the root.
			baseDataPath = zipDataPath + Path.DirectorySeparatorChar;
			this.pathStyle = myStyle;
			this.deflateFiles = deflateFiles;
			this.compressionLevel = compressionLevel;

			// This keeps the archive's own full path so addFileToZip can skip it when the archive
			// sits inside the folder being zipped.
			originalPath = Path.GetDirectoryName(zipFileName) + Path.DirectorySeparatorChar;

			Stream fsZip = File.Create(zipFileName);
			outStream = new ZipOutputStream(fsZip);
			outStream.SetLevel(compressionLevel);

			crc = new Crc32();

			DirectoryCount dc = new DirectoryCount();
			dc.calculateDirectory(zipDataPath, true);

			// The archive is still created and finished when the tree holds no files, leaving an
			// empty zip.
			if (dc.GetFileCount > 0)
			{
				buildZipFromPath(zipDataPath, true);
			}

			outStream.Finish();
			outStream.Close();
		} //end constructor

		public ZipBuilder(string zipFileName, string[] zipDataPaths, int myStyle, bool deflateFiles, int compressionLevel, bool includeSubFolders)
		{
			//at this point, zipDataPaths must me set up to be one or more paths (maybe with file wildcards in them)
			originalPath = Path.GetDirectoryName(zipFileName) + Path.DirectorySeparatorChar;
			this.zipFileName = Path.GetFileName(zipFileName);
			this.zipDataPaths = zipDataPaths;
			// In this multi-path form, entry paths are made relative to the folder holding the
			// first selected path, so every other path must sit under that same folder.
			baseDataPath = Path.GetDirectoryName(zipDataPaths[0]) + Path.DirectorySeparatorChar;
			
			this.pathStyle = myStyle;
			this.deflateFiles = deflateFiles;
			this.compressionLevel = compressionLevel;

			Stream fsZip = File.Create(zipFileName);
			outStream = new ZipOutputStream(fsZip);
			outStream.SetLevel(compressionLevel);

			crc = new Crc32();

			foreach (string pathToZip in zipDataPaths)
			{
				if (Directory.Exists(pathToZip))
				{
					DirectoryCount dc = new DirectoryCount();
					dc.calculateDirectory(pathToZip, true);
					buildZipFromPath(pathToZip, includeSubFolders);
				}
				else
				{
					addFileToZip(pathToZip);
				}
			} //next pathToZip in zipDataPaths

			outStream.Finish();
			outStream.Close();
		} //end constructor

		private void buildZipFromPath(string pathToZip, bool recurse)
		{
			foreach (string fileName in Directory.GetFiles(pathToZip))
			{
				// DoEvents keeps the form responsive during a long walk, but it also lets UI
				// events re-enter while the zip is half written.
				Application.DoEvents();
				Cursor.Current = Cursors.WaitCursor;
				addFileToZip(fileName);
				Cursor.Current = Cursors.Default;
			} //end foreach

			if (recurse)
			{
				foreach (string dirName in Directory.GetDirectories(pathToZip))
				{
					Application.DoEvents();
					Cursor.Current = Cursors.WaitCursor;
					buildZipFromPath(dirName, true);
					Cursor.Current = Cursors.Default;
				}
			} //end if recurse

		} //end buildZipFromPath

		private void addFileToZip(string fileName)
		{
			string relativeDir = Path.GetDirectoryName(fileName) + Path.DirectorySeparatorChar;
			// Strips the selection root, so this assumes the file lies under baseDataPath; with
			// base "C:\data\" and file "C:\data\sub\a.txt" the entry prefix becomes "sub\".
			relativeDir = relativeDir.Substring(baseDataPath.Length);

			string nameOnly = Path.GetFileName(fileName);

			//can't zip the file we're creating
			if (fileName.ToUpper() == (originalPath + zipFileName).ToUpper()) return;

			FileStream fsInput = File.OpenRead(fileName);
			// The whole file is read into memory because Stored entries need Size and Crc set
			// before PutNextEntry.
			byte[] buffer = new byte[fsInput.Length];
			fsInput.Read(buffer, 0, buffer.Length);

			if (pathStyle == 0) //nested paths from user selection
			{
				// Any pathStyle other than 0, 1 or 2 leaves entry holding the previous file's
				// entry, or null for the first file.
				entry = new ZipEntry(relativeDir + nameOnly);
			}
			else if (pathStyle == 1) //nested paths from root of drive
			{
				//delete the root (drive letter + : and separator)
				entry = new ZipEntry(fileName.Substring(Path.GetPathRoot(fileName).Length));
			}
			else if (pathStyle == 2) //no paths
			{
				entry = new ZipEntry(nameOnly);
			}

			//check to see if the file is deflation friendly and
			//if the deflateFiles flag is set (it may have been overridden by the user)
			bool storeWithoutDeflate = false;
			FileInfo fi = new FileInfo(fileName);

			string upperFile = fileName.ToUpper();
			// Files already compressed, or under 48 bytes, are marked so they get Stored below
			// as is rather than deflated.
			if ((upperFile.EndsWith(".ZIP")) || (upperFile.EndsWith(".RAR")) || (upperFile.EndsWith(".GZ")) ||
				(upperFile.EndsWith(".LZH")) || (upperFile.EndsWith(".PAK")) || (upperFile.EndsWith(".CAB")) ||
				(fi.Length < 48)) //file length less than 48 bytes cannot be deflated
			{
				storeWithoutDeflate = true;
			}
			upperFile = null;
			fi = null;

			//if the files on top can't be compressed then we don't even need
			//to test to see if deflate has been disabled (will save lots of processing
            //time for large files).
			if ((deflateFiles) && (!storeWithoutDeflate))
			{
				entry.CompressionMethod = CompressionMethod.Deflated;
			}
			else
			{
				entry.CompressionMethod = CompressionMethod.Stored;
			}

			entry.DateTime = DateTime.Now;

			entry.Size = fsInput.Length;
			fsInput.Close();

			// Reset is needed because one Crc32 instance is shared across every entry in the
			// archive.
			crc.Reset();
			crc.Update(buffer);
			entry.Crc = crc.Value;

			outStream.PutNextEntry(entry);
			outStream.Write(buffer, 0, buffer.Length);
		} //end addFileToZip

	}
}
