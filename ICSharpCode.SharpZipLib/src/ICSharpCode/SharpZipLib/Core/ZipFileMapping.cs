using System.IO;

namespace ICSharpCode.SharpZipLib.Core {
	/// <summary>
	/// Maps a local source file to a new path and filename to be used in a zip file.
	/// </summary>
	public struct ZipFileMapping
	{
		/// <summary>
		/// A <see cref="FileInfo"/> object pointing to the source file to be compressed.
		/// </summary>
		public FileInfo SourceFileInfo { get; private set; }

		/// <summary>
		/// The path to the source file to be compressed.
		/// </summary>
		public string SourceFilePath {
			get {
				// A default-constructed mapping has no FileInfo, so reading this throws
				// NullReferenceException.
				return this.SourceFileInfo.FullName;
			}
		}

		/// <summary>
		/// The relative path and file name to be used in the zip file.
		/// </summary>
		public string DestinationFileName { get; private set; }

		/// <summary>
		/// The this() call zero-initialises the struct so the auto-property setters may be used
		/// before every field is assigned.
		/// </summary>
		public ZipFileMapping(string sourceFilePath)
			: this()
		{
			this.SourceFileInfo = new FileInfo(sourceFilePath);
			// Only the bare file name is kept, so the source directory structure is not reproduced
			// in the archive.
			this.DestinationFileName = this.SourceFileInfo.Name;
		}

		public ZipFileMapping(string sourceFilePath, string destinationFileName)
			: this()
		{
			this.SourceFileInfo = new FileInfo(sourceFilePath);
			this.DestinationFileName = destinationFileName;
		}

		public ZipFileMapping(FileInfo sourceFileInfo)
			: this()
		{
			this.SourceFileInfo = sourceFileInfo;
			// A null sourceFileInfo throws here.
			this.DestinationFileName = this.SourceFileInfo.Name;
		}

		public ZipFileMapping(FileInfo sourceFileInfo, string destinationFileName)
			: this()
		{
			this.SourceFileInfo = sourceFileInfo;
			this.DestinationFileName = destinationFileName;
		}
	}
}
