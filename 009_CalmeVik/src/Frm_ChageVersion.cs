using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Maticsoft.DBUtility;
using LanvaTro;
using CalmeVik.PubClass;

namespace CalmeVik
{
    /// <summary>
    /// 选择对接版本 (AppDataModel.DB 的 EditionList), 保存为设置的 Edition
    /// </summary>
    public class Frm_ChageVersion : Form
    {
        private ComboBox Cbx_SoftWareInfo;
        private Button btnOK;

        public Frm_ChageVersion()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 保存对接版本
        /// </summary>
        public static bool SaveEdition(string edition)
        {
            // The static EditionName changes before the XML write, so it holds the new edition
            // even when UpdateXml returns false.
            PubClass.PubClass.EditionName = edition;
            return PubXml.UpdateXml("Edition", edition, "SqlSource");
        }

        private void Frm_ChageVersion_Load(object sender, EventArgs e)
        {
            try
            {
                // DbHelperSQLite.connectionString is static, so later DbHelperSQLite calls
                // anywhere also use AppDataModel.DB until something sets it again.
                DbHelperSQLite.connectionString = "Data Source=" + PubClass.PubClass.RunAddress + "\\SystemConfig\\AppDataModel.DB";
                DataTable dt = new SetIntercalate().GetTypeListData(" hide=0 and deleted=0 order by xu ");
                Cbx_SoftWareInfo.DataSource = dt;
                Cbx_SoftWareInfo.ValueMember = "Edition";
                Cbx_SoftWareInfo.DisplayMember = "FullName";
                // A saved edition that is not in the list leaves nothing selected, which
                // btnOK_Click then refuses.
                Cbx_SoftWareInfo.SelectedValue = PubXml.GetXml("Edition", "SqlSource");
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Cbx_SoftWareInfo.SelectedIndex == -1)
            {
                MessageBox.Show("请先选择对接版本!", "提示!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
            // The Edition column is saved, trimmed, not the FullName shown.
            if (!SaveEdition(Cbx_SoftWareInfo.SelectedValue.ToString().Trim()))
            {
                MessageBox.Show("配置文件写入失败,请稍后再试！");
                return;
            }
            Close();
        }

        private void InitializeComponent()
        {
            Label label = new Label();
            Cbx_SoftWareInfo = new ComboBox();
            btnOK = new Button();
            label.AutoSize = true;
            label.Location = new Point(30, 33);
            label.Text = "对接版本：";
            Cbx_SoftWareInfo.DropDownStyle = ComboBoxStyle.DropDownList;
            Cbx_SoftWareInfo.Location = new Point(100, 30);
            Cbx_SoftWareInfo.Size = new Size(200, 20);
            btnOK.Location = new Point(218, 80);
            btnOK.Size = new Size(82, 23);
            btnOK.Text = "确定";
            btnOK.Click += btnOK_Click;
            ClientSize = new Size(334, 130);
            Controls.Add(label);
            Controls.Add(Cbx_SoftWareInfo);
            Controls.Add(btnOK);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "选择版本";
            Load += Frm_ChageVersion_Load;
        }
    }
}
