using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;

namespace LanvaTro
{
    /// <summary>
    /// 初始化用户权限 (Belrator_UserLimitTeam/Model/Main, 表由 Install.SQLInstallTable 创建)
    /// </summary>
    public class LimitInit
    {
        /// <summary>
        /// 权限组: 组ID,父级ID,组名称,是否后台 (HomeController 按 000010000100001~04 读后台菜单)
        /// </summary>
        private static readonly string[,] Teams = {
            { "00001", "", "系统权限", "0" },
            { "0000100001", "00001", "后台管理", "1" },
            { "000010000100001", "0000100001", "用户设置", "1" },
            { "000010000100002", "0000100001", "数据查询", "1" },
            { "000010000100003", "0000100001", "微信设置", "1" },
            { "000010000100004", "0000100001", "注册设置", "1" },
            { "0000100002", "00001", "单据权限", "0" },
            { "0000100003", "00001", "报表权限", "0" }
        };

        /// <summary>
        /// 安装用户权限: 权限组、功能模块(单据取自Belrator_BillName)、超级用户00000的全部权限; 已有的不重复
        /// </summary>
        public bool Initial_Belrator_UserLimit(string EditionName)
        {
            try
            {
                // Each team row is inserted once. sons counts the rows whose parent ID is this
                // team's ID, so 0000100001 gets 4 (its four 0000100001000xx children) and each
                // leaf gets 0. SortNum is the array index plus one.
                for (int i = 0; i < Teams.GetLength(0); i++)
                {
                    int sons = 0;
                    for (int j = 0; j < Teams.GetLength(0); j++)
                    {
                        if (Teams[j, 1] == Teams[i, 0]) sons++;
                    }
                    // The not-exists guard lets this be rerun. An existing TeamID is left
                    // untouched, so a changed name or child count in Teams never reaches a
                    // database that already has the row. TeamCode is filled with the TeamID.
                    DbHelperSQL.ExecuteSql("insert into Belrator_UserLimitTeam(IsServer,TeamID,ParID,TeamCode,TeamName,Sonnum,Soncount,SortNum,Comment) select @IsServer,@TeamID,@ParID,@TeamID,@TeamName,@Sonnum,@Sonnum,@SortNum,'' where not exists(select 1 from Belrator_UserLimitTeam where TeamID=@TeamID)",
                        new SqlParameter("@IsServer", int.Parse(Teams[i, 3])), new SqlParameter("@TeamID", Teams[i, 0]), new SqlParameter("@ParID", Teams[i, 1]),
                        new SqlParameter("@TeamName", Teams[i, 2]), new SqlParameter("@Sonnum", sons), new SqlParameter("@SortNum", i + 1));
                }

                List<UserLimitModel> models = new List<UserLimitModel>();
                // One bill permission is made for each Belrator_BillName row. They are read in
                // SysID order, so SortNum follows that order.
                DataTable bills = DbHelperSQL.Query("select BillType,BillName from Belrator_BillName order by SysID").Tables[0];
                foreach (DataRow row in bills.Rows)
                {
                    UserLimitModel model = new UserLimitModel();
                    model.TeamID = "0000100002";
                    model.LimitID = row["BillType"].ToString();
                    model.LimitName = row["BillName"].ToString();
                    model.BillTag = 1;
                    model.HasBillEdit = model.HasBillAccount = model.HasBillRedAccount = model.HasBillQuery = model.HasBillCall = model.HasBillShare = model.HasBillAudit = 1;
                    // Check and pick-check rights are set only where BillType contains
                    // "SendCheck". The match is ordinal and case-sensitive.
                    model.HasBillCheck = model.HasBillPickCheck = model.LimitID.Contains("SendCheck") ? 1 : 0;
                    models.Add(model);
                }
                // Only team, ID and name are set here. Every flag keeps the model's own default.
                UserLimitModel report = new UserLimitModel();
                report.TeamID = "0000100003";
                report.LimitID = "StockReportOutOfBaseControl";
                report.LimitName = "库存查询不受基础资料权限控制";
                models.Add(report);

                //操作员角色: 总部(服装S、NET)、自营店和专柜(服装S)、加盟商(服装S、NET)
                string edition = (EditionName ?? "").ToUpper();
                // EditionName is upper-cased first, so the prefixes match in any case. A null name
                // counts as empty. For any other edition both flags are false and all three shop
                // tags are 0.
                bool fzs = edition.StartsWith("FZSIIV") || edition.StartsWith("FZPJ") || edition.StartsWith("FZBANV") || edition.StartsWith("FZMYDP");
                bool fznet = edition.StartsWith("FZNET");
                int sort = 0;
                foreach (UserLimitModel model in models)
                {
                    // SortNum runs over the bills and then the report row, so the report always
                    // sorts last.
                    model.SortNum = ++sort;
                    model.SelfShopTag = model.ShoppeTag = fzs ? 1 : 0;
                    model.JoinShopTag = fzs || fznet ? 1 : 0;
                    // Duplicates are checked by LimitID alone, across all teams. A permission
                    // already present keeps its old team, flags and order.
                    DbHelperSQL.ExecuteSql("insert into Belrator_UserLimitModel(TeamID,LimitID,LimitName,SortNum,BillTag,HasMain,HasBillEdit,HasBillAccount,HasBillRedAccount,HasBillQuery,HasBillCall,HasBillShare,HasBillAudit,HasBillCheck,HasBillPickCheck,HeadquartersTag,SelfShopTag,ShoppeTag,JoinShopTag,Explain,Comment)"
                        + " select @TeamID,@LimitID,@LimitName,@SortNum,@BillTag,@HasMain,@HasBillEdit,@HasBillAccount,@HasBillRedAccount,@HasBillQuery,@HasBillCall,@HasBillShare,@HasBillAudit,@HasBillCheck,@HasBillPickCheck,@HeadquartersTag,@SelfShopTag,@ShoppeTag,@JoinShopTag,@Explain,@Comment"
                        + " where not exists(select 1 from Belrator_UserLimitModel where LimitID=@LimitID)",
                        new SqlParameter("@TeamID", model.TeamID), new SqlParameter("@LimitID", model.LimitID), new SqlParameter("@LimitName", model.LimitName),
                        new SqlParameter("@SortNum", model.SortNum), new SqlParameter("@BillTag", model.BillTag), new SqlParameter("@HasMain", model.HasMain),
                        new SqlParameter("@HasBillEdit", model.HasBillEdit), new SqlParameter("@HasBillAccount", model.HasBillAccount), new SqlParameter("@HasBillRedAccount", model.HasBillRedAccount),
                        new SqlParameter("@HasBillQuery", model.HasBillQuery), new SqlParameter("@HasBillCall", model.HasBillCall), new SqlParameter("@HasBillShare", model.HasBillShare),
                        new SqlParameter("@HasBillAudit", model.HasBillAudit), new SqlParameter("@HasBillCheck", model.HasBillCheck), new SqlParameter("@HasBillPickCheck", model.HasBillPickCheck),
                        new SqlParameter("@HeadquartersTag", model.HeadquartersTag), new SqlParameter("@SelfShopTag", model.SelfShopTag), new SqlParameter("@ShoppeTag", model.ShoppeTag),
                        new SqlParameter("@JoinShopTag", model.JoinShopTag), new SqlParameter("@Explain", model.Explain), new SqlParameter("@Comment", model.Comment));
                }

                //超级用户拥有全部权限
                DbHelperSQL.ExecuteSql("insert into Belrator_UserLimitMain(LoginID,LimitID,LimitName,BillTag,Main,BillEdit,BillAccount,BillRedAccount,BillQuery,BillCall,BillShare,BillAudit,BillCheck,BillPickCheck,XiWaMaxTime,Comment)"
                    + " select @LoginID,LimitID,LimitName,BillTag,HasMain,HasBillEdit,HasBillAccount,HasBillRedAccount,HasBillQuery,HasBillCall,HasBillShare,HasBillAudit,HasBillCheck,HasBillPickCheck,@XiWaMaxTime,''"
                    + " from Belrator_UserLimitModel where LimitID not in (select LimitID from Belrator_UserLimitMain where LoginID=@LoginID)",
                    new SqlParameter("@LoginID", "00000"), new SqlParameter("@XiWaMaxTime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff")));
            }
            catch (Exception)
            {
                // Statements that already ran are not rolled back. A rerun only adds what is
                // missing, because every insert skips existing rows.
                return false;
            }
            return true;
        }
    }
}
