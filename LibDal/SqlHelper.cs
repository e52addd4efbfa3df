using System;
using System.Configuration;
using System.Data;
using System.Globalization;
using System.IO;
using Mono.Data.Sqlite;

namespace LibDal
{
    /// <summary>
    /// 数据库访问: the program's SQLite database, whose path is the appSetting "DatabaseFile" of the
    /// program's .config (relative to the program's folder). The program creates the file from its
    /// schema and seed at start; a missing file is an error here. Values always go in as parameters
    /// (@p0, @p1, ... in the order given).
    /// </summary>
    public static class SqlHelper
    {
        public const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        public static string DatabaseFile
        {
            get
            {
                string file = ConfigurationManager.AppSettings["DatabaseFile"];
                if (string.IsNullOrEmpty(file))
                    throw new ConfigurationErrorsException("The appSetting DatabaseFile is not set.");
                file = file.Replace('\\', Path.DirectorySeparatorChar);
                return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
            }
        }

        public static SqliteConnection Open()
        {
            SqliteConnection con = new SqliteConnection("Data Source=" + DatabaseFile + ";Version=3;FailIfMissing=True");
            con.Open();
            return con;
        }

        public static SqliteCommand Command(SqliteConnection con, SqliteTransaction tr, string sql, params object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, con, tr);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        /// <summary>
        /// Runs a query; the rows come back as the first table of the DataSet.
        /// </summary>
        public static DataSet Query(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, null, sql, values))
            using (SqliteDataAdapter da = new SqliteDataAdapter(cmd))
            {
                da.Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// Runs a statement; the number of rows it changed.
        /// </summary>
        public static int Execute(string sql, params object[] values)
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, null, sql, values))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, null, sql, values))
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// The start of the given day and of the next one, as stored in the time columns
        /// ("yyyy-MM-dd HH:mm:ss"), so that a day is the range [from, to).
        /// </summary>
        public static void DayRange(DateTime day, out string from, out string to)
        {
            from = day.Date.ToString(TimeFormat, CultureInfo.InvariantCulture);
            to = day.Date.AddDays(1).ToString(TimeFormat, CultureInfo.InvariantCulture);
        }
    }
}
