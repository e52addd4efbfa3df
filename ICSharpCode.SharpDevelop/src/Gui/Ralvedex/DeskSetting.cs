using System;
using System.Data;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 餐台设置: the desks of the chosen zone, with add, modify and delete.
    /// </summary>
    public class DeskSetting : GridEditScreen
    {
        private ComboBox cboType = new ComboBox();
        private TextBox T_No = new TextBox();

        public DeskSetting()
        {
            cboType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboType.Width = 120;
            cboType.SelectedIndexChanged += new EventHandler(cboType_SelectedIndexChanged);
            T_Bh.ReadOnly = true;
            T_Bh.Width = 50;
            SetUp("餐台", new string[] { "ID", "餐台编号", "餐台名称" }, new int[] { 80, 140, 180 },
                new TextBox[] { T_Bh, T_No, T_Name }, NewLabel("分区"), cboType);
        }

        protected override void LoadItems()
        {
            DataSet ds = LibDal.Menu.GetDeskType();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                cboType.Items.Add(new DeskTypeClass(dr["desktypename"].ToString(), int.Parse(dr["id"].ToString())));
            }
            if (cboType.Items.Count > 0)
                cboType.SelectedIndex = 0;
            But_Cancel_Click(null, null);
        }

        private void cboType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (grid.Rows.Count > 1)
                grid.Rows.RemoveRange(1, grid.Rows.Count - 1);
            AddRows(LibDal.Menu.GetDesk(((DeskTypeClass)cboType.SelectedItem).DeskId, 0));
            Clear();
            But_Cancel_Click(null, null);
            grid.Refresh();
        }

        protected override void Save()
        {
            if (cboType.SelectedItem == null || T_No.Text.Trim() == "" || T_Name.Text.Trim() == "")
            {
                MessageBox.Show("对不起，分区、餐台编号和名称不能为空。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }
            // Orders and bills refer to a desk by its number, so a number is used only once.
            DataSet dsSql = LibDal.Menu.GetDeskByNo(T_No.Text.Trim());
            if (dsSql != null && dsSql.Tables[0].Rows.Count > 0 && dsSql.Tables[0].Rows[0][0].ToString() != T_Bh.Text)
            {
                MessageBox.Show("对不起，餐台编号不能重复 '" + T_No.Text + "' 已存在。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
                T_No.Focus();
                return;
            }
            int deskType = ((DeskTypeClass)cboType.SelectedItem).DeskId;
            bool Bf_Sql = false;
            string newId = "";
            if (SaveMode == AddMode)
            {
                Bf_Sql = LibDal.Menu.AddDesk(T_No.Text.Trim(), T_Name.Text.Trim(), deskType, ref newId);
                T_Bh.Text = newId;
            }
            else if (SaveMode == UpdateMode)
            {
                Bf_Sql = LibDal.Menu.UpdateDesk(int.Parse(T_Bh.Text), T_No.Text.Trim(), T_Name.Text.Trim(), deskType);
            }
            Saved(Bf_Sql, T_Bh.Text);
        }

        protected override DataSet GetById(string id)
        {
            return LibDal.Menu.GetDeskById(int.Parse(id));
        }

        protected override bool Delete(string id)
        {
            return LibDal.Menu.DeleteDesk(int.Parse(id));
        }
    }
}
