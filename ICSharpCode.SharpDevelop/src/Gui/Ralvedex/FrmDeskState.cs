/*
 * Lets the user pick a desk's state and guest count and writes the choice through
 * LibDal.Menu.UpdateDeskState. The guest count is prefilled from the desk's stored row. The caller
 * reads NewState and PersonNumber after ShowDialog returns OK. On a failed save a message is shown
 * and the dialog stays open. The list items and StateCodes are parallel arrays: list index i
 * stands for StateCodes[i].
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// 餐台状态: changes a desk's state (空闲/使用/预订) and guest count.
    /// </summary>
    public class FrmDeskState : Form
    {
        // The state codes of the list 空闲, 使用, 预订 as the desk table keeps them.
        private static readonly int[] StateCodes = new int[] { 9, 1, 2 };

        private ComboBox cboState = new ComboBox();
        private NumericUpDown T_number = new NumericUpDown();
        private Button btnOk = new Button();
        private Button btnCancel = new Button();

        private int deskId;
        /// <summary>
        /// Starts as the state passed in, so NewState returns that state until 确定 sets it from the
        /// list.
        /// </summary>
        private int newState;
        /// <summary>
        /// Stays 0 until 确定 is clicked.
        /// </summary>
        private int personNumber;

        /// <summary>
        /// The state code chosen: 9 free, 1 in use, 2 reserved.
        /// </summary>
        public int NewState
        {
            get { return newState; }
        }

        public int PersonNumber
        {
            get { return personNumber; }
        }

        public FrmDeskState(int deskId, int state, string deskName)
        {
            this.deskId = deskId;
            this.newState = state;

            Font font = new Font("宋体", 15.75F);
            Label label4 = new Label();
            label4.Text = "状态";
            label4.Font = font;
            label4.AutoSize = true;
            label4.Location = new Point(19, 39);
            cboState.DropDownStyle = ComboBoxStyle.DropDownList;
            cboState.Font = font;
            cboState.Items.AddRange(new object[] { "空闲", "使用", "预订" });
            cboState.Location = new Point(71, 36);
            cboState.Size = new Size(146, 29);
            // A code not in StateCodes gives IndexOf -1, which Math.Max turns into 0 (空闲). For
            // example, state 2 selects index 2 (预订), and state 5 falls back to index 0.
            cboState.SelectedIndex = Math.Max(0, Array.IndexOf(StateCodes, state));

            Label label3 = new Label();
            label3.Text = "人数";
            label3.Font = font;
            label3.AutoSize = true;
            label3.Location = new Point(16, 88);
            T_number.Font = font;
            T_number.Minimum = 1;
            T_number.Maximum = 100;
            // The default of 8 stays when the desk has no row or its stored count is outside
            // 1–100. The range check below is needed because a NumericUpDown throws when Value is
            // set outside Minimum and Maximum.
            T_number.Value = 8;
            T_number.Location = new Point(72, 85);
            T_number.Size = new Size(146, 31);
            DataSet ds = LibDal.Menu.GetDeskById(deskId);
            if (ds != null && ds.Tables[0].Rows.Count > 0)
            {
                int n = Convert.ToInt32(ds.Tables[0].Rows[0]["personnumber"]);
                if (n >= 1 && n <= 100)
                    T_number.Value = n;
            }

            btnOk.Text = "确定";
            btnOk.Location = new Point(51, 153);
            btnOk.Size = new Size(68, 28);
            btnOk.Click += new EventHandler(btnOk_Click);
            btnCancel.Text = "关闭";
            btnCancel.Location = new Point(146, 153);
            btnCancel.Size = new Size(72, 28);
            // 关闭 closes the dialog with Cancel and saves nothing. 确定 has no DialogResult of its
            // own, so the form stays open until the handler sets DialogResult to OK.
            btnCancel.DialogResult = DialogResult.Cancel;

            Controls.AddRange(new Control[] { label4, cboState, label3, T_number, btnOk, btnCancel });
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            ClientSize = new Size(240, 200);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = deskName;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            // The list is a DropDownList of three items with an index set in the constructor, so
            // SelectedIndex is always 0–2 and the lookup stays in range.
            newState = StateCodes[cboState.SelectedIndex];
            // A free desk has no guests.
            personNumber = newState == 9 ? 0 : (int)T_number.Value;
            if (LibDal.Menu.UpdateDeskState(deskId, newState, personNumber))
            {
                // Setting DialogResult on a modal form closes it, so only a successful save ends
                // the dialog with OK.
                DialogResult = DialogResult.OK;
            }
            else
            {
                MessageBox.Show("保存失败。", "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
    }
}
