using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using CALVILIO.Util;
using ICSharpCode.SharpZipLib;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.Semaphore;
using ICSharpCode.SharpZipLib.Tar;
using ICSharpCode.SharpZipLib.Zip;
using Quoll.Utilities.Logging;
using Xunit;

namespace Tests.Zip
{
    public class ZipTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "ziptests-" + Guid.NewGuid().ToString("N"));

        public ZipTests()
        {
            Directory.CreateDirectory(root);
        }

        public void Dispose()
        {
            Directory.Delete(root, true);
        }

        // Makes <root>/<name> holding a.txt and sub/b.txt.
        private string MakeFolder(string name)
        {
            string dir = Path.Combine(root, name);
            Directory.CreateDirectory(Path.Combine(dir, "sub"));
            File.WriteAllText(Path.Combine(dir, "a.txt"), "alpha");
            File.WriteAllText(Path.Combine(dir, "sub", "b.txt"), "beta");
            return dir;
        }

        private string Read(params string[] path)
        {
            return File.ReadAllText(Path.Combine(new[] { root }.Concat(path).ToArray()));
        }

        private static string[] Names(string zip)
        {
            using (ZipFile zf = new ZipFile(zip))
            {
                return zf.Cast<ZipEntry>().Select(e => e.Name).OrderBy(n => n).ToArray();
            }
        }

        private static Dictionary<string, byte[]> ReadTgz(Stream tgz)
        {
            var result = new Dictionary<string, byte[]>();
            using (var tar = new TarInputStream(new GZipInputStream(tgz), Encoding.UTF8))
            {
                for (TarEntry e = tar.GetNextEntry(); e != null; e = tar.GetNextEntry())
                {
                    var content = new MemoryStream();
                    tar.CopyEntryContents(content);
                    result[e.Name] = content.ToArray();
                }
            }
            return result;
        }

        [Fact]
        public void ZipHelper_ZipsAndUnzipsFolderWithSubfolder()
        {
            string zip = Path.Combine(root, "f.zip");
            ZipHelper.CreateZipFile(MakeFolder("src"), zip);
            Assert.Equal(new[] { "a.txt", "sub/b.txt" }, Names(zip));

            ZipHelper.UnzipFile(zip, Path.Combine(root, "out"), true);
            Assert.Equal("beta", Read("out", "sub", "b.txt"));
        }

        [Fact]
        public void ZipHelper_UnzipRefusesExistingFolderAndEntriesOutsideIt()
        {
            string zip = Path.Combine(root, "evil.zip");
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zip)))
            {
                s.PutNextEntry(new ZipEntry("../escaped.txt"));
                s.Write(new byte[] { 1 }, 0, 1);
            }
            Assert.Throws<DuplicateNameException>(() => ZipHelper.UnzipFile(zip, root, true));

            string dest = Path.Combine(root, "dest");
            Assert.Throws<IOException>(() => ZipHelper.UnzipFile(zip, dest, false));
            Assert.False(Directory.Exists(dest));
            Assert.False(File.Exists(Path.Combine(root, "escaped.txt")));
        }

        [Fact]
        public void ZipHelper_UnzipOfABadEntryLeavesNoFileOpen()
        {
            string zip = Path.Combine(root, "bad.zip");
            using (ZipOutputStream s = new ZipOutputStream(File.Create(zip)))
            {
                s.PutNextEntry(new ZipEntry("a.txt") { CompressionMethod = CompressionMethod.Stored });
                s.Write(Encoding.ASCII.GetBytes("alpha"), 0, 5);
            }
            byte[] bytes = File.ReadAllBytes(zip);
            bytes[Array.IndexOf(bytes, (byte)'a', 30 + 5)] = (byte)'b';
            File.WriteAllBytes(zip, bytes);

            Assert.Throws<ZipException>(() => ZipHelper.UnzipFile(zip, root, false));
            File.Open(Path.Combine(root, "a.txt"), FileMode.Open, FileAccess.ReadWrite, FileShare.None).Dispose();
        }

        [Fact]
        public void Zip_CreatesFlatZipAndUnzipsNestedArchive()
        {
            string src = MakeFolder("src");
            string flat = Path.Combine(root, "flat.zip");
            Assert.True(ICSharpCode.Zip.Zip.CreateZipFile(src, flat));
            Assert.Equal(new[] { "a.txt" }, Names(flat));

            string nested = Path.Combine(root, "nested.zip");
            ZipHelper.CreateZipFile(src, nested);
            Assert.True(ICSharpCode.Zip.Zip.UnZipFile(Path.Combine(root, "out"), nested));
            Assert.Equal("beta", Read("out", "sub", "b.txt"));
        }

        [Fact]
        public void ZipUtility_UnzipResolvesAfterExtractingAndRejectsMissingArchive()
        {
            string zip = Path.Combine(root, "f.zip");
            ZipHelper.CreateZipFile(MakeFolder("src"), zip);

            foreach (string source in new[] { zip, Path.Combine(root, "missing.zip") })
            {
                var done = new ManualResetEventSlim();
                Exception error = null;
                ZipUtility.Unzip(source, Path.Combine(root, "out")).Done(done.Set, e => { error = e; done.Set(); });
                Assert.True(done.Wait(10000));
                Assert.Equal(source == zip ? null : typeof(FileNotFoundException), error?.GetType());
            }
            Assert.Equal("beta", Read("out", "sub", "b.txt"));
        }

        [Fact]
        public void ZipBuilder_ZipsFolderWithRelativeNamesSkippingItsOwnArchive()
        {
            string src = MakeFolder("src");
            string zip = Path.Combine(src, "self.zip");
            new ZipBuilder(zip, src, 0, true, 6);
            Assert.Equal(new[] { "a.txt", "sub/b.txt" }, Names(zip));
            // path style 1: the whole path without its root
            string whole = Path.Combine(root, "whole.zip");
            new ZipBuilder(whole, src, 1, true, 6);
            Assert.Contains(Path.Combine(src, "a.txt").Substring(Path.GetPathRoot(src).Length), Names(whole));
        }

        [Fact]
        public void SimpleZip_StoresFileUnderItsBareName()
        {
            string src = MakeFolder("src");
            string zip = Path.Combine(root, "one.zip");
            Assert.Equal(zip, SimpleZip.CompressSingleFile(Path.Combine(src, "sub", "b.txt"), zip));
            Assert.Equal(new[] { "b.txt" }, Names(zip));

            string cwd = Directory.GetCurrentDirectory();
            Assert.ThrowsAny<Exception>(() => SimpleZip.CompressSingleFile(Path.Combine(src, "missing.txt"), Path.Combine(root, "none.zip")));
            Assert.Equal(cwd, Directory.GetCurrentDirectory());
        }

        [Fact]
        public void Main_ZipsBytesFilesAndStringsRoundTrip()
        {
            var main = new ICSharpCode.SharpZipLib.Main();
            byte[] data = Encoding.UTF8.GetBytes(new string('x', 1000) + "\u00fc");
            Assert.Equal(data, main.m_ByteUnZipToByte(main.m_ByteToZip(data)));

            string file = Path.Combine(root, "f.bin");
            File.WriteAllBytes(file, data);
            main.m_ByteUnZipToFile(main.m_FileZipToByte(file), Path.Combine(root, "back.bin"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(root, "back.bin")));

            string text = "\u538b\u7f29 text " + new string('y', 200);
            Assert.Equal(text, main.m_StringUnZipToString(main.m_StringZipToString(text)));
        }

        [Fact]
        public void Main_DesEncryptsAndDecryptsStringsAndFiles()
        {
            var main = new ICSharpCode.SharpZipLib.Main();
            string cipher = main.EncryptDES("secret text", "key12345");
            Assert.NotEqual("secret text", cipher);
            Assert.Equal("secret text", main.DecryptDES(cipher, "key12345"));

            string plain = Path.Combine(root, "plain.txt");
            File.WriteAllText(plain, new string('p', 333));
            Assert.True(main.EncryptDES(plain, Path.Combine(root, "enc.bin"), "key12345"));
            Assert.NotEqual(File.ReadAllBytes(plain), File.ReadAllBytes(Path.Combine(root, "enc.bin")));
            Assert.True(main.DecryptDES(Path.Combine(root, "enc.bin"), Path.Combine(root, "dec.txt"), "key12345"));
            Assert.Equal(new string('p', 333), Read("dec.txt"));
        }

        [Fact]
        public void DataCompression_GZipsDataSetAndFile()
        {
            var ds = new DataSet("d");
            DataTable table = ds.Tables.Add("t");
            table.Columns.Add("n", typeof(int));
            table.Rows.Add(42);
            DataSet back = DataCompression.Uncompress(DataCompression.Compress(ds));
            Assert.Equal(typeof(int), back.Tables["t"].Columns["n"].DataType);
            Assert.Equal(42, back.Tables["t"].Rows[0]["n"]);

            string src = MakeFolder("src");
            DataCompression.UncompressToFile(Path.Combine(root, "copy.txt"), DataCompression.Compress(Path.Combine(src, "a.txt")));
            Assert.Equal("alpha", Read("copy.txt"));
        }

        [Fact]
        public void TarGzip_PacksAndUnpacksFolderWithSubfolderIntoEmptiedDestination()
        {
            Assert.True(TarGzip.DoTarGZip(root, "pack", MakeFolder("src")));
            string dest = Path.Combine(root, "dest");
            Directory.CreateDirectory(dest);
            File.WriteAllText(Path.Combine(dest, "old.txt"), "old");

            Assert.True(TarGzip.DoUntarGZip(Path.Combine(root, "pack.tgz"), dest));
            Assert.Equal("beta", Read("dest", "sub", "b.txt"));
            Assert.False(File.Exists(Path.Combine(dest, "old.txt")));
            Assert.False(TarGzip.DoUntarGZip(Path.Combine(root, "missing.tgz"), dest));
        }

        [Fact]
        public void TgzCopier_ReplacesChosenEntriesAndCopiesTheRest()
        {
            TarGzip.DoTarGZip(root, "pack.tgz", MakeFolder("src"));
            ILogger log = CseLogger.GetRootLogger("test");
            var strategy = new AggregatingTarFileReadStrategy(new NullTarEntryReadStrategy(),
                new ReplaceTarFileStrategy("./sub/b.txt", Encoding.ASCII.GetBytes("gamma!")));
            Stream copy;
            using (FileStream s = File.OpenRead(Path.Combine(root, "pack.tgz")))
            {
                copy = new TgzCopier(strategy, log).CopyFromTgz(s);
            }
            copy.Position = 0;
            Dictionary<string, byte[]> entries = ReadTgz(copy);
            Assert.Equal("alpha", Encoding.ASCII.GetString(entries["./a.txt"]));
            Assert.Equal("gamma!", Encoding.ASCII.GetString(entries["./sub/b.txt"]));
        }

        [Fact]
        public void TgzCopier_RewritesEntryOfNestedTgz()
        {
            string outer = Path.Combine(root, "outer");
            Directory.CreateDirectory(outer);
            TarGzip.DoTarGZip(outer, "child", MakeFolder("src"));
            TarGzip.DoTarGZip(root, "outer", outer);
            ILogger log = CseLogger.GetRootLogger("test");
            Stream copy;
            using (var tar = new TarInputStream(new GZipInputStream(File.OpenRead(Path.Combine(root, "outer.tgz"))), Encoding.UTF8))
            {
                var child = new ChildTgzTarFileReadStrategy(tar, "./child.tgz",
                    new ReplaceTarFileStrategy("./a.txt", Encoding.ASCII.GetBytes("new")), log);
                copy = new TgzCopier(child, log).CopyFromTar(tar);
            }
            copy.Position = 0;
            Dictionary<string, byte[]> childEntries = ReadTgz(new MemoryStream(ReadTgz(copy)["./child.tgz"]));
            Assert.Equal("new", Encoding.ASCII.GetString(childEntries["./a.txt"]));
            Assert.Equal("beta", Encoding.ASCII.GetString(childEntries["./sub/b.txt"]));
        }

        [Fact]
        public void ExtraFields_RoundTripThroughTheirBytes()
        {
            byte[] bytes = new ZipExtraField(0x1234, new byte[] { 1, 2, 3 }).ConvertToArray();
            Assert.Equal(new byte[] { 0x34, 0x12, 3, 0, 1, 2, 3 }, bytes);
            var parsed = new ZipExtraField(bytes, 0);
            Assert.Equal(0x1234, parsed.Id);
            Assert.Equal(new byte[] { 1, 2, 3 }, parsed.Data);

            var zip64 = new Zip64(new ZipExtraField(new Zip64(5000000000, 7, 9, 2).ConvertToExtraField().ConvertToArray(), 0));
            Assert.Equal(new ulong[] { 5000000000, 7, 9, 2 }, new ulong[] { zip64.size, zip64.compressedSize, zip64.offset, zip64.disk });
            Assert.Throws<ZipException>(() => new Zip64(parsed));

            var name = new ZipUnicodeName(new ZipExtraField(new ZipUnicodeName("donn\u00e9es.txt").ConvertToExtraField().ConvertToArray(), 0));
            Assert.Equal("donn\u00e9es.txt", name.name);
            string ascii = ZipUnicodeName.GetASCIIPath(Path.Combine("dir", "\u00fc.txt"));
            Assert.StartsWith("dir" + Path.DirectorySeparatorChar, ascii);
            Assert.True(ascii.All(c => c < 128));
        }
    }
}
