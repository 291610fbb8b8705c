using System;
using System.Drawing;
using System.Windows.Forms;
using Maticsoft.DBUtility;
using LanvaTro;

namespace CalmeVik
{
    /// <summary>
    /// 软件注册: 注册状态与机器码, 向注册服务器申请注册
    /// </summary>
    public class Frm_Register : Form
    {
        private Label lblState;
        private TextBox txtCode;

        public Frm_Register()
        {
            Label label = new Label();
            Button btnRegister = new Button();
            lblState = new Label();
            txtCode = new TextBox();
            lblState.AutoSize = true;
            lblState.Location = new Point(30, 20);
            label.AutoSize = true;
            label.Location = new Point(30, 53);
            label.Text = "机器码：";
            txtCode.Location = new Point(90, 50);
            txtCode.Size = new Size(300, 21);
            txtCode.ReadOnly = true;
            btnRegister.Location = new Point(308, 90);
            btnRegister.Size = new Size(82, 23);
            btnRegister.Text = "注册";
            btnRegister.Click += btnRegister_Click;
            ClientSize = new Size(420, 130);
            Controls.Add(lblState);
            Controls.Add(label);
            Controls.Add(txtCode);
            Controls.Add(btnRegister);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "软件注册";
            Load += Frm_Register_Load;
        }

        /// <summary>
        /// 注册状态 (试用期/已注册)
        /// </summary>
        public static string GetState()
        {
            // The static connection string is set on every call, so Register's final GetState also
            // reads RalmevelSystemData on the configured server.
            DbHelperSQL.connectionStringtextSqlNew = "server=" + PubClass.PubClass.SqlServer + ";database=RalmevelSystemData;uid=" + PubClass.PubClass.SqlUser + ";pwd=" + PubClass.PubClass.SqlPwd + " ";
            string state = new Belrator_Data().GetIfRegister(PubClass.PubClass.Virtuallnamee);
            // An empty answer shows as 未注册; any other text is shown as the service gave it.
            return state == "" ? "未注册" : state;
        }

        /// <summary>
        /// 向注册服务器申请注册; 服务器确认后写入注册信息
        /// </summary>
        public static string Register()
        {
            Install install = new Install();
            // An empty answer means the server did not confirm this machine; NewCreateDB runs only
            // after a non-empty one.
            if (install.GetZhuCeinfo(PubClass.PubClass.Virtuallnamee) == "")
            {
                return "注册失败，注册服务器未确认本机！";
            }
            install.NewCreateDB(PubClass.PubClass.Virtuallnamee);
            // The result is the state read back afterwards, not a success flag.
            return GetState();
        }

        private void Frm_Register_Load(object sender, EventArgs e)
        {
            try
            {
                Install install = new Install();
                // Any failure here, GetState's database read included, ends up in the state label
                // rather than a dialog.
                txtCode.Text = install.MD5Encrypt(install.GetPCMACaddress(PubClass.PubClass.Virtuallnamee), "addresss");
                lblState.Text = "注册状态：" + GetState();
            }
            catch (Exception ex)
            {
                lblState.Text = "注册状态：" + ex.Message;
            }
        }

        private void btnRegister_Click(object sender, EventArgs e)
        {
            string result = Register();
            lblState.Text = "注册状态：" + result;
            MessageBox.Show(result, PubClass.PubClass.SystemName + "提示您");
        }
    }
}
