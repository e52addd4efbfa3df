/*
 * Binds the GridEditScreen callbacks to LibDal.Menu's dish calls. The base lays out the boxes and
 * grid and calls LoadItems, CellText, Save, GetById and Delete. Save checks the name, the price
 * and that the name is unique, then adds or updates. It passes the outcome to Saved, which rereads
 * the row by id. Ids are kept as text in T_Bh and parsed with int.Parse for every data call.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 菜单设计: the dishes with the name, price and unit that orders show, with add, modify and
    /// delete.
    /// </summary>
    public class MenuEdit : GridEditScreen
    {
        private TextBox T_Price = new TextBox();
        private TextBox T_Unit = new TextBox();

        public MenuEdit()
        {
            T_Price.Width = 70;
            T_Unit.Width = 50;
            // The id is assigned by AddMenuData and never typed, and the base Edit only opens the
            // boxes after the first one.
            T_Bh.ReadOnly = true;
            T_Bh.Width = 50;
            // Columns by position: id, name, price, unit.
            SetUp("菜品", new string[] { "ID", "名称", "单价", "单位" }, new int[] { 80, 220, 100, 80 },
                new TextBox[] { T_Bh, T_Name, T_Price, T_Unit });
        }

        protected override void LoadItems()
        {
            AddRows(LibDal.Menu.GetMenuData());
            // Puts the screen in its idle state after loading: boxes read-only, 保存 and 取消
            // disabled.
            But_Cancel_Click(null, null);
        }

        protected override string CellText(DataRow dr, int column)
        {
            if (column == 2)
                return Convert.ToDecimal(dr[2]).ToString("0.##");
            return base.CellText(dr, column);
        }

        protected override void Save()
        {
            decimal price;
            if (T_Name.Text.Trim() == "")
            {
                MessageBox.Show("对不起，名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Empty text fails TryParse, and negative values are rejected too.
            if (!decimal.TryParse(T_Price.Text.Trim(), out price) || price < 0)
            {
                MessageBox.Show("对不起，单价必须是数字。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                T_Price.Focus();
                return;
            }
            DataSet dsSql = LibDal.Menu.GetMenuDataByName(T_Name.Text.Trim());
            // Only the first matching row is checked. It counts as a duplicate only when its id
            // differs from T_Bh, so renaming an item to its own name passes in update mode. In add
            // mode T_Bh was cleared, so any match counts.
            if (dsSql != null && dsSql.Tables[0].Rows.Count > 0 && dsSql.Tables[0].Rows[0][0].ToString() != T_Bh.Text)
            {
                MessageBox.Show("对不起，菜品名称不能重复 '" + T_Name.Text + "' 已存在。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                T_Name.Focus();
                return;
            }
            bool Bf_Sql = false;
            string newId = "";
            if (SaveMode == AddMode)
            {
                Bf_Sql = LibDal.Menu.AddMenuData(T_Name.Text.Trim(), price, T_Unit.Text.Trim(), ref newId);
                // The new id goes into T_Bh so that Saved can look the item up and append its row.
                T_Bh.Text = newId;
            }
            else if (SaveMode == UpdateMode)
            {
                Bf_Sql = LibDal.Menu.UpdateMenuData(int.Parse(T_Bh.Text), T_Name.Text.Trim(), price, T_Unit.Text.Trim());
            }
            // If SaveMode is neither mode, Bf_Sql stays false and Saved reports a failure.
            Saved(Bf_Sql, T_Bh.Text);
        }

        protected override DataSet GetById(string id)
        {
            return LibDal.Menu.GetMenuDataById(int.Parse(id));
        }

        protected override bool Delete(string id)
        {
            return LibDal.Menu.DeleteMenuData(int.Parse(id));
        }
    }
}
