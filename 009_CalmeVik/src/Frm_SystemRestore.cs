using System;
using System.Drawing;
using System.Windows.Forms;
using LanvaTro;

namespace CalmeVik
{
    /// <summary>
    /// 系统升级: 重建并执行 PR_BelratorRestore (Belrator_SystemRestore)
    /// </summary>
    public class Frm_SystemRestore : Form
    {
        /// <summary>
        /// 升级完成后关闭窗体
        /// </summary>
        public bool Isdestroy = false;
        /// <summary>
        /// 升级是否成功
        /// </summary>
        public bool IsOK = false;

        public Frm_SystemRestore()
        {
            Label label = new Label();
            Button btnRestore = new Button();
            label.AutoSize = true;
            label.Location = new Point(30, 30);
            label.Text = "数据库版本与程序版本不一致，请升级。";
            btnRestore.Location = new Point(218, 80);
            btnRestore.Size = new Size(82, 23);
            btnRestore.Text = "系统升级";
            btnRestore.Click += btnRestore_Click;
            ClientSize = new Size(334, 130);
            Controls.Add(label);
            Controls.Add(btnRestore);
            StartPosition = FormStartPosition.CenterScreen;
            Text = "系统升级";
        }

        /// <summary>
        /// 系统恢复 (不还原所有数据); 出错为失败
        /// </summary>
        public static bool Restore()
        {
            try
            {
                Belrator_SystemRestore restore = new Belrator_SystemRestore();
                // && skips WlgjSystemRestore when wlgjSystemRestore returns false; both must
                // succeed.
                return restore.wlgjSystemRestore() && restore.WlgjSystemRestore(false);
            }
            catch
            {
                // Any exception counts as failure; the caller gets only false, never the message.
                return false;
            }
        }

        private void btnRestore_Click(object sender, EventArgs e)
        {
            IsOK = Restore();
            MessageBox.Show(IsOK ? "系统升级成功！" : "系统升级失败！");
            // Isdestroy is left to the caller; when false the form stays open and IsOK keeps the
            // latest attempt's result.
            if (Isdestroy)
            {
                Close();
            }
        }
    }
}
