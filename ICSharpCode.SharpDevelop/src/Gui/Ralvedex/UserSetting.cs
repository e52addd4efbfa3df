/*
 * Edits users whose id is typed by hand rather than generated. NewOpened unlocks T_Bh for a new
 * user, and Save rejects an id that GetUserById already finds. Grid cells are read by column name
 * rather than position, and ids stay strings throughout.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 用户设置: the cashiers the back office lists (income, bills), with add, modify and delete.
    /// The id of the signed-in user is the sign-in name.
    /// </summary>
    public class UserSetting : GridEditScreen
    {
        public UserSetting()
        {
            // T_Bh is left editable here, but LoadItems closes all boxes and the base Edit opens
            // only those after the id. As a result, the id can be typed only after 新增.
            SetUp("用户", new string[] { "用户编号", "用户名称" }, new int[] { 140, 180 },
                new TextBox[] { T_Bh, T_Name });
        }

        protected override void LoadItems()
        {
            AddRows(LibDal.Menu.GetUser());
            But_Cancel_Click(null, null);
        }

        protected override string CellText(DataRow dr, int column)
        {
            // Column 0 shows userid; every other column shows username.
            return dr[column == 0 ? "userid" : "username"].ToString();
        }

        /// <summary>A new user's id is typed in.</summary>
        protected override void NewOpened()
        {
            T_Bh.ReadOnly = false;
            T_Bh.Focus();
        }

        protected override void Save()
        {
            if (T_Bh.Text.Trim() == "" || T_Name.Text.Trim() == "")
            {
                MessageBox.Show("对不起，用户编号和名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // The trimmed id is used for the lookup, the save and Saved, so " a1 " is stored and
            // found as "a1".
            string id = T_Bh.Text.Trim();
            bool Bf_Sql = false;
            if (SaveMode == AddMode)
            {
                DataSet dsSql = LibDal.Menu.GetUserById(id);
                if (dsSql != null && dsSql.Tables[0].Rows.Count > 0)
                {
                    MessageBox.Show("对不起，用户编号不能重复 '" + id + "' 已存在。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    T_Bh.Focus();
                    return;
                }
                Bf_Sql = LibDal.Menu.AddUser(id, T_Name.Text.Trim());
            }
            else if (SaveMode == UpdateMode)
            {
                // In update mode T_Bh stays read-only, so the id is the selected user's.
                Bf_Sql = LibDal.Menu.UpdateUser(id, T_Name.Text.Trim());
            }
            Saved(Bf_Sql, id);
        }

        protected override DataSet GetById(string id)
        {
            return LibDal.Menu.GetUserById(id);
        }

        protected override bool Delete(string id)
        {
            return LibDal.Menu.DeleteUser(id);
        }
    }
}
