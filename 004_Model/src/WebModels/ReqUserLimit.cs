namespace Model.WebModels
{
    /// <summary>
    /// One row per right for a post: the Has* fields and their plain-named twins come in pairs, one
    /// per action. The twins are documented as "1" for granted and empty for not, so code should
    /// test for "1" rather than for non-empty or truthy. All fields are strings and start null,
    /// since there are no initializers, so readers must treat null like empty. SortNum is text as
    /// well, so sorting it as strings puts "10" before "2"; parse it first when order matters.
    /// BillTag marks which document type the row's bill rights apply to. The pairs run in the same
    /// order in both groups: main menu, add, modify, then the bill actions through pick
    /// confirmation.
    /// </summary>
    public class ReqUserLimit
    {

        /// <summary>
        ///岗位编号
        /// </summary>
        public string TeamID { get; set; }

        /// <summary>
        ///权限编码
        /// </summary>
        public string LimitID { get; set; }
        /// <summary>
        ///权限名称
        /// </summary>
        public string LimitName { get; set; }
        /// <summary>
        ///排序号
        /// </summary>
        public string SortNum { get; set; }
        /// <summary>
        ///单据标识
        /// </summary>
        public string BillTag { get; set; }


        /// <summary>
        ///主菜单
        /// </summary>
        public string HasMain { get; set; }
        /// <summary>
        ///添加
        /// </summary>
        public string HasAdd { get; set; }
        /// <summary>
        ///修改
        /// </summary>
        public string HasModify { get; set; }
        /// <summary>
        ///修改单据
        /// </summary>
        public string HasBillEdit { get; set; }
        /// <summary>
        ///录单
        /// </summary>
        public string HasBillAccount { get; set; }
        /// <summary>
        ///红字录单
        /// </summary>
        public string HasBillRedAccount { get; set; }
        /// <summary>
        ///查询单据
        /// </summary>
        public string HasBillQuery { get; set; }
        /// <summary>
        ///调用单据
        /// </summary>
        public string HasBillCall { get; set; }
        /// <summary>
        ///共享单据
        /// </summary>
        public string HasBillShare { get; set; }
        /// <summary>
        ///单据审核
        /// </summary>
        public string HasBillAudit { get; set; }
        /// <summary>
        ///单据复核
        /// </summary>
        public string HasBillCheck { get; set; }
        /// <summary>
        ///确认领用
        /// </summary>
        public string HasBillPickCheck { get; set; }

        /// <summary>
        ///主菜单（1-是，空--否）
        /// </summary>
        public string Main { get; set; }
        /// <summary>
        ///添加（1-是，空--否）
        /// </summary>
        public string Add { get; set; }
        /// <summary>
        ///修改（1-是，空--否）
        /// </summary>
        public string Modify { get; set; }
        /// <summary>
        ///修改单据（1-是，空--否）
        /// </summary>
        public string BillEdit { get; set; }
        /// <summary>
        ///录单（1-是，空--否）
        /// </summary>
        public string BillAccount { get; set; }
        /// <summary>
        ///红字录单（1-是，空--否）
        /// </summary>
        public string BillRedAccount { get; set; }
        /// <summary>
        ///查询单据（1-是，空--否）
        /// </summary>
        public string BillQuery { get; set; }
        /// <summary>
        ///调用单据（1-是，空--否）
        /// </summary>
        public string BillCall { get; set; }
        /// <summary>
        ///共享单据（1-是，空--否）
        /// </summary>
        public string BillShare { get; set; }
        /// <summary>
        ///单据审核（1-是，空--否）
        /// </summary>
        public string BillAudit { get; set; }
        /// <summary>
        ///单据复核（1-是，空--否）
        /// </summary>
        public string BillCheck { get; set; }
        /// <summary>
        ///领用确认（1-是，空--否）
        /// </summary>
        public string BillPickCheck { get; set; }



    }





}
