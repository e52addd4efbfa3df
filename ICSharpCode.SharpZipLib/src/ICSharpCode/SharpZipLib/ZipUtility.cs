using System;
using System.IO;
using System.Threading.Tasks;
using RSG;
using ICSharpCode.SharpZipLib.Zip;

namespace ICSharpCode.SharpZipLib
{
    public static class ZipUtility
    {
        public static IPromise Unzip(string source, string destination)
        {
            Promise promise = new Promise();
            // Runs off the calling thread; every failure, including a missing source, rejects the
            // promise instead of throwing to the caller.
            _ = Task.Run(async () =>
            {
                try
                {
                    using ZipInputStream zipStream = new ZipInputStream(File.OpenRead(source));
                    if (!Directory.Exists(destination)) Directory.CreateDirectory(destination);
                    
                    ZipEntry entry;
                    while ((entry = zipStream.GetNextEntry()) != null)
                    {
                        string directoryName = Path.GetDirectoryName(entry.Name);
                        if (!string.IsNullOrEmpty(directoryName))
                        {
                            string destDir = ResolveInside(destination, directoryName);
                            if (!Directory.Exists(destDir))
                                Directory.CreateDirectory(destDir);
                        }

                        string fileName = Path.GetFileName(entry.Name);
                        if (!string.IsNullOrEmpty(fileName))
                        {
                            // Directory-only entries have an empty file name and are skipped here.
                            string destFilePath = ResolveInside(destination, Path.Combine(directoryName ?? "", fileName));
                            using var fileStream = new FileStream(destFilePath, FileMode.Create, FileAccess.Write);
                            // ZipInputStream reads only the current entry's data here, so each
                            // file receives exactly its own bytes.
                            await zipStream.CopyToAsync(fileStream);
                        }
                    }

                    promise.Resolve();
                }
                catch (Exception e)
                {
                    promise.Reject(e);
                }
            });
            return promise;
        }

        private static string ResolveInside(string root, string relative)
        {
            string rootFull = Path.GetFullPath(root);
            string prefix = rootFull.EndsWith(Path.DirectorySeparatorChar.ToString()) || rootFull.EndsWith(Path.AltDirectorySeparatorChar.ToString())
                ? rootFull
                : rootFull + Path.DirectorySeparatorChar;
            // GetFullPath collapses ".." segments, so "../x" under "C:\out" becomes "C:\x" and
            // fails the prefix check.
            string full = Path.GetFullPath(Path.Combine(rootFull, relative));
            // Without the trailing separator in the prefix, a sibling such as "C:\out2" would pass
            // as lying inside "C:\out". Equality with the root itself is allowed for entries that
            // resolve to the folder.
            if (full != rootFull && !full.StartsWith(prefix, StringComparison.Ordinal))
                throw new IOException("Archive entry '" + relative + "' lies outside the target folder.");
            return full;
        }
    }
}
