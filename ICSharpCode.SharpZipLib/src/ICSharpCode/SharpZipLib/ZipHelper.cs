namespace ICSharpCode.SharpZipLib
{
	using System;
	using System.IO;
	using System.Data;
	using ICSharpCode.SharpZipLib.Zip; 
	using ICSharpCode.SharpZipLib.Checksum;

	/// <summary>
	/// Zip helper class which can :
	/// - Create a ZIP file from multiple filenames
	/// - Create a ZIP file from a directory including subdirectories
	/// - UnZIP a ZIP file to a directory including subdirectories
	/// </summary>
	public sealed class ZipHelper
	{
		/// <summary>
		/// Private constructor to forbid instances of this class
		/// </summary>
		private ZipHelper() {}

		/// <summary>
		/// Zip the files of one directory, without its subdirectories
		/// </summary>
		/// <param name="dir">Relative or absolute directory path</param>
		/// <param name="s">ZipOutputStream</param> 
		/// <param name="startDir">Remove text from start of path to create paths for zip entries</param>
		public static void ZipFiles(string dir, ref ZipOutputStream s, string startDir)
		{
			Crc32 crc32 = new Crc32();
			string[] filenames = Directory.GetFiles(dir);

			foreach (string file in filenames)
			{
				// Try to open file
				FileStream fs = null;
				try
				{
					fs = File.OpenRead(file);
				}
				catch 
				{
					// Files that cannot be opened are skipped silently, so the archive may hold
					// fewer files than the folder.
					continue;
				}

				// read data
				byte[] buffer = new byte[fs.Length];
				fs.Read(buffer, 0, buffer.Length);

				// create zip entry
				string filename = file.Replace(startDir, "");
				// Replace removes startDir wherever it occurs in the path, and the leading separator
				// left behind is dropped so the entry name is relative, e.g. "C:\data\a\b.txt"
				// with startDir "C:\data" gives "a\b.txt".
				if (filename.StartsWith("\\") || filename.StartsWith("/"))
				{
					filename = filename.Substring(1);
				}
				ZipEntry entry = new ZipEntry(filename);
				entry.DateTime = DateTime.Now;
				entry.Size = fs.Length;
				fs.Close();

				// calculate checksum
				crc32.Reset();
				crc32.Update(buffer);
				// Size and Crc are set before PutNextEntry so they are already on the entry when
				// it is written.
				entry.Crc  = crc32.Value;			

				// write ZIP entry
				s.PutNextEntry(entry);
				s.Write(buffer, 0, buffer.Length);
			}
		}

		/// <summary>
		/// Zip one directory including recursive subdirectories
		/// </summary>
		/// <param name="dir">Relative or absolute directory path</param>
		/// <param name="s">ZipOutputStream</param> 
		/// <param name="startDir">Remove text from start of path to create paths for zip entries</param>
		public static void ZipDirectories(string dir, ref ZipOutputStream s, string startDir)
		{
			ZipFiles(dir, ref s, startDir);
			string[] subDirs = Directory.GetDirectories(dir);
			foreach (string subDir in subDirs)
			{
				ZipDirectories(subDir, ref s, startDir);
			}
		}

		/// <summary>
		/// Zip indicated directory
		/// </summary>
		/// <param name="dir">Relative or absolute directory path</param>
		/// <param name="zipName">Zip file name</param>
		public static void CreateZipFile(string dir, string zipName)
		{
			ZipOutputStream s = new ZipOutputStream(File.Create(zipName));
			s.SetLevel(6); // 0 - store only to 9 - means best compression
			// Passing dir as startDir makes the entry paths relative to dir, so dir's own name is
			// not part of them.
			ZipDirectories(dir, ref s, dir);
			s.Finish();
			s.Close();
		}

		/// <summary>
		/// Zip multiple files into one zip archive
		/// </summary>
		/// <param name="filenames">Filenames to zip from</param>
		/// <param name="zipName">Zip file name</param>
		public static void CreateZipFile(string[] filenames, string zipName)
		{
			ZipOutputStream s = new ZipOutputStream(File.Create(zipName));
			s.SetLevel(6); // 0 - store only to 9 - means best compression
			Crc32 crc32 = new Crc32();

			foreach (string file in filenames)
			{
				if (Directory.Exists(file))
				{
					// directory
					ZipDirectories(file, ref s, Path.GetDirectoryName(file));
				}
				else
				{
					// normal file

					// Try to open file
					FileStream fs = null;
					try
					{
						fs = File.OpenRead(file);
					}
					catch 
					{
						continue;
					}

				
					// read data
					byte[] buffer = new byte[fs.Length];
					fs.Read(buffer, 0, buffer.Length);

					// create zip entry
					ZipEntry entry = new ZipEntry(Path.GetFileName(file));
					entry.DateTime = DateTime.Now;
					entry.Size = fs.Length;
					fs.Close();

					// calculate checksum
					crc32.Reset();
					crc32.Update(buffer);
					entry.Crc  = crc32.Value;			

					// write ZIP entry
					s.PutNextEntry(entry);
					s.Write(buffer, 0, buffer.Length);
				}
			}

			s.Finish();
			s.Close();
		}

		/// <summary>
		/// Unzip file to destination directory including recursive subdirectories
		/// </summary>
		/// <param name="zipFile">Relative or absolute ZIP filename</param>
		/// <param name="destDir">Relative or absolute destinationdirectory for Unzip</param>
		/// <param name="throwIfExistingDir">true : A DuplicateNameException is raised if destDir already exists</param>
		public static void UnzipFile(string zipFile, string destDir, bool throwIfExistingDir)
		{
			UnzipFile(File.OpenRead(zipFile), destDir, throwIfExistingDir);
		}

		/// <summary>
		/// Unzip file to destination directory including recursive subdirectories
		/// </summary>
		/// <param name="zipFile">Input stream</param>
		/// <param name="destDir">Relative or absolute destinationdirectory for Unzip</param>
		/// <param name="throwIfExistingDir">true : A DuplicateNameException is raised if destDir already exists</param>
		public static void UnzipFile(Stream zipFile, string destDir, bool throwIfExistingDir)
		{
			bool destDirCreated = false;

			// This check runs before anything is created, so a refusal leaves the disk untouched.
			if (throwIfExistingDir && Directory.Exists(destDir)) 
			{
				throw new DuplicateNameException();
			}

			try
			{
				ZipInputStream s = new ZipInputStream(zipFile);

				using (s)
				{
					// Creating the folder inside the try lets the catch remove it if any entry
					// fails to extract.
					if (!Directory.Exists(destDir))
					{
						Directory.CreateDirectory(destDir);
						destDirCreated = true;
					}

					ZipEntry entry;
					while ((entry = s.GetNextEntry()) != null )
					{
						string filename = entry.Name;
						// Entry names use '/', which is turned into the host separator so that Path
						// methods and GetEntryPath treat them as paths.
						filename = filename.Replace('/', Path.DirectorySeparatorChar);

						if(entry.IsDirectory)
						{
							// GetDirectoryName of a name ending in '\' yields that folder itself,
							// so the folder entry is created and checked against destDir.
							Directory.CreateDirectory(Path.GetDirectoryName(GetEntryPath(destDir, filename)));
						}
						else if (filename.Length > 0)
						{
							string fullpath = GetEntryPath(destDir, filename);

							Directory.CreateDirectory(Path.GetDirectoryName(fullpath));
							using (FileStream streamWriter = File.Create(fullpath))
							{
								int size;
								byte[] data = new byte[2048];
								while (true)
								{
									// Read returns 0 at the end of the current entry, which ends this
									// copy loop.
									size = s.Read(data, 0, data.Length);
									if (size > 0)
									{
										streamWriter.Write(data, 0, size);
									}
									else
									{
										break;
									}
								}
								streamWriter.Close();
							}
						}
					}

					s.Close();
				}
			}
			catch
			{
				// Only a folder this call created is deleted; a destination that already existed
				// is left as it was, including any files written into it before the failure.
				if (destDirCreated)
				{
					Directory.Delete(destDir, true);
				}

				throw;
			}
		}

		/// <summary>
		/// Resolve the full path of a zip entry below the destination directory
		/// </summary>
		/// <param name="destDir">Relative or absolute destination directory</param>
		/// <param name="filename">Entry name</param>
		private static string GetEntryPath(string destDir, string filename)
		{
			string basePath = Path.GetFullPath(destDir);
			// Appending the separator stops a sibling folder that shares the prefix from passing
			// the check, e.g. base "C:\out" would otherwise accept "C:\output\x".
			if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString()))
			{
				basePath += Path.DirectorySeparatorChar;
			}

			// GetFullPath collapses ".." segments, so an entry such as "..\a.txt" resolves outside
			// basePath and is rejected below.
			string fullpath = Path.GetFullPath(Path.Combine(destDir, filename));
			// The comparison ignores case, so a resolved path that differs from basePath only in
			// letter case still counts as inside.
			if (!fullpath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase))
			{
				throw new IOException("Zip entry is outside the destination directory: " + filename);
			}

			return fullpath;
		}
	}
}
