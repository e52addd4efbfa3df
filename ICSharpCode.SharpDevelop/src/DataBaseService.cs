using System;
using System.IO;
using Mono.Data.Sqlite;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// 数据库文件: its path is the appSetting "DatabaseFile" of the program's .config (relative to
    /// the program's folder). When the file does not exist it is created from schema.sql and
    /// seed.sql, which ship in the Data folder beside the program.
    /// </summary>
    public static class DataBaseService
    {
        public static string DatabaseFile
        {
            get { return LibDal.SqlHelper.DatabaseFile; }
        }

        /// <summary>
        /// Creates the configured database file if it is missing; true when it was created.
        /// </summary>
        public static bool CreateIfMissing()
        {
            return CreateIfMissing(DatabaseFile, Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data"));
        }

        /// <summary>
        /// Creates file from schema.sql and seed.sql in sqlDirectory, in one transaction, if the
        /// file does not exist; true when it was created. A failed creation leaves no file behind.
        /// </summary>
        public static bool CreateIfMissing(string file, string sqlDirectory)
        {
            if (File.Exists(file))
                return false;
            string[] scripts = new string[]
            {
                File.ReadAllText(Path.Combine(sqlDirectory, "schema.sql")),
                File.ReadAllText(Path.Combine(sqlDirectory, "seed.sql"))
            };
            try
            {
                using (SqliteConnection con = new SqliteConnection("Data Source=" + file + ";Version=3"))
                {
                    con.Open();
                    using (SqliteTransaction tr = con.BeginTransaction())
                    {
                        foreach (string sql in scripts)
                        {
                            using (SqliteCommand cmd = new SqliteCommand(sql, con, tr))
                            {
                                cmd.ExecuteNonQuery();
                            }
                        }
                        tr.Commit();
                    }
                }
            }
            catch
            {
                File.Delete(file);
                throw;
            }
            return true;
        }
    }
}
