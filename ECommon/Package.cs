using System;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;

namespace ECommon
{
    /// <summary>
    /// 发布包: packs the build output of an electronic-menu project into one .ralvedex file, a zip
    /// archive of every file of the output folder (sub-folders kept), written beside the output
    /// assembly and named after it.
    /// </summary>
    public class Package
    {
        const string Extension = ".ralvedex";

        readonly string outputAssemblyFullPath;

        public Package(string outputAssemblyFullPath)
        {
            this.outputAssemblyFullPath = outputAssemblyFullPath;
        }

        /// <summary>
        /// Writes the package; false with the reason in message when there is no built assembly or
        /// the package cannot be written, true with message empty otherwise.
        /// </summary>
        public bool Run(out string message)
        {
            message = "";
            if (!File.Exists(outputAssemblyFullPath))
            {
                message = "没有找到生成的程序：" + outputAssemblyFullPath;
                return false;
            }
            string outputDir = Path.GetDirectoryName(outputAssemblyFullPath);
            string packageFile = Path.ChangeExtension(outputAssemblyFullPath, Extension);
            try
            {
                using (ZipOutputStream zip = new ZipOutputStream(File.Create(packageFile)))
                {
                    foreach (string file in Directory.GetFiles(outputDir, "*", SearchOption.AllDirectories))
                    {
                        if (file.EndsWith(Extension, StringComparison.OrdinalIgnoreCase))
                        {
                            continue;
                        }
                        string entryName = ZipEntry.CleanName(file.Substring(outputDir.Length).TrimStart(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar));
                        ZipEntry entry = new ZipEntry(entryName);
                        entry.DateTime = File.GetLastWriteTime(file);
                        zip.PutNextEntry(entry);
                        using (FileStream input = File.OpenRead(file))
                        {
                            input.CopyTo(zip);
                        }
                        zip.CloseEntry();
                    }
                }
            }
            catch (IOException e)
            {
                message = "发布包写入失败：" + e.Message;
                return false;
            }
            catch (UnauthorizedAccessException e)
            {
                message = "发布包写入失败：" + e.Message;
                return false;
            }
            return true;
        }
    }
}
