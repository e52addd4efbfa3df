/*
 * Exits with 1 unless exactly two arguments are given. It zips FOLDER into OUTDIR/NAME.zip, unzips
 * that to OUTDIR/unzipped, packs the folder as OUTDIR/NAME.tgz and unpacks that to
 * OUTDIR/untarred. It then lists every file under OUTDIR with its size and relative path.
 */
using System;
using System.IO;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.Semaphore;

namespace ZipExample
{
    /// <summary>
    /// Zips a folder and packs it as .tgz, unpacks both into another folder and lists what is there.
    /// Usage: Zip.exe FOLDER OUTDIR
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: Zip.exe FOLDER OUTDIR");
                return 1;
            }
            // Trimming a trailing separator keeps GetFileName from returning an empty name:
            // C:\data\ becomes C:\data, giving data.
            string folder = Path.GetFullPath(args[0]).TrimEnd(Path.DirectorySeparatorChar);
            string outDir = Path.GetFullPath(args[1]);
            string name = Path.GetFileName(folder);
            Directory.CreateDirectory(outDir);

            string zip = Path.Combine(outDir, name + ".zip");
            ZipHelper.CreateZipFile(folder, zip);
            ZipHelper.UnzipFile(zip, Path.Combine(outDir, "unzipped"), false);

            TarGzip.DoTarGZip(outDir, name, folder);
            TarGzip.DoUntarGZip(Path.Combine(outDir, name + ".tgz"), Path.Combine(outDir, "untarred"));

            foreach (string file in Directory.GetFiles(outDir, "*", SearchOption.AllDirectories))
            {
                // Every listed path begins with outDir, so the substring skips outDir and the
                // separator after it.
                Console.WriteLine("{0,8}  {1}", new FileInfo(file).Length, file.Substring(outDir.Length + 1));
            }
            return 0;
        }
    }
}
