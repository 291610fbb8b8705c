namespace CalmeVik
{
    partial class Frm_AddZT
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Frm_AddZT));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.BtnSave = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.txt_code = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.Cbx_Dbs = new System.Windows.Forms.ComboBox();
            this.Label4 = new System.Windows.Forms.Label();
            this.CbxEdiType = new System.Windows.Forms.ComboBox();
            this.Label6 = new System.Windows.Forms.Label();
            this.Cbx_SoftWareInfo = new System.Windows.Forms.ComboBox();
            this.Label5 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btn_cancel);
            this.panel1.Controls.Add(this.BtnSave);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 237);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(370, 79);
            this.panel1.TabIndex = 0;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btn_cancel
            // 
            this.btn_cancel.Location = new System.Drawing.Point(232, 28);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(75, 23);
            this.btn_cancel.TabIndex = 65;
            this.btn_cancel.Text = "取  消";
            this.btn_cancel.UseVisualStyleBackColor = true;
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // BtnSave
            // 
            this.BtnSave.Location = new System.Drawing.Point(71, 28);
            this.BtnSave.Name = "BtnSave";
            this.BtnSave.Size = new System.Drawing.Size(75, 23);
            this.BtnSave.TabIndex = 64;
            this.BtnSave.Text = "保  存";
            this.BtnSave.UseVisualStyleBackColor = true;
            this.BtnSave.Click += new System.EventHandler(this.BtnSave_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.txt_code);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.Cbx_Dbs);
            this.panel2.Controls.Add(this.Label4);
            this.panel2.Controls.Add(this.CbxEdiType);
            this.panel2.Controls.Add(this.Label6);
            this.panel2.Controls.Add(this.Cbx_SoftWareInfo);
            this.panel2.Controls.Add(this.Label5);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(370, 237);
            this.panel2.TabIndex = 1;
            this.panel2.Paint += new System.Windows.Forms.PaintEventHandler(this.panel2_Paint);
            // 
            // txt_code
            // 
            this.txt_code.Location = new System.Drawing.Point(126, 36);
            this.txt_code.Name = "txt_code";
            this.txt_code.Size = new System.Drawing.Size(181, 21);
            this.txt_code.TabIndex = 63;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(61, 39);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(53, 12);
            this.label1.TabIndex = 62;
            this.label1.Text = "帐套名：";
            // 
            // Cbx_Dbs
            // 
            this.Cbx_Dbs.DropDownHeight = 100;
            this.Cbx_Dbs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cbx_Dbs.DropDownWidth = 100;
            this.Cbx_Dbs.FormattingEnabled = true;
            this.Cbx_Dbs.IntegralHeight = false;
            this.Cbx_Dbs.Location = new System.Drawing.Point(126, 174);
            this.Cbx_Dbs.Name = "Cbx_Dbs";
            this.Cbx_Dbs.Size = new System.Drawing.Size(181, 20);
            this.Cbx_Dbs.TabIndex = 61;
            this.Cbx_Dbs.SelectedIndexChanged += new System.EventHandler(this.Cbx_Dbs_SelectedIndexChanged);
            this.Cbx_Dbs.Click += new System.EventHandler(this.Cbx_Dbs_Click);
            // 
            // Label4
            // 
            this.Label4.AutoSize = true;
            this.Label4.Location = new System.Drawing.Point(49, 177);
            this.Label4.Name = "Label4";
            this.Label4.Size = new System.Drawing.Size(77, 12);
            this.Label4.TabIndex = 60;
            this.Label4.Text = "帐套数据库：";
            // 
            // CbxEdiType
            // 
            this.CbxEdiType.DropDownHeight = 120;
            this.CbxEdiType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CbxEdiType.DropDownWidth = 100;
            this.CbxEdiType.FormattingEnabled = true;
            this.CbxEdiType.IntegralHeight = false;
            this.CbxEdiType.Location = new System.Drawing.Point(126, 85);
            this.CbxEdiType.Name = "CbxEdiType";
            this.CbxEdiType.Size = new System.Drawing.Size(181, 20);
            this.CbxEdiType.TabIndex = 59;
            this.CbxEdiType.SelectedIndexChanged += new System.EventHandler(this.CbxEdiType_SelectedIndexChanged);
            // 
            // Label6
            // 
            this.Label6.AutoSize = true;
            this.Label6.Location = new System.Drawing.Point(49, 88);
            this.Label6.Name = "Label6";
            this.Label6.Size = new System.Drawing.Size(65, 12);
            this.Label6.TabIndex = 58;
            this.Label6.Text = "版本分类：";
            // 
            // Cbx_SoftWareInfo
            // 
            this.Cbx_SoftWareInfo.DropDownHeight = 120;
            this.Cbx_SoftWareInfo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Cbx_SoftWareInfo.DropDownWidth = 100;
            this.Cbx_SoftWareInfo.FormattingEnabled = true;
            this.Cbx_SoftWareInfo.IntegralHeight = false;
            this.Cbx_SoftWareInfo.Location = new System.Drawing.Point(126, 130);
            this.Cbx_SoftWareInfo.Name = "Cbx_SoftWareInfo";
            this.Cbx_SoftWareInfo.Size = new System.Drawing.Size(181, 20);
            this.Cbx_SoftWareInfo.TabIndex = 57;
            // 
            // Label5
            // 
            this.Label5.AutoSize = true;
            this.Label5.Location = new System.Drawing.Point(49, 133);
            this.Label5.Name = "Label5";
            this.Label5.Size = new System.Drawing.Size(65, 12);
            this.Label5.TabIndex = 56;
            this.Label5.Text = "对接版本：";
            // 
            // Frm_AddZT
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(370, 316);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "Frm_AddZT";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "新增账套";
            this.Load += new System.EventHandler(this.Frm_AddZT_Load);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button BtnSave;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.TextBox txt_code;
        private System.Windows.Forms.Label label1;
        internal System.Windows.Forms.ComboBox Cbx_Dbs;
        internal System.Windows.Forms.Label Label4;
        internal System.Windows.Forms.ComboBox CbxEdiType;
        internal System.Windows.Forms.Label Label6;
        internal System.Windows.Forms.ComboBox Cbx_SoftWareInfo;
        internal System.Windows.Forms.Label Label5;
    }
}
