/*
 * Binds the GridEditScreen callbacks to LibDal.Menu's printer calls. The base CellText maps
 * columns by position to id, name and address. Save requires only a name: the address may be
 * empty, and unlike the dish editor, names are not checked for repeats.
 */
using System;
using System.Data;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 打印机设置: the printers, with their name and address, with add, modify and delete.
    /// </summary>
    public class Printer : GridEditScreen
    {
        private TextBox T_Address = new TextBox();

        public Printer()
        {
            T_Address.Width = 220;
            // The id comes from AddPrinter and is never typed.
            T_Bh.ReadOnly = true;
            T_Bh.Width = 50;
            // Columns by position: id, name, address.
            SetUp("打印机", new string[] { "ID", "打印机名称", "地址" }, new int[] { 80, 180, 300 },
                new TextBox[] { T_Bh, T_Name, T_Address });
        }

        protected override void LoadItems()
        {
            AddRows(LibDal.Menu.GetPrinter());
            But_Cancel_Click(null, null);
        }

        protected override void Save()
        {
            if (T_Name.Text.Trim() == "")
            {
                MessageBox.Show("对不起，名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            bool Bf_Sql = false;
            string newId = "";
            if (SaveMode == AddMode)
            {
                Bf_Sql = LibDal.Menu.AddPrinter(T_Name.Text.Trim(), T_Address.Text.Trim(), ref newId);
                // The returned id is put in T_Bh so that Saved can find or append the printer's
                // row.
                T_Bh.Text = newId;
            }
            else if (SaveMode == UpdateMode)
            {
                Bf_Sql = LibDal.Menu.UpdatePrinter(int.Parse(T_Bh.Text), T_Name.Text.Trim(), T_Address.Text.Trim());
            }
            // Saved rereads the printer by this id through GetById, which needs the text to parse
            // as an int.
            Saved(Bf_Sql, T_Bh.Text);
        }

        protected override DataSet GetById(string id)
        {
            return LibDal.Menu.GetPrinterById(int.Parse(id));
        }

        protected override bool Delete(string id)
        {
            return LibDal.Menu.DeletePrinter(int.Parse(id));
        }
    }
}
