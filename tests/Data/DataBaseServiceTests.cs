/*
 * Checks that DataBaseService.CreateIfMissing builds a SQLite file from the scripts in the Data
 * folder next to the test binaries, returns true only when it created the file, and seeds the demo
 * user, its role rights and a setting.
 */
using System;
using System.IO;
using ICSharpCode.SharpDevelop;
using Mono.Data.Sqlite;
using Xunit;

namespace Tests.Data
{
    public class DataBaseServiceTests
    {
        static string SqlDirectory
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"); }
        }

        static string TempDir()
        {
            // A fresh folder for each call ensures the database file does not exist before the
            // first call.
            string dir = Path.Combine(Path.GetTempPath(), "dbtest-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        [Fact]
        public void CreatesTheDatabaseFromSchemaAndSeedOnlyWhenMissing()
        {
            string file = Path.Combine(TempDir(), "app.db3");
            Assert.True(DataBaseService.CreateIfMissing(file, SqlDirectory));
            // The file now exists, so the second call creates nothing and returns false.
            Assert.False(DataBaseService.CreateIfMissing(file, SqlDirectory));
            using (SqliteConnection con = new SqliteConnection("Data Source=" + file))
            {
                con.Open();
                SqliteCommand cmd = new SqliteCommand("SELECT \"密码\" FROM \"usermng\" WHERE \"登录名\" = 'demo'", con);
                // upper-case MD5 hex of the seeded password demo123
                Assert.Equal("62CC2D8B4BF2D8728120D052163A77DF", cmd.ExecuteScalar());
                cmd = new SqliteCommand("SELECT COUNT(*) FROM \"RoleRight\" r JOIN \"UserRole\" u ON u.\"角色\" = r.\"角色名\" WHERE u.\"登录名\" = 'demo'", con);
                // Counts the rights reached through the demo user's roles; SQLite returns COUNT(*)
                // as a long.
                Assert.Equal(17L, cmd.ExecuteScalar());
                cmd = new SqliteCommand("SELECT * FROM \"syssettable\" WHERE \"TypeName\" = 'ValidTime'", con);
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    Assert.True(r.Read());
                    // The first column of the ValidTime row holds the text "30", not a number.
                    Assert.Equal("30", r.GetValue(0));
                }
            }
        }
    }
}
