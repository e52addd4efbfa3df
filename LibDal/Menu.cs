using System;
using System.Data;
using System.Globalization;
using System.Text;
using Mono.Data.Sqlite;

namespace LibDal
{
    /// <summary>
    /// 餐饮后台数据: zones (DeskType), desks (Desk), cashiers (Users), ordering devices (Device),
    /// order lines (OrderRecord), bills (PayRecord), cooking options (MakeOption) and tastes
    /// (TasteOption). Every query returns its rows as the first table of a DataSet, with the
    /// columns in the order the screens read them.
    /// </summary>
    public static class Menu
    {
        // Desk states: 1 in use, 2 reserved, 9 free with no guests (the count is not shown);
        // any other value also counts as free.
        private const int StateFree = 9;

        // The columns of an order line, by position: [0] device, [1] desk name, [2] waiter,
        // [3] guests, [4] order time, [5] dish, [6] note, [7] quantity, [8] order key,
        // [9] unit price, [10] unit. The lines of one order stay together, orders in the time
        // they were placed.
        private const string RecordSelect =
            "SELECT o.\"machinename\", o.\"deskname\", o.\"waitername\", o.\"personnumber\", o.\"ordertime\", o.\"menuname\", " +
            "o.\"note\", o.\"quantity\", o.\"orderkey\", o.\"price\", o.\"unit\" FROM \"OrderRecord\" o ";
        private const string RecordOrder =
            " ORDER BY (SELECT MIN(k.\"ordertime\") FROM \"OrderRecord\" k WHERE k.\"orderkey\" = o.\"orderkey\"), o.\"orderkey\", o.\"id\"";

        private const string DeskSelect =
            "SELECT d.\"id\", d.\"deskno\", d.\"deskname\", d.\"desktypeid\", d.\"state\", d.\"personnumber\" FROM \"Desk\" d ";

        #region 分区 (desk types)

        public static DataSet GetDeskType()
        {
            return SqlHelper.Query("SELECT \"id\", \"desktypename\", \"ordernum\" FROM \"DeskType\" ORDER BY \"ordernum\", \"id\"");
        }

        public static DataSet GetDeskTypeByName(string name)
        {
            return SqlHelper.Query("SELECT \"id\", \"desktypename\", \"ordernum\" FROM \"DeskType\" WHERE \"desktypename\" = @p0", name);
        }

        public static DataSet GetDeskTypeById(int id)
        {
            return SqlHelper.Query("SELECT \"id\", \"desktypename\", \"ordernum\" FROM \"DeskType\" WHERE \"id\" = @p0", id);
        }

        /// <summary>
        /// Adds a zone; newId receives the id it was given.
        /// </summary>
        public static bool AddDeskType(string name, int order, ref string newId)
        {
            using (SqliteConnection con = SqlHelper.Open())
            using (SqliteCommand cmd = SqlHelper.Command(con, null, "INSERT INTO \"DeskType\" (\"desktypename\", \"ordernum\") VALUES (@p0, @p1); SELECT last_insert_rowid();", name, order))
            {
                newId = Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
                return true;
            }
        }

        public static bool UpdateDesktype(int id, string name, int order)
        {
            return SqlHelper.Execute("UPDATE \"DeskType\" SET \"desktypename\" = @p1, \"ordernum\" = @p2 WHERE \"id\" = @p0", id, name, order) > 0;
        }

        public static bool DeleteDeskType(int id)
        {
            return SqlHelper.Execute("DELETE FROM \"DeskType\" WHERE \"id\" = @p0", id) > 0;
        }

        #endregion

        #region 餐台 (desks)

        /// <summary>
        /// The desks of one zone (0: every zone) in one state, chosen by the index of the state list
        /// 全部/空闲/使用/预订: 1 free, 2 in use, 3 reserved, anything else every state.
        /// </summary>
        public static DataSet GetDesk(int deskTypeId, int state)
        {
            return SqlHelper.Query(DeskSelect +
                "LEFT JOIN \"DeskType\" t ON t.\"id\" = d.\"desktypeid\" " +
                "WHERE (@p0 = 0 OR d.\"desktypeid\" = @p0) " +
                "AND (@p1 NOT IN (1, 2, 3) OR (@p1 = 1 AND d.\"state\" NOT IN (1, 2)) OR (@p1 = 2 AND d.\"state\" = 1) OR (@p1 = 3 AND d.\"state\" = 2)) " +
                "ORDER BY t.\"ordernum\", d.\"desktypeid\", d.\"deskno\"", deskTypeId, state);
        }

        public static DataSet GetDeskById(int id)
        {
            return SqlHelper.Query(DeskSelect + "WHERE d.\"id\" = @p0", id);
        }

        /// <summary>
        /// The state code of the desk with this number; empty when there is no such desk.
        /// </summary>
        public static string getDeskState(string deskNo)
        {
            return Convert.ToString(SqlHelper.Scalar("SELECT \"state\" FROM \"Desk\" WHERE \"deskno\" = @p0", deskNo), CultureInfo.InvariantCulture);
        }

        #endregion

        #region 点单记录与结帐 (orders and bills)

        /// <summary>
        /// The order lines of a desk that are not paid yet.
        /// </summary>
        public static DataSet GetRecord(string deskNo)
        {
            return SqlHelper.Query(RecordSelect + "WHERE o.\"deskno\" = @p0 AND o.\"payid\" IS NULL" + RecordOrder, deskNo);
        }

        /// <summary>
        /// The order lines placed on one day by one device, or by every device for 全部.
        /// </summary>
        public static DataSet GetRecord(DateTime day, string machineName)
        {
            string from, to;
            SqlHelper.DayRange(day, out from, out to);
            return SqlHelper.Query(RecordSelect +
                "WHERE o.\"ordertime\" >= @p0 AND o.\"ordertime\" < @p1 AND (@p2 = '全部' OR o.\"machinename\" = @p2)" + RecordOrder,
                from, to, machineName);
        }

        /// <summary>
        /// The order lines a bill paid for.
        /// </summary>
        public static DataSet GetRecordByPayid(string payId)
        {
            return SqlHelper.Query(RecordSelect + "WHERE o.\"payid\" = @p0" + RecordOrder, payId);
        }

        /// <summary>
        /// Checks out the given open orders of a desk: records a bill for the cashier with the amount
        /// charged (pay) and the orders' total (yf), marks the orders' lines as paid by it, and frees
        /// the desk once none of its orders is left open. False when none of the orders is open.
        /// </summary>
        public static bool AddPayRecord(string deskNo, string userId, string pay, string[] orderKeys)
        {
            if (orderKeys == null || orderKeys.Length == 0)
                return false;
            object[] values = new object[orderKeys.Length + 1];
            StringBuilder keys = new StringBuilder();
            values[0] = deskNo;
            for (int i = 0; i < orderKeys.Length; i++)
            {
                keys.Append(i == 0 ? "@p" : ", @p").Append(i + 1);
                values[i + 1] = orderKeys[i];
            }
            string openLines = "FROM \"OrderRecord\" WHERE \"deskno\" = @p0 AND \"payid\" IS NULL AND \"orderkey\" IN (" + keys + ")";

            using (SqliteConnection con = SqlHelper.Open())
            using (SqliteTransaction tr = con.BeginTransaction())
            {
                double yf;
                using (SqliteCommand cmd = SqlHelper.Command(con, tr, "SELECT COUNT(*), ROUND(TOTAL(\"price\" * \"quantity\"), 2) " + openLines, values))
                using (SqliteDataReader r = cmd.ExecuteReader())
                {
                    r.Read();
                    if (r.GetInt64(0) == 0)
                        return false;
                    yf = r.GetDouble(1);
                }

                long payId;
                using (SqliteCommand cmd = SqlHelper.Command(con, tr,
                    "INSERT INTO \"PayRecord\" (\"deskno\", \"deskname\", \"userid\", \"paytime\", \"pay\", \"yf\") VALUES (@p0, " +
                    "COALESCE((SELECT \"deskname\" FROM \"Desk\" WHERE \"deskno\" = @p0), (SELECT MAX(\"deskname\") FROM \"OrderRecord\" WHERE \"deskno\" = @p0)), " +
                    "@p1, @p2, @p3, @p4); SELECT last_insert_rowid();",
                    deskNo, userId, DateTime.Now.ToString(SqlHelper.TimeFormat, CultureInfo.InvariantCulture),
                    (double)decimal.Parse(pay), yf))
                {
                    payId = Convert.ToInt64(cmd.ExecuteScalar());
                }

                using (SqliteCommand cmd = SqlHelper.Command(con, tr, "UPDATE \"OrderRecord\" SET \"payid\" = @payid WHERE \"deskno\" = @p0 AND \"payid\" IS NULL AND \"orderkey\" IN (" + keys + ")", values))
                {
                    cmd.Parameters.AddWithValue("@payid", payId);
                    cmd.ExecuteNonQuery();
                }

                using (SqliteCommand cmd = SqlHelper.Command(con, tr,
                    "UPDATE \"Desk\" SET \"state\" = @p1, \"personnumber\" = 0 WHERE \"deskno\" = @p0 " +
                    "AND NOT EXISTS (SELECT 1 FROM \"OrderRecord\" WHERE \"deskno\" = @p0 AND \"payid\" IS NULL)", deskNo, StateFree))
                {
                    cmd.ExecuteNonQuery();
                }
                tr.Commit();
                return true;
            }
        }

        /// <summary>
        /// The cashiers: userid, username.
        /// </summary>
        public static DataSet GetUser()
        {
            return SqlHelper.Query("SELECT \"userid\", \"username\" FROM \"Users\" ORDER BY \"userid\"");
        }

        /// <summary>
        /// The bills of one day, of one cashier or of every cashier for an empty id.
        /// </summary>
        public static DataSet GetPay(DateTime day, string userId)
        {
            string from, to;
            SqlHelper.DayRange(day, out from, out to);
            return SqlHelper.Query(
                "SELECT p.\"paytime\", p.\"deskname\", u.\"username\", p.\"pay\", p.\"yf\", p.\"id\" FROM \"PayRecord\" p " +
                "LEFT JOIN \"Users\" u ON u.\"userid\" = p.\"userid\" " +
                "WHERE p.\"paytime\" >= @p0 AND p.\"paytime\" < @p1 AND (@p2 = '' OR p.\"userid\" = @p2) ORDER BY p.\"paytime\", p.\"id\"",
                from, to, userId ?? "");
        }

        /// <summary>
        /// The ordering devices: machinename.
        /// </summary>
        public static DataSet GetDevice()
        {
            return SqlHelper.Query("SELECT \"machinename\" FROM \"Device\" ORDER BY \"id\"");
        }

        #endregion

        #region 做法 (cooking options)

        public static DataSet GetOptionById(string code)
        {
            return CodeById("MakeOption", code);
        }

        public static DataSet GetOptionByIdLike(string code)
        {
            return CodeByIdLike("MakeOption", code);
        }

        public static DataSet GetOptionMultipe(string code, string name, string xh)
        {
            return CodeMultiple("MakeOption", code, name, xh);
        }

        public static DataSet GetTableDataOptionTree()
        {
            return CodeTree("MakeOption");
        }

        public static bool AddOption(string code, string name, int xh, ref string msg)
        {
            return AddCode("MakeOption", code, name, xh, ref msg);
        }

        public static bool UpdateOption(string code, string name, int xh)
        {
            return UpdateCode("MakeOption", code, name, xh);
        }

        public static bool DeleteOption(string code)
        {
            return DeleteCode("MakeOption", code);
        }

        #endregion

        #region 口味 (tastes)

        public static DataSet GetTasteById(string code)
        {
            return CodeById("TasteOption", code);
        }

        public static DataSet GetTasteByIdLike(string code)
        {
            return CodeByIdLike("TasteOption", code);
        }

        public static DataSet GetTasteMultipe(string code, string name, string xh)
        {
            return CodeMultiple("TasteOption", code, name, xh);
        }

        public static DataSet GetTableDataTasteTree()
        {
            return CodeTree("TasteOption");
        }

        public static bool AddTaste(string code, string name, int xh, ref string msg)
        {
            return AddCode("TasteOption", code, name, xh, ref msg);
        }

        public static bool UpdateTaste(string code, string name, int xh)
        {
            return UpdateCode("TasteOption", code, name, xh);
        }

        public static bool DeleteTaste(string code)
        {
            return DeleteCode("TasteOption", code);
        }

        #endregion

        #region 编码表 (code tables: code sBh of two characters per level, name sname, sort number nxh)

        private static DataSet CodeById(string table, string code)
        {
            return SqlHelper.Query("SELECT \"sBh\", \"sname\", \"nxh\" FROM \"" + table + "\" WHERE \"sBh\" = @p0", code);
        }

        // The code and every code below it.
        private static DataSet CodeByIdLike(string table, string code)
        {
            return SqlHelper.Query("SELECT \"sBh\", \"sname\", \"nxh\" FROM \"" + table + "\" WHERE substr(\"sBh\", 1, length(@p0)) = @p0 ORDER BY \"sBh\"", code ?? "");
        }

        // Codes starting with code, names starting with name, and sort number xh; an empty value
        // does not filter.
        private static DataSet CodeMultiple(string table, string code, string name, string xh)
        {
            return SqlHelper.Query("SELECT \"sBh\", \"sname\", \"nxh\" FROM \"" + table + "\" " +
                "WHERE substr(\"sBh\", 1, length(@p0)) = @p0 AND substr(\"sname\", 1, length(@p1)) = @p1 AND (@p2 = '' OR \"nxh\" = @p2) ORDER BY \"sBh\"",
                (code ?? "").Trim(), (name ?? "").Trim(), (xh ?? "").Trim());
        }

        // Code and name; a parent code comes before the codes below it.
        private static DataSet CodeTree(string table)
        {
            return SqlHelper.Query("SELECT \"sBh\", \"sname\" FROM \"" + table + "\" ORDER BY \"sBh\"");
        }

        private static bool AddCode(string table, string code, string name, int xh, ref string msg)
        {
            try
            {
                return SqlHelper.Execute("INSERT INTO \"" + table + "\" (\"sBh\", \"sname\", \"nxh\") VALUES (@p0, @p1, @p2)", code, name, xh) > 0;
            }
            catch (SqliteException ex)
            {
                msg = ex.Message;
                return false;
            }
        }

        private static bool UpdateCode(string table, string code, string name, int xh)
        {
            return SqlHelper.Execute("UPDATE \"" + table + "\" SET \"sname\" = @p1, \"nxh\" = @p2 WHERE \"sBh\" = @p0", code, name, xh) > 0;
        }

        // Deletes the code and the codes below it, which the tree could no longer show.
        private static bool DeleteCode(string table, string code)
        {
            return SqlHelper.Execute("DELETE FROM \"" + table + "\" WHERE @p0 <> '' AND substr(\"sBh\", 1, length(@p0)) = @p0", code ?? "") > 0;
        }

        #endregion

        #region 餐台设置、用户、打印机、菜单与清除数据 (desk, user, printer and dish settings; clearing data)

        public static DataSet GetDeskByNo(string deskNo)
        {
            return SqlHelper.Query(DeskSelect + "WHERE d.\"deskno\" = @p0", deskNo);
        }

        /// <summary>
        /// Adds a free desk to a zone; newId receives the id it was given.
        /// </summary>
        public static bool AddDesk(string deskNo, string deskName, int deskTypeId, ref string newId)
        {
            using (SqliteConnection con = SqlHelper.Open())
            using (SqliteCommand cmd = SqlHelper.Command(con, null, "INSERT INTO \"Desk\" (\"deskno\", \"deskname\", \"desktypeid\", \"state\", \"personnumber\") VALUES (@p0, @p1, @p2, @p3, 0); SELECT last_insert_rowid();", deskNo, deskName, deskTypeId, StateFree))
            {
                newId = Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
                return true;
            }
        }

        public static bool UpdateDesk(int id, string deskNo, string deskName, int deskTypeId)
        {
            return SqlHelper.Execute("UPDATE \"Desk\" SET \"deskno\" = @p1, \"deskname\" = @p2, \"desktypeid\" = @p3 WHERE \"id\" = @p0", id, deskNo, deskName, deskTypeId) > 0;
        }

        public static bool DeleteDesk(int id)
        {
            return SqlHelper.Execute("DELETE FROM \"Desk\" WHERE \"id\" = @p0", id) > 0;
        }

        /// <summary>
        /// Sets a desk's state code (1 in use, 2 reserved, 9 free) and guest count.
        /// </summary>
        public static bool UpdateDeskState(int id, int state, int personNumber)
        {
            return SqlHelper.Execute("UPDATE \"Desk\" SET \"state\" = @p1, \"personnumber\" = @p2 WHERE \"id\" = @p0", id, state, personNumber) > 0;
        }

        public static DataSet GetUserById(string userId)
        {
            return SqlHelper.Query("SELECT \"userid\", \"username\" FROM \"Users\" WHERE \"userid\" = @p0", userId);
        }

        public static bool AddUser(string userId, string userName)
        {
            return SqlHelper.Execute("INSERT INTO \"Users\" (\"userid\", \"username\") VALUES (@p0, @p1)", userId, userName) > 0;
        }

        public static bool UpdateUser(string userId, string userName)
        {
            return SqlHelper.Execute("UPDATE \"Users\" SET \"username\" = @p1 WHERE \"userid\" = @p0", userId, userName) > 0;
        }

        public static bool DeleteUser(string userId)
        {
            return SqlHelper.Execute("DELETE FROM \"Users\" WHERE \"userid\" = @p0", userId) > 0;
        }

        /// <summary>
        /// The printers: id, printername, address.
        /// </summary>
        public static DataSet GetPrinter()
        {
            return SqlHelper.Query("SELECT \"id\", \"printername\", \"address\" FROM \"Printer\" ORDER BY \"id\"");
        }

        public static DataSet GetPrinterById(int id)
        {
            return SqlHelper.Query("SELECT \"id\", \"printername\", \"address\" FROM \"Printer\" WHERE \"id\" = @p0", id);
        }

        public static bool AddPrinter(string name, string address, ref string newId)
        {
            using (SqliteConnection con = SqlHelper.Open())
            using (SqliteCommand cmd = SqlHelper.Command(con, null, "INSERT INTO \"Printer\" (\"printername\", \"address\") VALUES (@p0, @p1); SELECT last_insert_rowid();", name, address))
            {
                newId = Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
                return true;
            }
        }

        public static bool UpdatePrinter(int id, string name, string address)
        {
            return SqlHelper.Execute("UPDATE \"Printer\" SET \"printername\" = @p1, \"address\" = @p2 WHERE \"id\" = @p0", id, name, address) > 0;
        }

        public static bool DeletePrinter(int id)
        {
            return SqlHelper.Execute("DELETE FROM \"Printer\" WHERE \"id\" = @p0", id) > 0;
        }

        /// <summary>
        /// The dishes: id, menuname, price, unit.
        /// </summary>
        public static DataSet GetMenuData()
        {
            return SqlHelper.Query("SELECT \"id\", \"menuname\", \"price\", \"unit\" FROM \"MenuData\" ORDER BY \"id\"");
        }

        public static DataSet GetMenuDataByName(string name)
        {
            return SqlHelper.Query("SELECT \"id\", \"menuname\", \"price\", \"unit\" FROM \"MenuData\" WHERE \"menuname\" = @p0", name);
        }

        public static DataSet GetMenuDataById(int id)
        {
            return SqlHelper.Query("SELECT \"id\", \"menuname\", \"price\", \"unit\" FROM \"MenuData\" WHERE \"id\" = @p0", id);
        }

        public static bool AddMenuData(string name, decimal price, string unit, ref string newId)
        {
            using (SqliteConnection con = SqlHelper.Open())
            using (SqliteCommand cmd = SqlHelper.Command(con, null, "INSERT INTO \"MenuData\" (\"menuname\", \"price\", \"unit\") VALUES (@p0, @p1, @p2); SELECT last_insert_rowid();", name, (double)price, unit))
            {
                newId = Convert.ToString(cmd.ExecuteScalar(), CultureInfo.InvariantCulture);
                return true;
            }
        }

        public static bool UpdateMenuData(int id, string name, decimal price, string unit)
        {
            return SqlHelper.Execute("UPDATE \"MenuData\" SET \"menuname\" = @p1, \"price\" = @p2, \"unit\" = @p3 WHERE \"id\" = @p0", id, name, (double)price, unit) > 0;
        }

        public static bool DeleteMenuData(int id)
        {
            return SqlHelper.Execute("DELETE FROM \"MenuData\" WHERE \"id\" = @p0", id) > 0;
        }

        /// <summary>
        /// Deletes the order lines placed and the bills paid before the given day; the number of
        /// rows deleted.
        /// </summary>
        public static int ClearData(DateTime before, bool records, bool pays)
        {
            string from, to;
            SqlHelper.DayRange(before, out from, out to);
            int n = 0;
            if (records)
                n += SqlHelper.Execute("DELETE FROM \"OrderRecord\" WHERE \"ordertime\" < @p0", from);
            if (pays)
                n += SqlHelper.Execute("DELETE FROM \"PayRecord\" WHERE \"paytime\" < @p0", from);
            return n;
        }

        #endregion
    }
}
