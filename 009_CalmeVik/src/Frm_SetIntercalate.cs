/*
 * Collects a SQL Server address, user name and password and verifies them before the program goes
 * on. On load, the boxes are filled from the constructor's values or, when no address was passed,
 * from the "SqlSource" entries in the XML config after DES decryption. Saving copies the boxes
 * into the shared static settings and the database helper connection strings, then tests the
 * connection with Install.IsOpen. Only after a passing test does it write the encrypted values
 * back to the XML, run the install routines, update Web.config and open the next form. Cancel
 * repeats the test and either closes the form or offers to exit the whole application; closeok
 * records whether a test passed.
 */
using System;
using System.Windows.Forms;
using System.Xml;
using System.IO;
using WlgjBLL = LanvaTro;
using Maticsoft.DBUtility;
using CalmeVik.PubClass;

namespace CalmeVik
{
    /// <summary>
    /// 设置用户的SQL连接
    /// </summary>
    public partial class Frm_SetIntercalate : Form
    {
        /// <summary>
        /// 数据库连接是否成功
        /// </summary>
        public bool closeok = false;
        /// <summary>
        /// 数据库服务器ip,端口
        /// </summary>
        public string ip = "";
        /// <summary>
        /// Filled only by the parameterised constructor, and read by Load when ip is not empty.
        /// </summary>
        public string sqluser = "";
        public string sqlpwd = "";
        /// <summary>
        /// 数据库服务器的端口
        /// </summary>
        public int portt;
        /// <summary>
        /// 数据库连接是否成功
        /// </summary>
        public bool success = false;

        /// <summary>
        /// Leaves ip empty, so Load fills the boxes from the XML config.
        /// </summary>
        public Frm_SetIntercalate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 默认输入框的值
        /// </summary>
        /// <param name="sqlip">IP地址</param>
        /// <param name="sqluserid">用户名</param>
        /// <param name="sqlpwdd">密码</param>
        /// <param name="pport">端口</param>
        public Frm_SetIntercalate(string sqlip, string sqluserid, string sqlpwdd, int pport)
        {
            InitializeComponent();
            // A non-empty ip makes Load show these values instead of the stored ones.
            ip = sqlip;
            sqluser = sqluserid;
            sqlpwd = sqlpwdd;
            portt = pport;
        }

        /// <summary>
        /// Reads and decrypts all three stored values first, even when the constructor values win.
        /// Any exception is swallowed and leaves the boxes as designed.
        /// </summary>
        private void Frm_SetIntercalate_Load(object sender, EventArgs e)
        {
            try
            {
                string sqlip = PubXml.GetXml("ServerIp", "SqlSource");
                string sqluserid = PubXml.GetXml("SqlUser", "SqlSource");
                string sqlpwd = PubXml.GetXml("SqlPwd", "SqlSource");
                // Each stored value is tried as DES ciphertext with the same key the save step
                // uses. If the result is null or whitespace, the raw stored text is kept, so a
                // stored "abc" that decrypts to "" stays "abc".
                string sqlip1 = DESEncryptHelper.Decrypt(sqlip, PubClass.PubClass.DES_Key_SqlConn);
                sqlip = string.IsNullOrWhiteSpace(sqlip1) ? sqlip : sqlip1;
                string sqluserid1 = DESEncryptHelper.Decrypt(sqluserid, PubClass.PubClass.DES_Key_SqlConn);
                sqluserid = string.IsNullOrWhiteSpace(sqluserid1) ? sqluserid : sqluserid1;
                string sqlpwd1 = DESEncryptHelper.Decrypt(sqlpwd, PubClass.PubClass.DES_Key_SqlConn);
                sqlpwd = string.IsNullOrWhiteSpace(sqlpwd1) ? sqlpwd : sqlpwd1;

                if (ip == "")
                {
                    //防止用户没数据库链接
                    if (sqlip.ToString().Trim() == "")
                    {
                        tbxser.Text = "127.0.0.1,1433";
                        txtboxsqluser.Text = sqluserid;
                        tbxpwd.Text = sqlpwd;
                    }
                    else
                    {
                        tbxser.Text = sqlip;
                        txtboxsqluser.Text = sqluserid;
                        tbxpwd.Text = sqlpwd;
                    }
                }
                else
                {
                    tbxser.Text = ip.ToString() == "" ? "127.0.0.1,1433" : ip.ToString();
                    txtboxsqluser.Text = sqluser;
                    // The field is named through this because the local sqlpwd above hides it.
                    tbxpwd.Text = this.sqlpwd;
                }

            }
            catch { }

        }
        #region 保存设置

        /// <summary>
        ///保存Sql连接信息并判断是否连接成功
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btn_down_Click(object sender, EventArgs e)
        {
            try
            {

            }
            catch
            {

            }
            // A blank box and the placeholder text "空" both count as a missing server address.
            if (string.IsNullOrEmpty(tbxser.Text.ToString().Trim()) || tbxser.Text.ToString().Trim() == "空")
            {
                MessageBox.Show("请先输入服务器地址！", "消息！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }

            try
            {
                // The shared settings take the untrimmed box text before the connection test, so
                // they keep these values even when the test fails.
                PubClass.PubClass.SqlServer = tbxser.Text.ToString();
                PubClass.PubClass.SqlUser = txtboxsqluser.Text.ToString();
                PubClass.PubClass.SqlPwd = tbxpwd.Text.ToString();
                // Points the SQLite helper at SystemConfig\AppDataModel.DB under RunAddress.
                Maticsoft.DBUtility.DbHelperSQLite.connectionString = "Data Source=" + PubClass.PubClass.RunAddress + "\\SystemConfig\\AppDataModel.DB";

                // Two SQL connection strings are built, one on master and one on the application
                // database. Their fields are trimmed here, unlike the shared settings above.
                Maticsoft.DBUtility.DbHelperSQL.connectionStringtext = "server='" + tbxser.Text.ToString().Trim() + "';database=master;uid='" + txtboxsqluser.Text.ToString().Trim() +
                    "';pwd='" + tbxpwd.Text.ToString().Trim() + "'";
                Maticsoft.DBUtility.DbHelperSQL.connectionStringtextSqlNew = "server='" + tbxser.Text.ToString().Trim() + "';database=RalmevelSystemData;uid='" + txtboxsqluser.Text.ToString().Trim() +
                    "';pwd='" + tbxpwd.Text.ToString().Trim() + "'";

                WlgjBLL.Install install = new WlgjBLL.Install();
                //检查连接
                if (!install.IsOpen())
                {
                    // Returns before closeok or any config write, so a failed test leaves the
                    // stored XML settings unchanged.
                    MessageBox.Show("连接SQL服务器失败,请重新设置数据库连接!");
                    return;
                }
                closeok = true;

                // These writes happen only after a passing test. The three values are
                // DES-encrypted with the key Load decrypts with, while Ports is written as plain
                // text from PubClass.port rather than from portt.
                PubXml.UpdateXml("ServerIp", DESEncryptHelper.Encrypt(PubClass.PubClass.SqlServer,PubClass.PubClass.DES_Key_SqlConn), "SqlSource");//添加
                PubXml.UpdateXml("SqlUser", DESEncryptHelper.Encrypt(PubClass.PubClass.SqlUser, PubClass.PubClass.DES_Key_SqlConn), "SqlSource");
                PubXml.UpdateXml("SqlPwd", DESEncryptHelper.Encrypt(PubClass.PubClass.SqlPwd, PubClass.PubClass.DES_Key_SqlConn), "SqlSource");
                PubXml.UpdateXml("Ports", PubClass.PubClass.port.ToString(), "SqlSource");


                WlgjBLL.Install Isall = new WlgjBLL.Install();
                //创建数据库文件夹
                string appdbfile = Application.StartupPath + "\\SqlDataBase";
                // Creates the SqlDataBase folder under the startup directory when it is missing,
                // before the install routines run.
                if (!Directory.Exists(appdbfile))
                {
                    Directory.CreateDirectory(appdbfile);
                }
                //创建安装数据库包
                InstallData.CreateSqlDBAndData();
                //创建数据库
                Isall.NewCreateDB(PubClass.PubClass.Virtuallnamee);
                //根据不同状态创建数据
                Isall.CreateZt();
                // connSql names no database and connEffect names master; both are encrypted by
                // SetWebConfig. The empty version argument sets the MdVersion entry to "".
                string connSql = "server=" + PubClass.PubClass.SqlServer + ";uid=" + PubClass.PubClass.SqlUser + ";pwd=" + PubClass.PubClass.SqlPwd + " ";
                string connEffect = "server=" + PubClass.PubClass.SqlServer + ";database=master;uid=" + PubClass.PubClass.SqlUser + ";pwd=" + PubClass.PubClass.SqlPwd + " ";
                SetWebConfig(connSql, "", connEffect);
                // The next form is created before this one closes and is shown afterwards.
                Frm_ChageVersion fsd = new Frm_ChageVersion();
                this.Close();
                fsd.Show();
            }
            catch (Exception ex)
            {
                // Any failure after validation lands here. XML or Web.config writes that finished
                // before the exception stay in place.
                MessageBox.Show("连接数据库失败！错误信息：" + ex.ToString() ?? "", "系统提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                return;
            }
        }


        /// <summary>
        /// 连接不同的库并修改web.config文件
        /// </summary>
        /// <param name="strsql"></param>
        /// <param name="version"></param>
        /// <param name="strsqltest"></param>
        /// <returns></returns>
        public static bool SetWebConfig(string strsql, string version,string strsqltest)
        {

            // Web.config is read from and saved to the application base directory. root is the
            // SQLite Data Source prefix pointing at its DB folder.
            string url = AppDomain.CurrentDomain.BaseDirectory + "\\Web.config";
            string root = "Data Source=" + AppDomain.CurrentDomain.BaseDirectory + "\\DB\\";
            XmlDocument doc = new XmlDocument();
            // With no resolver, the document loads without fetching external resources.
            doc.XmlResolver = null;

            try
            {
                doc.Load(url);
            }
            catch { MessageBox.Show("配置文件写入失败,请稍后再试！"); return false; }

            XmlNodeList list;
            XmlNode Node = doc.DocumentElement;
            // Each appSettings/add entry's first attribute is taken as the key and its second as
            // the value, so matching depends on attribute order.
            list = Node.SelectNodes("appSettings/add");
            foreach (XmlNode xn2 in list)
            {
                XmlAttributeCollection xc = xn2.Attributes;
                // Only entries with the keys ConnectionString, MdVersion, SqliteFileData and
                // ConnectionTest are changed; all others are saved as they were.
                if (xc[0].Value == "ConnectionString")
                {
                    strsql = DESEncryptHelper.Encrypt(strsql, PubClass.PubClass.DES_Key_SqlConn);
                    // The value is replaced only when it differs from the encrypted text.
                    if (xc[1].Value != strsql)
                    {
                        xc[1].Value = strsql;
                    }
                }
                if (xc[0].Value == "MdVersion")
                {
                    if (xc[1].Value != version)
                    {
                        xc[1].Value = version;
                    }
                }
                if (xc[0].Value == "SqliteFileData")
                {
                    if (xc[1].Value != root)
                    {
                        xc[1].Value = root;
                    }
                }
                if (xc[0].Value == "ConnectionTest")
                {
                    strsqltest = DESEncryptHelper.Encrypt(strsqltest, PubClass.PubClass.DES_Key_SqlConn);
                    if (xc[1].Value != strsqltest)
                    {
                        xc[1].Value = strsqltest;
                    }
                }
            }
            try
            {
                // Returns true only once the save succeeds. A load or save failure shows a message
                // and returns false.
                doc.Save(url);
                return true;
            }
            catch { MessageBox.Show("配置文件写入失败,请稍后再试！"); return false; }
        }

        #endregion

        /// <summary>
        /// Cancel tests the connection when all three boxes have text. The form closes if the test
        /// passes; otherwise the user is asked whether to quit the application.
        /// </summary>
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            try
            {
                if (tbxser.Text.ToString() != "" && txtboxsqluser.Text.ToString() != "" && tbxpwd.Text.ToString() != "")
                {
                    PubClass.PubClass.SqlServer = tbxser.Text.ToString();
                    PubClass.PubClass.SqlUser = txtboxsqluser.Text.ToString();
                    PubClass.PubClass.SqlPwd = tbxpwd.Text.ToString();
                    // Sets the same helper strings as saving, but nothing is written to the XML
                    // config or Web.config.
                    Maticsoft.DBUtility.DbHelperSQLite.connectionString = "Data Source=" + PubClass.PubClass.RunAddress + "\\SystemConfig\\AppDataModel.DB";


                    Maticsoft.DBUtility.DbHelperSQL.connectionStringtext = "server='" + tbxser.Text.ToString().Trim() + "';database=master;uid='" + txtboxsqluser.Text.ToString().Trim() +
                      "';pwd='" + tbxpwd.Text.ToString().Trim() + "'";
                    Maticsoft.DBUtility.DbHelperSQL.connectionStringtextSqlNew = "server='" + tbxser.Text.ToString().Trim() + "';database=RalmevelSystemData;uid='" + txtboxsqluser.Text.ToString().Trim() +
                        "';pwd='" + tbxpwd.Text.ToString().Trim() + "'";

                    WlgjBLL.Install install = new WlgjBLL.Install();
                    //检查连接
                    if (!install.IsOpen())
                    {
                        MessageBox.Show("连接SQL服务器失败,请重新设置数据库连接!");
                        closeok = false;
                    }
                    else
                    {
                        closeok = true;
                    }
                }
                else
                {
                    // Any empty box, such as a blank password, counts as a failure without a
                    // connection test.
                    closeok = false;
                }

                if (closeok)
                {
                    this.Close();
                }
                else
                {
                    // Choosing Cancel in this dialog leaves the form open.
                    if (MessageBox.Show("请问确定要退出程序吗？", PubClass.PubClass.SystemName + "提示您", MessageBoxButtons.OKCancel, MessageBoxIcon.Hand) == DialogResult.OK)
                    {
                        try
                        {
                            // Sets the shared exit flag before Application.Exit.
                            PubClass.PubClass.exit = true;
                        }
                        catch { }
                        Application.Exit();
                    }
                }
            }
            catch { }
        }
        /// <summary>
        /// Refills the boxes from the shared settings, which save and cancel set from these same
        /// boxes.
        /// </summary>
        public void releasedata()
        {
            tbxser.Text = PubClass.PubClass.SqlServer;
            txtboxsqluser.Text = PubClass.PubClass.SqlUser;
            tbxpwd.Text = PubClass.PubClass.SqlPwd;
        }
    }
}
