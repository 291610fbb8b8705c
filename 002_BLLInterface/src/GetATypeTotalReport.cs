/*
 * Builds the fund summary report and its per-account detail report for the phone interface, one
 * page at a time. Each method gets a backend object for the edition name, reads the full result
 * table from it, cuts out the requested page and maps each row to a string-only report row. Both
 * methods use the same paging rule: page 1 holds 18 rows and every later page holds 20. The totals
 * always cover the whole table, not only the page. The detail report also carries a running
 * balance that starts from an opening balance read into a second table.
 */
using DBUtility;
using DBUtility.PhoneInterface;
using Model;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace BLL.Interface
{
    /// <summary>
    /// Holds no state of its own; every call fetches a new table, so repeated calls for other pages
    /// query the backend again.
    /// </summary>
    public class GetATypeTotalReport
    {
        /// <summary>
        /// 得到资金汇总表
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="SortID"></param>
        /// <param name="STypeID_"></param>
        /// <param name="ATypeID_"></param>
        /// <param name="CountNub"></param>
        /// <param name="ANum"></param>
        /// <param name="UserID"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public List<SumATypeTotalReport> GetList(string EditionName, string SortID, string STypeID_, string ATypeID_, string CountNub, string ANum, string UserID, string DbName)
        {
            List<SumATypeTotalReport> returnList = new List<SumATypeTotalReport>();
            //资金汇总表统计主类
            SumATypeTotalReport sumAtypeTotalReport = new SumATypeTotalReport();

            // The backend implementation is chosen per call from EditionName, so the same request
            // can reach a different data source on each edition.
            BasePhoneInterface obj = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            //资金汇总表统计子类
            List<ATypeTotalReport> ATypeReport = new List<ATypeTotalReport>();
            //资本汇总表统计表
            DataTable dt = new DataTable();
            //获得资本汇总表统计列表
            dt = obj.GetATypeTotalReport(DbName, SortID, STypeID_, ATypeID_ ,ANum,UserID);
            //资本汇总表统计的记录数
            int len = dt.Rows.Count;
            //List数目
            int CountNub2 = int.Parse(CountNub);
            int minRow = 0, maxRow = 0;
            // Page 1 covers rows 0 to 17, which is 18 rows.
            if (CountNub2 == 1)
            {
                minRow = 0; maxRow = 18;
            }
            else
            {
                // Later pages are 20 rows each and carry on from page 1 with no gap, e.g. page 2
                // covers rows 18 to 37 and page 3 covers rows 38 to 57.
                minRow = (20 * (CountNub2 - 1)) - 1 - 1;
                maxRow = 20 * (CountNub2) - 1 - 1;
            }
            //判断当前页是否小于记录起始数
            if (minRow > len)
            {
                sumAtypeTotalReport.BodyList = new List<ATypeTotalReport>();
                returnList.Add(sumAtypeTotalReport);
                return returnList;
            }
            // Clamping keeps the last, partial page inside the table, e.g. with 25 rows page 2
            // reads rows 18 to 24.
            if (maxRow > len)
            {
                maxRow = len;
            }
            for (int i = minRow; i < maxRow; i++)
            {
                ATypeReport.Add(
                       new ATypeTotalReport()
                       {
                           ATypeID_ = dt.Rows[i]["ATypeID_"].ToString().Trim(),
                           ParID_ = dt.Rows[i]["ParID"].ToString().Trim(),
                           Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(),
                           ATypeName = dt.Rows[i]["ATypeName"].ToString().Trim(),
                           Total = dt.Rows[i]["Total"].ToString().Trim()
                       }
                    );
            }
            // The filter "true" matches every row, so SumTotal is the sum for the whole result
            // set, whichever page is returned.
            sumAtypeTotalReport.SumTotal = dt.Compute("sum(Total)", "true").ToString();
            sumAtypeTotalReport.BodyList = ATypeReport;
            returnList.Add(sumAtypeTotalReport);

            return returnList;
        }

        /// <summary>
        /// 资金汇总表统计主类
        /// </summary>
        public class SumATypeTotalReport
        {
            /// <summary>
            /// Total of the Total column over all fetched rows, as text.
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// Only the rows of the requested page.
            /// </summary>
            public List<ATypeTotalReport> BodyList { get; set; }
        }


        /// <summary>
        /// 资金汇总表统计子类
        /// </summary>
        public class ATypeTotalReport
        {
            /// <summary>
            /// 节点ID
            /// </summary>
            public string ATypeID_ { get; set; }

            /// <summary>
            /// 父节点ID
            /// </summary>
            public string ParID_ { get; set; }

            /// <summary>
            /// 是否有子级
            /// </summary>
            public string Sonnum { get; set; }

            /// <summary>
            /// 资金账户名称
            /// </summary>
            public string ATypeName { get; set; }

            /// <summary>
            /// 总计
            /// </summary>
            public string Total { get; set; }
        }


        /// <summary>
        /// 资金汇总表统计主类
        /// </summary>
        public class SumATypeDetailTotalReport
        {
            /// <summary>
            /// Sum of Increase over all rows, or "0" when nothing was summed.
            /// </summary>
            public string SumIncrease { get; set; }
            public string SumReduce { get; set; }
            /// <summary>
            /// Opening balance plus all increases minus all reductions.
            /// </summary>
            public string SumTotal { get; set; }
            public List<ATypeDetailTotalReport> BodyList { get; set; }
        }


        /// <summary>
        /// 资金汇总表统计子类
        /// </summary>
        public class ATypeDetailTotalReport
        {
            /// <summary>
            /// 单据内码
            /// </summary>
            public string BillNumberID { get; set; }

            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillTypeID { get; set; }

            /// <summary>
            /// 单据缩写（BillType）
            /// </summary>
            public string BillType { get; set; }

            /// <summary>
            /// 单据描述（BillTypeName）
            /// </summary>
            public string BillTypeName { get; set; }

            /// <summary>
            /// 单据日期
            /// </summary>
            public string BillDate { get; set; }

            /// <summary>
            /// 账户内码
            /// </summary>
            public string AtypeID { get; set; }

            /// <summary>
            /// 账户名称
            /// </summary>
            public string AfullName { get; set; }

            /// <summary>
            /// 对方经手人内码
            /// </summary>
            public string EtypeID { get; set; }

            /// <summary>
            /// 对方经手人名称
            /// </summary>
            public string ETypeName { get; set; }

            /// <summary>
            /// 金额
            /// </summary>
            public string Total { get; set; }

            /// <summary>
            /// 收入
            /// </summary>
            public string Increase { get; set; }

            /// <summary>
            /// 支出
            /// </summary>
            public string Reduce { get; set; }

            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillCode { get; set; }

            /// <summary>
            /// 备注
            /// </summary>
            public string Comment { get; set; }

            /// <summary>
            /// 单位内码
            /// </summary>
            public string BTypeid { get; set; }

            /// <summary>
            /// 单位名称
            /// </summary>
            public string BTypeName { get; set; }

            /// <summary>
            /// 余额
            /// </summary>
            public string Balance { get; set; }
        }

        /// <summary>
        /// 得到资金汇总表明细表
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="BeginDate"></param>
        /// <param name="CountNub"></param>
        /// <param name="EndDate"></param>
        /// <param name="STypeID_"></param>
        /// <param name="ATypeID_"></param>
        /// <param name="ANum"></param>
        /// <param name="UserID"></param>
        /// <param name="DbName"></param>
        /// <returns></returns>
        public List<SumATypeDetailTotalReport> GetDetailList(string EditionName, string BeginDate, string CountNub, string EndDate, string STypeID_, string ATypeID_, string ANum, string UserID, string DbName)
        {
            List<SumATypeDetailTotalReport> returnList = new List<SumATypeDetailTotalReport>();
            //资金汇总表统计主类
            SumATypeDetailTotalReport sumAtypeTotalReport = new SumATypeDetailTotalReport();

            BasePhoneInterface obj = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            //资金汇总表统计子类
            List<ATypeDetailTotalReport> ATypeReport = new List<ATypeDetailTotalReport>();
            //资本汇总表统计表
            DataTable dt = new DataTable();
            // Filled by the backend call through its ref parameter; only the Total of its first
            // row is read, as the opening balance.
            DataTable FirstTable = new DataTable();
            //获得资本汇总表统计列表
            dt = Billtype.GetBillTypeName(EditionName, obj.GetATypeTotalDetailList(DbName, BeginDate, EndDate, STypeID_, ATypeID_, UserID, ref FirstTable));
            // Adding any missing Increase or Reduce column lets both Compute calls and the row
            // reads go ahead; the added cells are null, read as empty text and parsed as 0.
            if (!dt.Columns.Contains("Increase")) { dt.Columns.Add("Increase", typeof(double)); }
            if (!dt.Columns.Contains("Reduce")) { dt.Columns.Add("Reduce", typeof(double)); }
            //资本汇总表统计的记录数
            int len = dt.Rows.Count;
            //List数目
            int CountNub2 = int.Parse(CountNub);
            int minRow = 0, maxRow = 0;
            // Same paging rule as GetList: 18 rows on page 1 and 20 on each later page.
            if (CountNub2 == 1)
            {
                minRow = 0; maxRow = 18;
            }
            else
            {
                minRow = (20 * (CountNub2 - 1)) - 1 - 1;
                maxRow = 20 * (CountNub2) - 1 - 1;
            }
            //判断当前页是否小于记录起始数
            if (minRow > len)
            {
                sumAtypeTotalReport.BodyList = new List<ATypeDetailTotalReport>();
                returnList.Add(sumAtypeTotalReport);
                return returnList;
            }
            if (maxRow > len)
            {
                maxRow = len;
            }
            double balance = 0.0;
            // With no opening-balance row, or a blank Total in it, the running balance starts at
            // 0.
            if (FirstTable.Rows.Count > 0)
            {
                balance = double.Parse(FirstTable.Rows[0]["Total"].ToString().Trim() == "" ? "0" : FirstTable.Rows[0]["Total"].ToString().Trim());
            }
            // Compute returns an empty value when it has nothing to sum, which is why both sums
            // fall back to "0" below.
            string sumreduce = dt.Compute("sum(Reduce)", "true").ToString();
            string sumincrease = dt.Compute("sum(Increase)", "true").ToString();
            sumAtypeTotalReport.SumIncrease = string.IsNullOrEmpty(sumincrease) ? "0" : sumincrease;
            sumAtypeTotalReport.SumReduce = string.IsNullOrEmpty(sumreduce) ? "0" : sumreduce;
            // Example: an opening balance of 100, increases summing to 50 and reductions summing
            // to 30 give a SumTotal of 120.
            sumAtypeTotalReport.SumTotal = (balance + Convert.ToDouble(sumAtypeTotalReport.SumIncrease) - Convert.ToDouble(sumAtypeTotalReport.SumReduce)).ToString();
            double inc = 0.0;
            double red = 0.0;
            // Total holds a running balance that starts from the opening balance and adds every
            // row up to and including the current one, in table order. Balance is always left empty.
            for (int j = 0; j < minRow; j++)
            {
                // Rows on earlier pages are folded into the balance first, so the first row of
                // page 2 goes on from the balance after row 17 and does not restart from the
                // opening balance.
                balance += double.Parse(dt.Rows[j]["Increase"].ToString().Trim() == "" ? "0" : dt.Rows[j]["Increase"].ToString().Trim())
                    - double.Parse(dt.Rows[j]["Reduce"].ToString().Trim() == "" ? "0" : dt.Rows[j]["Reduce"].ToString().Trim());
            }
            for (int i = minRow; i < maxRow; i++)
            {
                // A blank cell counts as 0; any other text that is not a number makes double.Parse
                // throw.
                inc = double.Parse(dt.Rows[i]["Increase"].ToString().Trim() == "" ? "0" : dt.Rows[i]["Increase"].ToString().Trim());
                red = double.Parse(dt.Rows[i]["Reduce"].ToString().Trim() == "" ? "0" : dt.Rows[i]["Reduce"].ToString().Trim());
                balance += inc - red;
                // BillDate is re-formatted as "yyyy-MM-dd HH:mm:ss", so a Date cell that
                // DateTime.Parse can't read makes the call fail; BillType takes the BillTypeName
                // column and BillTypeName takes BillChineseTypeName.
                ATypeReport.Add(
                       new ATypeDetailTotalReport()
                       {
                           BillNumberID = dt.Rows[i]["Vchcode"].ToString().Trim(),
                           BillTypeID = dt.Rows[i]["BillTypeID"].ToString().Trim(),
                           BillTypeName = dt.Rows[i]["BillChineseTypeName"].ToString().Trim(),
                           BillType = dt.Rows[i]["BillTypeName"].ToString().Trim(),
                           BillDate = DateTime.Parse(dt.Rows[i]["Date"].ToString().Trim()).ToString("yyyy-MM-dd HH:mm:ss"),
                           AtypeID = dt.Rows[i]["AtypeID"].ToString().Trim(),
                           AfullName = dt.Rows[i]["AfullName"].ToString().Trim(),
                           EtypeID = dt.Rows[i]["EtypeID"].ToString().Trim(),
                           ETypeName = dt.Rows[i]["EfullName"].ToString().Trim(),
                           Total = balance.ToString(),
                           Increase = inc.ToString(),
                           Reduce = red.ToString(),
                           BillCode = dt.Rows[i]["Number"].ToString().Trim(),
                           Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                           BTypeid = dt.Rows[i]["BtypeID"].ToString().Trim(),
                           BTypeName = dt.Rows[i]["BfullName"].ToString().Trim(),
                           Balance = ""
                       }
                    );
            }
           
            sumAtypeTotalReport.BodyList = ATypeReport;
            returnList.Add(sumAtypeTotalReport);

            return returnList;
        }
    }
}
