using System;
using System.IO;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Tar;
using Quoll.Utilities;
using Quoll.Utilities.Logging;

namespace ICSharpCode.SharpZipLib.Semaphore
{
    /// <summary>
    /// Static helpers that pack a folder into a .tgz file and unpack one, logging errors and
    /// returning false.
    /// </summary>
    public class TarGzip
    {
        static TarGzip()
        {
            StaticLogger = CseLogger.GetRootLogger("RtuAdmin.Static.TarGzip");
        }

        private static ILogger StaticLogger { get; set; }

        /// <summary>
        /// Compresses the provided folder into a .tgz file.
        /// </summary>
        /// <param name="destination">The folder where the .tgz file will be placed.</param>
        /// <param name="outName">Name of the .tgz file to be created (including .tgz).</param>
        /// <param name="source">The folder to be compressed.</param>
        /// <returns>True, if no errors occur, false otherwise.</returns>
        public static bool DoTarGZip(string destination, string outName, string source)
        {
            if (!Directory.Exists(source))
                return false;

            if (!Directory.Exists(destination))
                return false;

            string fileName = outName;
            // The check is case-sensitive, so a name ending in ".TGZ" gets a second ".tgz"
            // appended.
            if (!fileName.EndsWith(".tgz"))
                fileName = fileName + ".tgz";

            string tgzFile = Path.Combine(destination, fileName);

            // Any existing archive at this path is overwritten.
            if (File.Exists(tgzFile))
                File.Delete(tgzFile);

            Stream outStream = File.Create(tgzFile);
            outStream = new GZipOutputStream(outStream);

            TarArchive tarArchive = null;

            try
            {
                tarArchive = TarArchive.CreateOutputTarArchive(outStream);
                if (tarArchive == null)
                    return false;

                // The output file is passed in so it is left out if it lies inside the source
                // folder.
                AppendDirectory(tarArchive, source, source, tgzFile);

                // Closing here flushes the archive; the finally block closes it again on every
                // path.
                tarArchive.Close();
            }
            catch (Exception ex)
            {
                StaticLogger.ErrorException(string.Format("Exception while compressing '{0}'.", source), ex);
                return false;
            }
            finally
            {
                if (tarArchive != null)
                    tarArchive.Close();
            }

            return true;
        }

        /// <summary>
        /// Un-tarGzips the provided file into the provided destinationFolder
        /// </summary>
        /// <param name="tgzFilepath">The .tgz file to be extracted (including .tgz).</param>
        /// <param name="destinationFolder">The folder where the .tgz file will be unarchived.</param>
        public static bool DoUntarGZip(string tgzFilepath, string destinationFolder)
        {
            // A missing file returns false and leaves the destination folder untouched.
            if (File.Exists(tgzFilepath))
            {
                // The destination folder is emptied before extracting, so its old contents are
                // lost even if extraction then fails.
                FileUtil.EmptyFolder(destinationFolder);

                Stream inStream = File.OpenRead(tgzFilepath);
                inStream = new GZipInputStream(inStream);
                TarArchive tarArchive = null;
                try
                {
                    tarArchive = TarArchive.CreateInputTarArchive(inStream);
                    if (tarArchive != null)
                    {
                        tarArchive.ExtractContents(destinationFolder);
                        tarArchive.Close();
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    StaticLogger.ErrorException("Exception while appending directory.", ex);
                }

                // Reached only after a failure, since success has already returned.
                if (tarArchive != null)
                    tarArchive.Close();
            }

            return false;
        }

        /// <summary>
        /// Goes though the directory tree and adds all files from the directory into the tgz
        /// </summary>
        private static void AppendDirectory(TarArchive archive, string source, string basePath, string tarFile)
        {
            try
            {
                // The +1 skips the separator after the base path; for example base "C:\src"
                // (length 6) gives 7, so "C:\src\a.txt" becomes "a.txt".
                int sourceDirLength = basePath.Length + 1;
                string[] files = Directory.GetFiles(source);

                foreach (string filename in files)
                {
                    if (tarFile.Equals(filename))
                        continue;

                    FileInfo info = new FileInfo(filename);
                    if (info.Exists && filename.StartsWith(basePath) && filename.Length > sourceDirLength)
                    {
                        string entryName = filename.Substring(sourceDirLength);
                        // Entry names use forward slashes and a "./" prefix, whatever the host
                        // separator.
                        entryName = entryName.Replace('\\', '/');
                        entryName = @"./" + entryName;
                        TarEntry entry = TarEntry.CreateEntryFromFile(filename);
                        entry.Name = entryName;
                        archive.WriteEntry(entry, false);
                    } 
                }

                // Files of a folder are written before its subfolders, recursing depth-first.
                string[] directories = Directory.GetDirectories(source);
                foreach (string directory in directories)
                    AppendDirectory(archive, directory, basePath, tarFile);
            }
            catch (Exception ex)
            {
                StaticLogger.ErrorException("Exception while appending directory.", ex);
                // Logged at each level of recursion and then rethrown, so the caller decides the
                // result.
                throw;
            }
        }
    }
}
