using System.IO;

namespace ICSharpCode.SharpZipLib.Zip {
    /// <summary>
    /// A very simple class that compresses a single file with the option of nesting it into a folder
    /// </summary>
    public class SimpleZip {
    /// <summary>
    /// Compress a single file
    /// </summary>
    /// <param name="sourceFile">The file to compress</param>
    /// <param name="zipFile">The zipfile which is to contain the new file</param>
    /// <returns>The path to the new zip (should be same as zipFile parameter)</returns>
    public static string CompressSingleFile(string sourceFile, string zipFile) {
      // The archive is created before the working directory changes, so a relative zipFile path
      // still resolves against the caller's directory.
      ZipFile zf = ZipFile.Create(zipFile);
      // Store the current dir as our dir
      string currentDir = System.IO.Directory.GetCurrentDirectory();
      // Moving into the source folder lets Add take the bare name, which both finds the file and
      // stores it without any folder path.
      string sourceDir = System.IO.Path.GetDirectoryName(sourceFile);
      // A bare file name gives an empty directory, so the working directory stays as it is.
      try {
        if (!string.IsNullOrEmpty(sourceDir))
          System.IO.Directory.SetCurrentDirectory(sourceDir);
        zf.BeginUpdate();
        // Add the file to the contents
        zf.Add(System.IO.Path.GetFileName(sourceFile),
                      CompressionMethod.Deflated, true);
        // Commit the update
        zf.CommitUpdate();
      } finally {
        // Close the zip
        zf.Close();
        // Restore the original directory
        System.IO.Directory.SetCurrentDirectory(currentDir);
      }
      // Return the zipfiles path
      return zipFile;
    }
  }
}
