using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Maticsoft.DBUtility;
using LanvaTro;

namespace CalmeVik
{
    /// <summary>
    /// 控制中心: 列出账套, 新增或修改账套 (Frm_AddZT)
    /// </summary>
    public class FrmMain : Form
    {
        private DataGridView dgvZt;
        private Button btnAdd;
        private Button btnEdit;

        public FrmMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 获取账套 (RalmevelSystemData 的 Belrator_ZT)
        /// </summary>
        public static DataTable GetZtList()
        {
            // This overwrites the static connection string on every call, so the list always comes
            // from RalmevelSystemData on the configured server.
            DbHelperSQL.connectionStringtextSqlNew = "server=" + PubClass.PubClass.SqlServer + ";database=RalmevelSystemData;uid=" + PubClass.PubClass.SqlUser + ";pwd=" + PubClass.PubClass.SqlPwd + " ";
            return new SetIntercalate().GetList(PubClass.PubClass.Virtuallnamee);
        }

        private void FrmMain_Load(object sender, EventArgs e)
        {
            try
            {
                // On failure the grid keeps whatever it showed before.
                dgvZt.DataSource = GetZtList();
            }
            catch (Exception ex)
            {
                MessageBox.Show("获取账套失败！" + ex.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            new Frm_AddZT(PubClass.PubClass.Virtuallnamee).ShowDialog();
            // The grid is reloaded after the dialog closes, whatever its result, so a new account
            // shows at once.
            FrmMain_Load(sender, e);
        }

        private void btnEdit_Click(object sender, EventArgs e)
        {
            // CurrentRow is null when the grid has no rows.
            if (dgvZt.CurrentRow == null)
            {
                MessageBox.Show("请先选择账套!", "提示!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            DataRowView row = (DataRowView)dgvZt.CurrentRow.DataBoundItem;
            // These column names must exist in the list that GetZtList returns. Values are passed
            // in the order Frm_AddZT's constructor takes them.
            new Frm_AddZT(PubClass.PubClass.Virtuallnamee, row["ZTCode"].ToString(), row["ZTname"].ToString(), row["EditionName"].ToString(), row["EditionType"].ToString(), row["SqlDatatBase"].ToString()).ShowDialog();
            FrmMain_Load(sender, e);
        }

        private void InitializeComponent()
        {
            dgvZt = new DataGridView();
            btnAdd = new Button();
            btnEdit = new Button();
            dgvZt.Location = new Point(12, 12);
            dgvZt.Size = new Size(560, 300);
            dgvZt.ReadOnly = true;
            dgvZt.AllowUserToAddRows = false;
            dgvZt.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            btnAdd.Location = new Point(396, 326);
            btnAdd.Size = new Size(82, 23);
            btnAdd.Text = "新增账套";
            btnAdd.Click += btnAdd_Click;
            btnEdit.Location = new Point(490, 326);
            btnEdit.Size = new Size(82, 23);
            btnEdit.Text = "修改账套";
            btnEdit.Click += btnEdit_Click;
            ClientSize = new Size(584, 361);
            Controls.Add(dgvZt);
            Controls.Add(btnAdd);
            Controls.Add(btnEdit);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "控制中心";
            Load += FrmMain_Load;
        }
    }
}
