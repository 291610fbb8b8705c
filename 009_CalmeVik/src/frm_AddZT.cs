/*
 * Lets the user add or edit an account set by choosing an edition type, a software edition
 * filtered by that type and a SQL Server database, then saves it through SetIntercalate and
 * prepares the chosen database. The lookup lists come from a SQLite configuration file, and a
 * non-empty id passed to the six-argument constructor switches saving from add to update. After
 * saving, the form writes shared PubClass statics and DbHelperSQL connection strings, which
 * FrmLoad and CreateTable then read, so those assignments must come first. CreateTable runs the
 * install steps, then compares the database version with the program version and may force an
 * upgrade or quit the application.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Maticsoft.DBUtility;
using LanvaTro;
using WlgjBLL = LanvaTro;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using CalmeVik.PubClass;
namespace CalmeVik
{
    public partial class Frm_AddZT : Form
    {
        /// <summary>
        /// Edition types bound to CbxEdiType, with Num as the value and FullName as the display
        /// text.
        /// </summary>
        DataTable AccessEditionTypeTbl = null;
        /// <summary>
        /// Software editions for the selected type, bound to Cbx_SoftWareInfo. Both Load and
        /// CbxEdiType_SelectedIndexChanged replace it.
        /// </summary>
        DataTable AccessEditionTbl = null;
        /// <summary>
        /// Scratch row used only while scanning the two tables above for the preset selection.
        /// </summary>
        DataRow AccessEditionRow = null;
        public Frm_AddZT()
        {
            InitializeComponent();
        }

        public bool Intercalate = false;
        /// <summary>
        /// A non-empty value puts BtnSave_Click on the update path; an empty value means a new
        /// account set is added.
        /// </summary>
        private string zttid = "";
        /// <summary>
        /// Preset Edition value matched against AccessEditionTbl rows on load.
        /// </summary>
        private string editionname = "";
        /// <summary>
        /// Preset Num value matched against AccessEditionTypeTbl rows on load.
        /// </summary>
        private string EditionType = "";
        /// <summary>
        /// Preset database name; on load it becomes the only item in Cbx_Dbs.
        /// </summary>
        private string Dbs = "";
        /// <summary>
        /// Name at load time. Saving compares the edited name to it so that a duplicate check runs
        /// only when the name changed.
        /// </summary>
        private string zttname = "";
        SetIntercalate dal = new SetIntercalate();
        /// <summary>
        /// Name passed with every add, update, count and existence call, so account sets are looked
        /// up per this value.
        /// </summary>
        public string virtualname = "";

        /// <summary>
        /// Add mode: only the name is set, and the id stays empty.
        /// </summary>
        public Frm_AddZT(string naem)
        {
            InitializeComponent();
            virtualname = naem;
           
        }


        /// <summary>
        /// Edit mode: fills the presets that Frm_AddZT_Load uses to select the saved values.
        /// </summary>
        public Frm_AddZT(string naem,string ztttid, string ztname, string editionnamee, string editiontype, string dbs)
        {
            InitializeComponent();
            virtualname = naem;
            zttid = ztttid;
            zttname = ztname;
            editionname = editionnamee;
            EditionType = editiontype;
            Dbs = dbs;
        }
        /// <summary>
        /// Fills the lookups, then applies the presets. Each step has its own try block, so one
        /// failure shows a message and the later steps still run.
        /// </summary>
        private void Frm_AddZT_Load(object sender, EventArgs e)
        {

            try
            {
                // Points DbHelperSQLite at the AppDataModel.DB file under RunAddress\SystemConfig.
                // Cbx_Dbs_Click assigns the same path again.
                DbHelperSQLite.connectionString = "Data Source=" + CalmeVik.PubClass.PubClass.RunAddress + "\\SystemConfig\\AppDataModel.DB";
                AccessEditionTypeTbl = new DataTable();
                AccessEditionTypeTbl = dal.GetListData(" Deleted=0 order by Num  ");
                AccessEditionTypeTbl = AccessEditionTypeTbl.Copy();
                this.CbxEdiType.DataSource = AccessEditionTypeTbl;
                
                this.CbxEdiType.ValueMember = "Num";
                this.CbxEdiType.DisplayMember = "FullName";
            }

            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            try
            {
                // Only when EditionType is non-empty, selects the first row whose trimmed Num
                // equals it. The loop index works as a combo index because the combo is bound to
                // the same table.
                if (this.CbxEdiType.Items.Count >= 1)
                {
                    for (int i = 0; i <= AccessEditionTypeTbl.Rows.Count - 1; i++)
                    {
                        AccessEditionRow = AccessEditionTypeTbl.Rows[i];
                        if (EditionType.ToString().Trim() != "")
                        {
                            if (EditionType == AccessEditionRow["Num"].ToString().Trim())
                            {
                                this.CbxEdiType.SelectedIndex = i;
                                break;
                            }
                        }

                    }

                }
            }

            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            /*---------------------------------------------*/

            try
            {
                AccessEditionTbl = new DataTable();
                // Filters editions by the selected type's Num. If no type is selected,
                // SelectedValue is null, ToString throws and the catch shows the message.
                AccessEditionTbl = dal.GetTypeListData(" sort='" + this.CbxEdiType.SelectedValue.ToString().Trim() + "' and hide=0 and deleted=0 order by xu ");
                AccessEditionTbl = AccessEditionTbl.Copy();
                //**软件版本信息
                this.Cbx_SoftWareInfo.DataSource = AccessEditionTbl;
                this.Cbx_SoftWareInfo.ValueMember = "Edition";
                this.Cbx_SoftWareInfo.DisplayMember = "FullName";
            }

            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            try
            {
                // Same matching as for the type, but against the Edition column using the
                // editionname preset.
                if (this.Cbx_SoftWareInfo.Items.Count >= 1)
                {
                    for (int i = 0; i <= AccessEditionTbl.Rows.Count - 1; i++)
                    {
                        AccessEditionRow = AccessEditionTbl.Rows[i];
                        if (editionname.ToString().Trim() != "")
                        {
                            if (editionname == AccessEditionRow["Edition"].ToString().Trim())
                            {
                                this.Cbx_SoftWareInfo.SelectedIndex = i;
                                break;
                            }
                        }

                    }

                }
            }

            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }


            /*---------------------------------------------*/
            if (Dbs.ToString().Trim() != "")
            {
                Cbx_Dbs.Items.Add(Dbs.ToString().Trim());
                this.Cbx_Dbs.SelectedIndex = 0;
            }
            if (zttname.ToString().Trim() != "")
            {
                txt_code.Text = zttname.ToString().Trim();
            }
            
        }

        private void Cbx_Dbs_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
      
        /// <summary>
        /// Validates the input, then adds or updates the record, then sets up the database. The
        /// button is disabled at the start, and every early return turns it back on.
        /// </summary>
        private void BtnSave_Click(object sender, EventArgs e)
        {
            string DbsName = "";
            try
            {
                BtnSave.Enabled = false;
                if (txt_code.Text.ToString().Trim() == "")
                {
                    MessageBox.Show("帐套名为空，请填写！");
                    BtnSave.Enabled = true;
                    return;
                }
                // Checks run in order: name, database, edition type, software edition. The first
                // failure shows its message and returns before anything is saved.
                if (Cbx_Dbs.SelectedIndex == -1)
                {
                    MessageBox.Show("请先选择数据库!", "提示!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    BtnSave.Enabled = true;
                    return;
                }

                if (this.CbxEdiType.SelectedIndex == -1)
                {
                    MessageBox.Show("请先选择版本类型!", "提示!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.BtnSave.Text = "保  存";
                    BtnSave.Enabled = true;
                    return;
                }
                if (this.Cbx_SoftWareInfo.SelectedIndex == -1)
                {
                    MessageBox.Show("请先选择对接版本!", "提示!", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    this.BtnSave.Text = "保  存";
                    BtnSave.Enabled = true;
                    return;
                }
                Cbx_Dbs.Enabled = false;
                string guid = InstallData.GenerateId();
                string zttcode = txt_code.Text.ToString().Trim();//账套名称
                string edgintype = CbxEdiType.SelectedValue.ToString().Trim();//版本类型
                // The Edition value of the selected software edition, while the next line takes
                // its display text.
                string EditionName = Cbx_SoftWareInfo.SelectedValue.ToString().Trim();//软件版本
                string EdiName = Cbx_SoftWareInfo.Text.ToString().Trim();//软件版本名称
                DbsName = Cbx_Dbs.Text.ToString().Trim();
                if (zttid.ToString().Trim() != "")
                {
                    // When the name is unchanged, the existence check is skipped, so an account
                    // set can keep its own name.
                    if (zttcode == zttname)
                    {
                    }
                    else
                    {
                        // A true result means the new name is already taken; the name box is
                        // cleared so it can be retyped.
                        if (dal.UifZTinfo(txt_code.Text.ToString().Trim(), virtualname))
                        {
                            MessageBox.Show("帐套名已存在，请重新填写！");
                            txt_code.Text = "";
                            BtnSave.Enabled = true;
                            return;
                        }
                    } 

                    bool upe = dal.UpdateZTinfo(virtualname,zttid, zttcode, edgintype, EditionName, EdiName, DbsName);
                    if (upe)
                    {
                        BtnSave.Text = "请稍候...";

                        BtnSave.Enabled = true;
                        MessageBox.Show("账套修改成功！");

                    }
                    else
                    {
                        MessageBox.Show("账套修改失败！");
                    }

                }
                else
                {
                    Belrator_zt dals = new Belrator_zt();
                    // A count of 4 allows one more; a count of 5 or more refuses and closes the
                    // form without saving.
                    if (dals.GetZT(virtualname) >= 5)
                    {
                        MessageBox.Show("添加账套已超过5个，不允许添加！");
                        this.Close();
                        return;
                    }
                    SetIntercalate dalw = new SetIntercalate();
                    // A true result means the name is already used; the method returns and leaves
                    // the form open.
                    if (dalw.GetezistList(txt_code.Text.ToString().Trim(), virtualname))
                    {
                        MessageBox.Show("账套名已存在，请重新设置！");
                        BtnSave.Enabled = true;
                        return;
                    }
                    // Passes the server, user and password from PubClass so that the add call can
                    // reach SQL Server.
                    bool ex = dal.AddZTinfo(CalmeVik.PubClass.PubClass.SqlServer, CalmeVik.PubClass.PubClass.SqlUser, CalmeVik.PubClass.PubClass.SqlPwd, virtualname,guid, zttcode, edgintype, EditionName, EdiName, DbsName);
                    if (ex)
                    {
                        MessageBox.Show("账套添加成功！");
                        
                    }
                    else
                    {
                        MessageBox.Show("账套添加失败！");
                    }
                }        
            }

            catch
            {
              
            }

            // Validation failures and the five-set limit return before this point. After an add or
            // update, this block runs whether that call succeeded or not.
            try
            {
                // EditionName and SqlDbs must be set before CreateTable, because FrmLoad passes
                // these statics to the install calls.
                CalmeVik.PubClass.PubClass.EditionName = this.Cbx_SoftWareInfo.SelectedValue.ToString().Trim();
                CalmeVik.PubClass.PubClass.SqlDbs = DbsName;

                // There are three connections: the chosen account database, master, and
                // RalmevelSystemData.
                DbHelperSQL.connectionString = "server='" + CalmeVik.PubClass.PubClass.SqlServer + "';database=" + DbsName + ";uid='" + CalmeVik.PubClass.PubClass.SqlUser + "';pwd='" + CalmeVik.PubClass.PubClass.SqlPwd + "'";
                // master and RalmevelSystemData use the same server credentials; only the database
                // name differs.
                DbHelperSQL.connectionStringtext = "server='" + CalmeVik.PubClass.PubClass.SqlServer + "';database=master;uid='" + CalmeVik.PubClass.PubClass.SqlUser + "';pwd='" + CalmeVik.PubClass.PubClass.SqlPwd + "'";
                DbHelperSQL.connectionStringtextSqlNew = "server='" + CalmeVik.PubClass.PubClass.SqlServer + "';database=RalmevelSystemData;uid='" + CalmeVik.PubClass.PubClass.SqlUser + "';pwd='" + CalmeVik.PubClass.PubClass.SqlPwd + "'";
                SetIntercalate dalz = new SetIntercalate();


                try
                {

                    // An exception during setup is shown here, and the form still closes on the
                    // next line.
                    CreateTable();
                }
                catch (Exception Err)
                {
                    MessageBox.Show(Err.Message);
                }
                this.Close();

            }
            catch
            {

            }
            BtnSave.Enabled = true;
        }

        /// <summary>
        /// Runs FrmLoad, then builds the database version string from Install settings rows and
        /// compares it with PubClass.SerVer plus the bracketed SerEdition.
        /// </summary>
        public void CreateTable()
        {
            FrmLoad();

            WlgjBLL.Install bll = new WlgjBLL.Install();
            DataTable Dtt = bll.GetSqlProcedure_SerEdition().Copy();
            string SqlProcedureVerdef = "";
            string SqlProcedureVersion = "";
            string SqlProcedureVersionDatadef = "";
            // A SqlProcedureVer row adds its value, and a SqlProcedureEdition row adds "[value]".
            // Rows V2.5 then Std give "V2.5[Std]". The result depends on row order, and the bare
            // version keeps the last Ver value seen.
            for (int m1 = 0; m1 <= Dtt.Rows.Count - 1; m1++)
            {
                switch (Dtt.Rows[m1]["TypeName"].ToString().Trim())
                {
                    case "SqlProcedureVer":
                        SqlProcedureVerdef = SqlProcedureVerdef + Dtt.Rows[m1]["TypeValues"].ToString().Trim();
                        SqlProcedureVersionDatadef = Dtt.Rows[m1]["TypeValues"].ToString().Trim();
                        break;
                    case "SqlProcedureEdition":
                        SqlProcedureVerdef = SqlProcedureVerdef + "[" + Dtt.Rows[m1]["TypeValues"].ToString().Trim() + "]";
                        break;
                }
            }
            // Only for these six versions is DeletedB called, and any exception from it is
            // ignored.
            if (SqlProcedureVersionDatadef.Trim() == "V2.5" || SqlProcedureVersionDatadef.Trim() == "V2.5.1" || SqlProcedureVersionDatadef.Trim() == "V2.5.2" || SqlProcedureVersionDatadef.Trim() == "V2.5.3" || SqlProcedureVersionDatadef.Trim() == "V2.5.8" || SqlProcedureVersionDatadef.Trim() == "V2.1")
            {
                try
                {
                    bll.DeletedB();
                }
                catch { };
            }
            SqlProcedureVersion = CalmeVik.PubClass.PubClass.SerVer  + "[" + CalmeVik.PubClass.PubClass.SerEdition + "]"; 

            // On a mismatch the user sees both strings, then the restore dialog. If IsOK is false,
            // the exit flag is set and the whole application exits.
            if (SqlProcedureVerdef != SqlProcedureVersion)
            {
                MessageBox.Show("数据库版本：" + SqlProcedureVerdef + "、程序版本：" + SqlProcedureVersion + "，不一致！请进行" + CalmeVik.PubClass.PubClass.SystemName + "系统升级！");

                Frm_SystemRestore f = new Frm_SystemRestore();
                f.Isdestroy = true;
                f.ShowDialog();
                if (f.IsOK == false)
                {
                    MessageBox.Show("请先升级到最新版本，谢谢。程序即将退出！");
                    try
                    {
                        CalmeVik.PubClass.PubClass.exit = true;
                    }
                    catch { };
                    System.Windows.Forms.Application.Exit();
                }
            }

            this.Close();
        }

        /// <summary>
        /// Runs the install sequence against the current connection strings and PubClass statics.
        /// </summary>
        public void FrmLoad()
        {
            WlgjBLL.Install bll = new WlgjBLL.Install();
            
            CalmeVik.PubClass.PubClass.SqliteFileData = Application.StartupPath + "\\DB\\Belrator.db";


            // The table-structure, table-data, user-limit and stored-procedure steps run only when
            // GetTableInstall is false. Each step runs only if the one before it succeeded. A
            // failure shows a message and leaves FrmLoad, which skips the database creation below
            // as well.
            if (!bll.GetTableInstall())   //查询安装时,表Install是否有数据
            {

                // The table structure uses this form's virtualname, while the later calls use
                // PubClass.Virtuallnamee.
                if (!bll.SQLInstallTable(virtualname))   //生成表结构
                {
                    MessageBox.Show("创建" + CalmeVik.PubClass.PubClass.SystemName + "表结构失败,请重试...");
                    return;
                }

                if (!bll.SQLTableInstallData(CalmeVik.PubClass.PubClass.SqlDbs, CalmeVik.PubClass.PubClass.SerVer, CalmeVik.PubClass.PubClass.SerEdition, CalmeVik.PubClass.PubClass.EditionName,CalmeVik.PubClass.PubClass.Virtuallnamee))   //生成表数据
                {
                    MessageBox.Show("创建" + CalmeVik.PubClass.PubClass.SystemName + "表数据失败,请重试...");
                    return;
                }
                if (!bll.Initial_Belrator_UserLimit(CalmeVik.PubClass.PubClass.EditionName))   //生成信息
                {
                    MessageBox.Show("创建" + CalmeVik.PubClass.PubClass.SystemName + "信息失败,请重试...");
                    return;
                }

                if (!bll.InstallProcedureUpdateSysData(CalmeVik.PubClass.PubClass.SerVer, CalmeVik.PubClass.PubClass.SerEdition, CalmeVik.PubClass.PubClass.EditionName))
                {
                    MessageBox.Show("执行" + CalmeVik.PubClass.PubClass.SystemName + "存储过程失败,请重试...");
                    return;
                }

                bll.UpdateDataEdition(CalmeVik.PubClass.PubClass.EditionName);

            }

            bll.CreateDB(CalmeVik.PubClass.PubClass.Virtuallnamee);//创建数据库
            // The SqlDataBase folder under the startup path is created if needed before
            // CreateSqlDBAndData runs.
            string basePath = Application.StartupPath + "\\SqlDataBase";
            if (!Directory.Exists(basePath))
            {
                Directory.CreateDirectory(basePath);
            }
            CalmeVik.PubClass.InstallData.CreateSqlDBAndData();

            bll.NewCreateDB(CalmeVik.PubClass.PubClass.Virtuallnamee);

            bll.BelratorSysdataWork(CalmeVik.PubClass.PubClass.SqlDbs, CalmeVik.PubClass.PubClass.EditionName, CalmeVik.PubClass.PubClass.SerVer, CalmeVik.PubClass.PubClass.SerEdition,true);

            bll.Belrator_PriceType(CalmeVik.PubClass.PubClass.EditionName);

            // The WHERE clause requires TypeValues='', so a timestamp that is already set is never
            // overwritten. The value is today's yyyy-MM-dd string passed through MD5Encrypt.
            string timeStampSql = "    update Belrator_Sysdata set TypeValues='" + MD5Encrypt(DateTime.Now.ToString("yyyy-MM-dd"), "KEY_HERE") + "' where TypeName='BelratorTimesTamp' and  TypeValues='' ";
            DbHelperSQL.ExecuteSql(timeStampSql);

        }

        /// <summary>
        /// Despite its name, this method encrypts with DES and does not hash. The ASCII bytes of
        /// sKey serve as both key and IV, so they must be a valid DES key length. With the default
        /// PKCS7 padding, a 10-character date becomes 16 bytes, shown as 32 uppercase hex
        /// characters.
        /// </summary>
        public string MD5Encrypt(string CDKEY, string sKey)
        {
            DESCryptoServiceProvider descsp = new DESCryptoServiceProvider();
            byte[] inputByteArray = Encoding.Default.GetBytes(CDKEY);
            descsp.Key = System.Text.Encoding.ASCII.GetBytes(sKey);
            descsp.IV = System.Text.Encoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, descsp.CreateEncryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            cs.FlushFinalBlock();

            StringBuilder ret = new StringBuilder();
            foreach (byte b in ms.ToArray())
            {
                // Two uppercase hex digits per byte; for example, 10 gives "0A".
                ret.AppendFormat("{0:X2}", b);
            }
            return ret.ToString();
        }




        /// <summary>
        /// Each click clears the items and reloads them from the server, which replaces any preset
        /// database name.
        /// </summary>
        private void Cbx_Dbs_Click(object sender, EventArgs e)
        {
            Cbx_Dbs.Items.Clear();
            DbHelperSQLite.connectionString = "Data Source=" + CalmeVik.PubClass.PubClass.RunAddress + "\\SystemConfig\\AppDataModel.DB";
            DbHelperSQL.connectionStringtext = "server='" + CalmeVik.PubClass.PubClass.SqlServer + "';database=master;uid='" + CalmeVik.PubClass.PubClass.SqlUser + "';pwd='" + CalmeVik.PubClass.PubClass.SqlPwd + "'";
            DbHelperSQL.connectionStringtextSqlNew = "server='" + CalmeVik.PubClass.PubClass.SqlServer + "';database=RalmevelSystemData;uid='" + CalmeVik.PubClass.PubClass.SqlUser + "';pwd='" + CalmeVik.PubClass.PubClass.SqlPwd + "'";
            DataTable dt = new DataTable();
            string type = "text";
            dt = dal.sysdatabases(type);
            dt = dt.Copy();
            // The row count of the "text" query only decides whether to go on. With no rows, a
            // connection failure message is shown and the list stays empty.
            int a = dt.Rows.Count;
            if (a == 0)
            {
                MessageBox.Show("连接数据库失败！", "系统提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                DataTable dtt = new DataTable();
                type = "new";
                dtt = dal.sysdatabases(type);
                dtt = dtt.Copy();
                int aa = dtt.Rows.Count;
                for (int i = 0; i <= aa - 1; i++)
                {
                    // Each row of the "new" query adds the text of its first column as one
                    // database name.
                    this.Cbx_Dbs.Items.Add(dtt.Rows[i][0].ToString().Trim());
                }
            }
        }

        private void btn_cancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void panel2_Paint(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Rebuilds the software edition list whenever the edition type changes.
        /// </summary>
        private void CbxEdiType_SelectedIndexChanged(object sender, EventArgs e)
        {

            try
            {
                // DataSource is cleared first because WinForms does not allow Items.Clear while
                // the combo is data-bound.
                this.Cbx_SoftWareInfo.DataSource = null;
                this.Cbx_SoftWareInfo.Items.Clear();
                // With no selection the list is left empty.
                if (this.CbxEdiType.SelectedIndex < 0)
                {
                    return;
                }
                AccessEditionTbl = new DataTable();
                // This local instance shadows the dal field.
                SetIntercalate dal = new SetIntercalate();
                AccessEditionTbl = dal.GetTypeListData(" sort='" + this.CbxEdiType.SelectedValue.ToString().Trim() + "' and hide=0 and deleted=0 order by xu  ");
                AccessEditionTbl = AccessEditionTbl.Copy();
                //**软件版本信息
                this.Cbx_SoftWareInfo.DataSource = AccessEditionTbl;
                this.Cbx_SoftWareInfo.ValueMember = "Edition";
                this.Cbx_SoftWareInfo.DisplayMember = "FullName";
            }
            catch (Exception Err)
            {
                MessageBox.Show(Err.Message, "提示！", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

        }

        private void panel1_Paint(object sender, PaintEventArgs e)
        {

        }
    }
}
