using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalmeVik
{
    /// <summary>
    /// 关于: 系统名称与版本
    /// </summary>
    public class Frm_about : Form
    {
        public Frm_about()
        {
            Label lblName = new Label();
            Label lblVer = new Label();
            Button btnOK = new Button();
            lblName.AutoSize = true;
            lblName.Location = new Point(30, 30);
            lblName.Text = PubClass.PubClass.SystemName;
            lblVer.AutoSize = true;
            lblVer.Location = new Point(30, 60);
            // The name and version are read once, in the constructor, so the form shows the values
            // PubClass held when it was created.
            lblVer.Text = "版本：" + PubClass.PubClass.SerVer + "[" + PubClass.PubClass.SerEdition + "]";
            btnOK.Location = new Point(200, 100);
            btnOK.Size = new Size(82, 23);
            btnOK.Text = "确定";
            btnOK.Click += delegate { Close(); };
            ClientSize = new Size(300, 140);
            Controls.Add(lblName);
            Controls.Add(lblVer);
            Controls.Add(btnOK);
            // Fixed border, no maximize: the layout uses fixed positions in a 300x140 client area.
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "关于";
        }
    }
}
