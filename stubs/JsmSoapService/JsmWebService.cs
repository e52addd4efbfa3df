// Stands in for the remote SOAP data and sign-in service behind JsmSoapService.PubData.JsmService.
// Each web method does the server's work directly against the program's SQLite database file,
// whose path is the appSetting "DatabaseFile" of the program's .config (relative to the program's
// folder). Table and column names are quoted identifiers (SQLite matches them without regard to
// case); values always go in as parameters. Results come back as a DataSet holding one table
// named "SQL", as the callers read them.
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Mono.Data.Sqlite;

namespace JsmSoapService
{
    public class JsmWebService
    {
        // The server's key pair: GetPublicKey hands out its public half, SD_UserName decrypts with it.
        private static readonly RSACryptoServiceProvider serverKey = new RSACryptoServiceProvider(1024);

        private readonly string connectionString;

        public JsmWebService(string url)
        {
            Url = url;
            connectionString = "Data Source=" + DatabaseFile() + ";Version=3;FailIfMissing=True";
        }

        // The address the real service would be reached at; the stand-in keeps it only for reference.
        public string Url { get; set; }

        public string HelloWorld()
        {
            using (SqliteConnection con = Open())
            {
                return "Hello World";
            }
        }

        public DataSet GetDataInfo(string table, string field, string value, string orderBy)
        {
            return Query("SELECT * FROM " + Quote(table) + " WHERE " + Quote(field) + " = @p0 ORDER BY " + Quote(orderBy), value);
        }

        // andOr joins the conditions field[i] = values[i]: "or" gives OR, anything else AND.
        public DataSet GetDataInfoS(string table, string andOr, string[] fields, object[] values, string orderBy)
        {
            string join = string.Equals(andOr, "or", StringComparison.OrdinalIgnoreCase) ? " OR " : " AND ";
            string[] conditions = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
                conditions[i] = Quote(fields[i]) + " = @p" + i;
            return Query("SELECT * FROM " + Quote(table) + " WHERE " + string.Join(join, conditions) + " ORDER BY " + Quote(orderBy), values);
        }

        public DataSet GetAllDataInfo(string table)
        {
            return Query("SELECT * FROM " + Quote(table));
        }

        public DataSet GetDataInfoIn(string table, string field, string[] values, string orderBy)
        {
            string[] names = new string[values.Length];
            for (int i = 0; i < values.Length; i++)
                names[i] = "@p" + i;
            return Query("SELECT * FROM " + Quote(table) + " WHERE " + Quote(field) + " IN (" + string.Join(", ", names) + ") ORDER BY " + Quote(orderBy), values);
        }

        // Returns the number of rows changed.
        public int UpdateOneDataInfo(string field, string value, string table, string keyField, string keyValue)
        {
            return UpdateDataInfo(new string[] { field }, new object[] { value }, table, keyField, keyValue);
        }

        // Returns the number of rows changed.
        public int UpdateDataInfo(string[] fields, object[] values, string table, string keyField, string keyValue)
        {
            string[] sets = new string[fields.Length];
            object[] args = new object[fields.Length + 1];
            for (int i = 0; i < fields.Length; i++)
            {
                sets[i] = Quote(fields[i]) + " = @p" + i;
                args[i] = values[i];
            }
            args[fields.Length] = keyValue;
            return Execute("UPDATE " + Quote(table) + " SET " + string.Join(", ", sets) + " WHERE " + Quote(keyField) + " = @p" + fields.Length, args);
        }

        // Checks the name and password against UserMng (the password column holds the upper-case
        // MD5 hex of the password). On refusal message says why and the result is false; on
        // success message is "" and the machine's MAC address is stored with the user.
        public bool LoginSD(out string message, string user, string pwd, string mac, string ip)
        {
            DataTable users = GetDataInfo("UserMng", "登录名", user, "UserMng_ID").Tables["SQL"];
            if (users.Rows.Count == 0)
            {
                message = "用户名不存在！";
                return false;
            }
            if (!string.Equals(users.Rows[0]["密码"] + "", Md5Hex(pwd), StringComparison.OrdinalIgnoreCase))
            {
                message = "密码错误！";
                return false;
            }
            UpdateOneDataInfo("mac", mac, "UserMng", "登录名", user);
            message = "";
            return true;
        }

        // Records one line in the system log, stamped with the time it is written.
        public void WriteLog(string userName, string cName, string operation, string ip, string module, string result, string form, string title)
        {
            Execute("INSERT INTO \"SysLog\" (\"登录名\", \"姓名\", \"操作类型\", \"IP地址\", \"模块\", \"操作结果\", \"窗体\", \"窗体标题\", \"操作时间\") VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8)",
                userName, cName, operation, ip, module, result, form, title, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
        }

        // The server's public key as RSA key XML, for the client to encrypt what it sends.
        public string GetPublicKey()
        {
            return serverKey.ToXmlString(false);
        }

        // Re-validation: both arguments come encrypted with the key of GetPublicKey (PKCS#1 v1.5).
        // True when the user exists and the MD5 hex matches the stored password.
        public bool SD_UserName(byte[] encUser, byte[] encMd5)
        {
            string user = Encoding.UTF8.GetString(serverKey.Decrypt(encUser, false));
            string md5 = Encoding.UTF8.GetString(serverKey.Decrypt(encMd5, false));
            DataTable users = GetDataInfo("UserMng", "登录名", user, "UserMng_ID").Tables["SQL"];
            return users.Rows.Count > 0 && string.Equals(users.Rows[0]["密码"] + "", md5, StringComparison.OrdinalIgnoreCase);
        }

        // The root of the disk the server keeps its data on.
        public string GetDiskRoot()
        {
            return Path.GetPathRoot(DatabaseFile());
        }

        private static string DatabaseFile()
        {
            string file = ConfigurationManager.AppSettings["DatabaseFile"];
            if (string.IsNullOrEmpty(file))
                throw new ConfigurationErrorsException("The appSetting DatabaseFile is not set.");
            file = file.Replace('\\', Path.DirectorySeparatorChar);
            return Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, file));
        }

        private static string Quote(string identifier)
        {
            return "\"" + identifier.Replace("\"", "\"\"") + "\"";
        }

        private static string Md5Hex(string text)
        {
            using (MD5 md5 = MD5.Create())
            {
                StringBuilder sb = new StringBuilder();
                foreach (byte b in md5.ComputeHash(Encoding.UTF8.GetBytes(text)))
                    sb.Append(b.ToString("X2"));
                return sb.ToString();
            }
        }

        private SqliteConnection Open()
        {
            SqliteConnection con = new SqliteConnection(connectionString);
            con.Open();
            return con;
        }

        private SqliteCommand Command(SqliteConnection con, string sql, object[] values)
        {
            SqliteCommand cmd = new SqliteCommand(sql, con);
            for (int i = 0; i < values.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            return cmd;
        }

        private DataSet Query(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, sql, values))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(cmd))
            {
                adapter.Fill(ds, "SQL");
            }
            return ds;
        }

        private int Execute(string sql, params object[] values)
        {
            using (SqliteConnection con = Open())
            using (SqliteCommand cmd = Command(con, sql, values))
            {
                return cmd.ExecuteNonQuery();
            }
        }
    }
}
