/*
 * Builds paged report lists for sales detail, bill-course headers and bill lines, plus a product
 * sales history with totals. Each public method picks a BasePhoneInterface with
 * PhoneInterfaceManger.getPhoneInterfaceVersion and the caller's edition name, then asks it for a
 * DataTable. It adds any expected columns the table lacks, slices out one page of rows and copies
 * each cell into a string property of a nested result class. No state is kept between calls, so
 * the methods can be called in any order.
 */
using DBUtility.PhoneInterface;
using DBUtility;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
namespace BLL.Interface
{
    /// <summary>
    /// Holds no fields, so every method works only from its arguments and the table the chosen
    /// interface returns.
    /// </summary>
    public class GetSaleDetailReport
    {
        /// <summary>
        /// One row of a sales detail report, filled by GetList, GetlxList, GetFZSaleDetailReport
        /// and GetFZlxList. Every value is the trimmed ToString() of a DataTable cell, so numbers
        /// and dates arrive as text. A cell from a column the method added itself holds DBNull and
        /// becomes "".
        /// </summary>
        public class SaleDetailReport
        {
            public string BillCode { get; set; }
            public string BillName { get; set; }
            public string BJSTypeID_ { get; set; }
            public string BJSTypeCode { get; set; }
            public string BJSTypeName { get; set; }
            public string EtypeID { get; set; }
            public string EUserCode { get; set; }
            public string EFullname { get; set; }

            public string Area { get; set; }
            public string STtypeId { get; set; }
            public string STUserCode { get; set; }
            public string STFullName { get; set; }
            public string ColorID { get; set; }

            public string SizeID { get; set; }

            public string ColorName { get; set; }

            public string SizeName { get; set; }

            public string BillDate { get; set; }

            public string BTypeID_ { get; set; }

            /// <summary>
            /// Set only by GetFZSaleDetailReport and GetFZlxList, from the busercode column;
            /// GetList and GetlxList leave it null and fill UserCode instead.
            /// </summary>
            public string BuserCode { get; set; }
            /// <summary>
            /// Set by GetList and GetlxList from the BTypeCode column, not from a UserCode column;
            /// the FZ methods leave it null.
            /// </summary>
            public string UserCode { get; set; }
            public string BTypeName { get; set; }

            public string PTypeID_ { get; set; }
            public string PTypeCode { get; set; }

            public string PStandard { get; set; }

            public string PType { get; set; }

            public string PTypeName { get; set; }

            public string Type { get; set; }

            /// <summary>
            /// GetList and GetlxList read this from the Unit column, while the FZ methods read it
            /// from unit1.
            /// </summary>
            public string Unit { get; set; }

            public string Qty { get; set; }

            public string Price { get; set; }

            public string Total { get; set; }
            /// <summary>
            /// MTotal and MlRate are filled only by GetList; the other three sales methods leave
            /// both null.
            /// </summary>
            public string MTotal { get; set; }
            public string MlRate { get; set; }
        }
        /// <summary>
        /// One bill header row produced by GetFZFZGetBillCourse. Several property names differ from
        /// their source columns: BillNumberId comes from vchcode, BillCode from number, BillType
        /// from phname and KFullname from KTypeName.
        /// </summary>
        public class yaohuoSaleDetailReport
        {

            public string BillTypeEn { get; set; }
            /// <summary>
            /// Holds the header row's vchcode column; GetFZFZGetBillCourseDetail takes a Vchcode
            /// argument.
            /// </summary>
            public string BillNumberId { get; set; }
            public string BillDate { get; set; }
            public string BillCode { get; set; }
            public string BillTypeID { get; set; }
            public string BillTypeName { get; set; }
            public string BillType { get; set; }
            public string InputNO1 { get; set; }
            public string InputName1 { get; set; }
            public string InputNO2 { get; set; }
            public string InputName2 { get; set; }
            public string InputNO3 { get; set; }
            public string InputName3 { get; set; }
            /// <summary>
            /// InputNO4 and InputName4 are read from the etypeid and efullname columns, not from
            /// InputNO4 or InputName4 columns.
            /// </summary>
            public string InputNO4 { get; set; }
            public string InputName4 { get; set; }
            public string KtypeID { get; set; }
            public string KFullname { get; set; }
            public string InputNO { get; set; }
            public string InputName { get; set; }
            public string KtypeID2 { get; set; }
            public string KFullname2 { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
            public string COMMENT { get; set; }
            public string Summary { get; set; }
            /// <summary>
            /// Read from the BcTypeId column.
            /// </summary>
            public string STypeID_ { get; set; }
            public string STypeName { get; set; }
            public string SaveDate { get; set; }
            /// <summary>
            /// Falls back to the bill number when the BillSource cell is empty, so it is never
            /// blank while number has a value.
            /// </summary>
            public string BillSource { get; set; }

        }
        /// <summary>
        /// One line of a bill, produced by GetFZFZGetBillCourseDetail. All values are trimmed cell
        /// text.
        /// </summary>
        public class yaohuodetailSaleDetailReport
        {
            public string DlyOrder { get; set; }
            public string Vchcode { get; set; } 
            public string PtypeID_ { get; set; }
            public string PUserCode { get; set; }
            public string Pfullname { get; set; }
            public string ColorId { get; set; }
            public string colorname { get; set; }
            public string SizeID { get; set; }
            public string sizename { get; set; }

            public string Qty { get; set; }
            public string Price { get; set; }
            public string RetailPrice { get; set; }
            public string RetailTotal { get; set; }
            public string Total { get; set; }
            public string Comment { get; set; }
            /// <summary>
            /// SumRetailTotal and SumQty are copied from each row's own cells rather than summed
            /// here; when the table lacks these columns they are added empty, and every row gets
            /// "".
            /// </summary>
            public string SumRetailTotal { get; set; }
            public string SumQty { get; set; }
        }
        /// <summary>
        /// Returns one page of sales detail rows. NotZreo and Dtypeid are forwarded to the
        /// interface, and CountNub selects the page. CountNub must parse as an int, or int.Parse
        /// throws FormatException (ArgumentNullException when null).
        /// </summary>
        public  List<SaleDetailReport> GetList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum, string ENum, string DbName, int NotZreo,string Dtypeid)
        {
            // The edition name decides which interface implementation serves the query; every
            // later step works on whatever table that implementation returns.
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<SaleDetailReport> SaleDetailReportList = new List<SaleDetailReport>();
            DataTable dt = new DataTable();

            // The three "1" literals are fixed arguments; the filters from the caller are
            // forwarded unchanged.
            dt = phoneInterface.GetSaleDetailReport(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, "1", "1", "1", NotZreo, Dtypeid);
            // Each missing column is added as an empty string column so the row reads below can
            // index it without an ArgumentException. Existing rows get DBNull there, which
            // ToString() turns into "".
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Size"))
            {
                dt.Columns.Add("Size", typeof(string));
            }
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Color"))
            {
                dt.Columns.Add("Color", typeof(string));
            }
            if (!dt.Columns.Contains("ColorName"))
            {
                dt.Columns.Add("ColorName", typeof(string));
            }
            if (!dt.Columns.Contains("ColorID"))
            {
                dt.Columns.Add("ColorID", typeof(string));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            if (!dt.Columns.Contains("BillCode"))
            {
                dt.Columns.Add("BillCode", typeof(string));
            }
            if (!dt.Columns.Contains("BillName"))
            {
                dt.Columns.Add("BillName", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeID_"))
            {
                dt.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeCode"))
            {
                dt.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeName"))
            {
                dt.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dt.Columns.Contains("EtypeID"))
            {
                dt.Columns.Add("EtypeID", typeof(string));
            }
            if (!dt.Columns.Contains("EUserCode"))
            {
                dt.Columns.Add("EUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("EFullname"))
            {
                dt.Columns.Add("EFullname", typeof(string));
            }
            if (!dt.Columns.Contains("Area"))
            {
                dt.Columns.Add("Area", typeof(string));
            }
            if (!dt.Columns.Contains("STtypeId"))
            {
                dt.Columns.Add("STtypeId", typeof(string));
            }
            if (!dt.Columns.Contains("STUserCode"))
            {
                dt.Columns.Add("STUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("STFullName"))
            {
                dt.Columns.Add("STFullName", typeof(string));
            }
            // MTotal and MlRate are ensured only in this method because only GetList reads them.
            if (!dt.Columns.Contains("MTotal"))
            {
                dt.Columns.Add("MTotal", typeof(string));
            }
            if (!dt.Columns.Contains("MlRate"))
            {
                dt.Columns.Add("MlRate", typeof(string));
            }
              


            // The whole result set comes back and is paged in memory. The start and end indexes
            // are computed from the page number and the row count.
            int result = dt.Rows.Count;
            int NumberPage;
            NumberPage = int.Parse(CountNub);
            int BNumber;
            int NNumber;
            // Page 1 takes indexes 0 to 17, which is 18 rows.
            if (NumberPage == 1)
            {
                BNumber = 0;
                NNumber = 18;
            }
            else
            {
                // Page n starts at 20(n-1)-2 and stops before 20n-2. For example, page 2 gives 18
                // to 37 (20 rows) and page 3 gives 38 to 57, so the pages join with page 1 without
                // overlap.
                BNumber = 20 * (NumberPage - 1) - 1 - 1;

                NNumber = 20 * (NumberPage) - 1 - 1;
            }
            // A start past the last row returns an empty list. When the start equals the row
            // count, the loop below also runs zero times.
            if (BNumber > result)
            {
                return SaleDetailReportList;
            }
            // Clamps the end to the row count. For example, with 25 rows, page 2 reads indexes 18
            // to 24, which is 7 rows.
            if (NNumber > result)
            {
                NNumber = result;
            }
            // BillDate, BTypeID_, BTypeCode, BTypeName, PTypeID_, PTypeCode, PTypeName, Type,
            // Unit, Qty, Price and Total are not ensured above. The returned table must contain
            // them, or the indexer throws an ArgumentException.
            for (int i = BNumber; i < NNumber; i++)
            {
                // ColorName is read from the Color column and SizeName from Size; the ColorName
                // column added above is not read here.
                SaleDetailReportList.Add(new SaleDetailReport
                {
                    ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),
                    ColorName = dt.Rows[i]["Color"].ToString().Trim(),
                    SizeName = dt.Rows[i]["Size"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                    UserCode = dt.Rows[i]["BTypeCode"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(),
                    BJSTypeID_ = dt.Rows[i]["BJSTypeID_"].ToString().Trim(),
                    BJSTypeCode = dt.Rows[i]["BJSTypeCode"].ToString().Trim(),
                    BJSTypeName = dt.Rows[i]["BJSTypeName"].ToString().Trim(),
                    EtypeID = dt.Rows[i]["EtypeID"].ToString().Trim(),
                    EUserCode = dt.Rows[i]["EUserCode"].ToString().Trim(),
                    EFullname = dt.Rows[i]["EFullname"].ToString().Trim(),
                    STtypeId = dt.Rows[i]["STtypeId"].ToString().Trim(),
                    STUserCode = dt.Rows[i]["STUserCode"].ToString().Trim(),
                    STFullName = dt.Rows[i]["STFullName"].ToString().Trim(),
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    PTypeCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),
                    Area = dt.Rows[i]["Area"].ToString().Trim(),

                    PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),
                    Type = dt.Rows[i]["Type"].ToString().Trim(),
                    Unit = dt.Rows[i]["Unit"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["Price"].ToString().Trim(),

                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    MTotal = dt.Rows[i]["MTotal"].ToString().Trim(),
                    MlRate = dt.Rows[i]["MlRate"].ToString().Trim()



                });
            }
            // Rows keep the order of the returned table.
            return SaleDetailReportList;
        }
        /// <summary>
        /// Same flow and paging as GetList, but the data comes from GetSaleDetaillxReport. This
        /// query takes no NotZreo or Dtypeid, and MTotal and MlRate stay null in the output.
        /// </summary>
        public List<SaleDetailReport> GetlxList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum, string DbName)
        {
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<SaleDetailReport> SaleDetailReportList = new List<SaleDetailReport>();
            // The table goes straight into dt here, with no placeholder table created first.
            DataTable dt = phoneInterface.GetSaleDetaillxReport(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, "1", "1", "1");
            // Adds the same placeholder columns as GetList except MTotal and MlRate, which this
            // method never reads.
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Size"))
            {
                dt.Columns.Add("Size", typeof(string));
            }
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Color"))
            {
                dt.Columns.Add("Color", typeof(string));
            }
            if (!dt.Columns.Contains("ColorName"))
            {
                dt.Columns.Add("ColorName", typeof(string));
            }
            if (!dt.Columns.Contains("ColorID"))
            {
                dt.Columns.Add("ColorID", typeof(string));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            if (!dt.Columns.Contains("BillCode"))
            {
                dt.Columns.Add("BillCode", typeof(string));
            }
            if (!dt.Columns.Contains("BillName"))
            {
                dt.Columns.Add("BillName", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeID_"))
            {
                dt.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeCode"))
            {
                dt.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeName"))
            {
                dt.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dt.Columns.Contains("EtypeID"))
            {
                dt.Columns.Add("EtypeID", typeof(string));
            }
            if (!dt.Columns.Contains("EUserCode"))
            {
                dt.Columns.Add("EUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("EFullname"))
            {
                dt.Columns.Add("EFullname", typeof(string));
            }
            if (!dt.Columns.Contains("Area"))
            {
                dt.Columns.Add("Area", typeof(string));
            }
           
            if (!dt.Columns.Contains("STtypeId"))
            {
                dt.Columns.Add("STtypeId", typeof(string));
            }
            if (!dt.Columns.Contains("STUserCode"))
            {
                dt.Columns.Add("STUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("STFullName"))
            {
                dt.Columns.Add("STFullName", typeof(string));
            }

            // Paging is identical to GetList: page 1 gives rows 0 to 17, and page n gives rows
            // 20n-22 up to 20n-3, clamped to the row count.
            int result = dt.Rows.Count;
            int NumberPage;
            NumberPage = int.Parse(CountNub);
            int BNumber;
            int NNumber;
            if (NumberPage == 1)
            {
                BNumber = 0;
                NNumber = 18;
            }
            else
            {
                BNumber = 20 * (NumberPage - 1) - 1 - 1;

                NNumber = 20 * (NumberPage) - 1 - 1;
            }
            if (BNumber > result)
            {
                return SaleDetailReportList;
            }
            if (NNumber > result)
            {
                NNumber = result;
            }
            for (int i = BNumber; i < NNumber; i++)
            {
                // The mapping matches GetList minus MTotal and MlRate. ColorName still comes from
                // the Color column, and UserCode from BTypeCode.
                SaleDetailReportList.Add(new SaleDetailReport
                {
                    ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),
                    ColorName = dt.Rows[i]["Color"].ToString().Trim(),
                    SizeName = dt.Rows[i]["Size"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                    UserCode = dt.Rows[i]["BTypeCode"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(),
                    BJSTypeID_ = dt.Rows[i]["BJSTypeID_"].ToString().Trim(),
                    BJSTypeCode = dt.Rows[i]["BJSTypeCode"].ToString().Trim(),
                    BJSTypeName = dt.Rows[i]["BJSTypeName"].ToString().Trim(),
                    EtypeID = dt.Rows[i]["EtypeID"].ToString().Trim(),
                    EUserCode = dt.Rows[i]["EUserCode"].ToString().Trim(),
                    EFullname = dt.Rows[i]["EFullname"].ToString().Trim(),
                    Area = dt.Rows[i]["Area"].ToString().Trim(),
                   
                    STtypeId = dt.Rows[i]["STtypeId"].ToString().Trim(),
                    STUserCode = dt.Rows[i]["STUserCode"].ToString().Trim(),
                    STFullName = dt.Rows[i]["STFullName"].ToString().Trim(),
                 
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    PTypeCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),
                 
                    PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),
                    Type = dt.Rows[i]["Type"].ToString().Trim(),
                    Unit = dt.Rows[i]["Unit"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["Price"].ToString().Trim(),

                    Total = dt.Rows[i]["Total"].ToString().Trim()

                });
            }
            return SaleDetailReportList;
        }
        /// <summary>
        /// Takes its edition, page number and filters from the request object. The whole object is
        /// passed to the interface, so its filter fields are whatever the caller set.
        /// </summary>
        public List<SaleDetailReport> GetFZSaleDetailReport(Model.JsonClass.GetSaleDetailReportRootObject back,string PNum, string BNum, string ENum)
        {
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            List<SaleDetailReport> SaleDetailReportList = new List<SaleDetailReport>();
            DataTable dt = new DataTable();

            // The three "1" literals are fixed arguments.
            dt = phoneInterface.GetFZSaleDetailReport(back, "1", "1", "1");
            // Unlike the first two methods, this also ensures BTypeID_ and Unit. The columns
            // bfullname, busercode, date, unit1, PTypeID_, PTypeCode, PTypeName, Type, Qty, Price
            // and Total are read below without being ensured, so the returned table must supply
            // them.
            if (!dt.Columns.Contains("BTypeID_"))
            {
                dt.Columns.Add("BTypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Unit"))
            {
                dt.Columns.Add("Unit", typeof(string));
            }
            if (!dt.Columns.Contains("Size"))
            {
                dt.Columns.Add("Size", typeof(string));
            }
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Color"))
            {
                dt.Columns.Add("Color", typeof(string));
            }
            if (!dt.Columns.Contains("ColorName"))
            {
                dt.Columns.Add("ColorName", typeof(string));
            }
            if (!dt.Columns.Contains("ColorID"))
            {
                dt.Columns.Add("ColorID", typeof(string));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            if (!dt.Columns.Contains("BillCode"))
            {
                dt.Columns.Add("BillCode", typeof(string));
            }
            if (!dt.Columns.Contains("BillName"))
            {
                dt.Columns.Add("BillName", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeID_"))
            {
                dt.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeCode"))
            {
                dt.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeName"))
            {
                dt.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dt.Columns.Contains("EtypeID"))
            {
                dt.Columns.Add("EtypeID", typeof(string));
            }
            if (!dt.Columns.Contains("EUserCode"))
            {
                dt.Columns.Add("EUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("EFullname"))
            {
                dt.Columns.Add("EFullname", typeof(string));
            }
            if (!dt.Columns.Contains("Area"))
            {
                dt.Columns.Add("Area", typeof(string));
            }
            if (!dt.Columns.Contains("STtypeId"))
            {
                dt.Columns.Add("STtypeId", typeof(string));
            }
            if (!dt.Columns.Contains("STUserCode"))
            {
                dt.Columns.Add("STUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("STFullName"))
            {
                dt.Columns.Add("STFullName", typeof(string));
            }
         
            int result = dt.Rows.Count;
            int NumberPage;
            // The page comes from back.CountNub. A null or non-numeric value makes int.Parse throw
            // before any row is read.
            NumberPage = int.Parse(back.CountNub);
            int BNumber;
            int NNumber;
            if (NumberPage == 1)
            {
                BNumber = 0;
                NNumber = 18;
            }
            else
            {
                BNumber = 20 * (NumberPage - 1) - 1 - 1;

                NNumber = 20 * (NumberPage) - 1 - 1;
            }
            if (BNumber > result)
            {
                return SaleDetailReportList;
            }
            if (NNumber > result)
            {
                NNumber = result;
            }
            for (int i = BNumber; i < NNumber; i++)
            {
                // This mapping reads the bill date from date, BTypeName from bfullname, BuserCode
                // from busercode, ColorName from the ColorName column and Unit from unit1. It
                // leaves UserCode, MTotal and MlRate null.
                SaleDetailReportList.Add(new SaleDetailReport
                {

                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["bfullname"].ToString().Trim(),
                    BuserCode = dt.Rows[i]["busercode"].ToString().Trim(),
                    EtypeID = dt.Rows[i]["EtypeID"].ToString().Trim(),
                    EUserCode = dt.Rows[i]["EUserCode"].ToString().Trim(),
                    EFullname = dt.Rows[i]["EFullname"].ToString().Trim(),

                    STtypeId = dt.Rows[i]["STtypeId"].ToString().Trim(),
                    STUserCode = dt.Rows[i]["STUserCode"].ToString().Trim(),
                    STFullName = dt.Rows[i]["STFullName"].ToString().Trim(),
                    BillDate = dt.Rows[i]["date"].ToString().Trim(),
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    PTypeCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),
                    Area = dt.Rows[i]["Area"].ToString().Trim(),
                    PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),
                    Type = dt.Rows[i]["Type"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),
                    SizeName = dt.Rows[i]["Size"].ToString().Trim(),
                    ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = dt.Rows[i]["ColorName"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["Price"].ToString().Trim(),

                    Unit = dt.Rows[i]["unit1"].ToString().Trim(),


                    Total = dt.Rows[i]["Total"].ToString().Trim(),


                });
            }
            return SaleDetailReportList;
        }
        /// <summary>
        /// The lx counterpart of GetFZSaleDetailReport. It takes loose arguments instead of a
        /// request object and queries GetFZSaleDetaillxReport; the paging and the row mapping are
        /// the same.
        /// </summary>
        public List<SaleDetailReport> GetFZlxList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum, string ENum, string DbName)
        {
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<SaleDetailReport> SaleDetailReportList = new List<SaleDetailReport>();
            // DbName comes first in the argument order and the fixed "1" literals come last,
            // matching the other lx call.
            DataTable dt = phoneInterface.GetFZSaleDetaillxReport(DbName,sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, "1", "1", "1");
            // Ensures the same placeholder columns as GetFZSaleDetailReport. The columns read
            // below and not ensured here must come from the query.
            if (!dt.Columns.Contains("BTypeID_"))
            {
                dt.Columns.Add("BTypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Unit"))
            {
                dt.Columns.Add("Unit", typeof(string));
            }
            if (!dt.Columns.Contains("Size"))
            {
                dt.Columns.Add("Size", typeof(string));
            }
            if (!dt.Columns.Contains("SizeID"))
            {
                dt.Columns.Add("SizeID", typeof(string));
            }
            if (!dt.Columns.Contains("Color"))
            {
                dt.Columns.Add("Color", typeof(string));
            }
            if (!dt.Columns.Contains("ColorName"))
            {
                dt.Columns.Add("ColorName", typeof(string));
            }
            if (!dt.Columns.Contains("ColorID"))
            {
                dt.Columns.Add("ColorID", typeof(string));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            if (!dt.Columns.Contains("BillCode"))
            {
                dt.Columns.Add("BillCode", typeof(string));
            }
            if (!dt.Columns.Contains("BillName"))
            {
                dt.Columns.Add("BillName", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeID_"))
            {
                dt.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeCode"))
            {
                dt.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dt.Columns.Contains("BJSTypeName"))
            {
                dt.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dt.Columns.Contains("EtypeID"))
            {
                dt.Columns.Add("EtypeID", typeof(string));
            }
            if (!dt.Columns.Contains("EUserCode"))
            {
                dt.Columns.Add("EUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("EFullname"))
            {
                dt.Columns.Add("EFullname", typeof(string));
            }
            if (!dt.Columns.Contains("Area"))
            {
                dt.Columns.Add("Area", typeof(string));
            }
            
            if (!dt.Columns.Contains("STtypeId"))
            {
                dt.Columns.Add("STtypeId", typeof(string));
            }
            if (!dt.Columns.Contains("STUserCode"))
            {
                dt.Columns.Add("STUserCode", typeof(string));
            }
            if (!dt.Columns.Contains("STFullName"))
            {
                dt.Columns.Add("STFullName", typeof(string));
            }

         
            // Same in-memory paging: page 1 gives 18 rows, and later pages give 20 rows each,
            // starting at 20(n-1)-2.
            int result = dt.Rows.Count;
            int NumberPage;
            NumberPage = int.Parse(CountNub);
            int BNumber;
            int NNumber;
            if (NumberPage == 1)
            {
                BNumber = 0;
                NNumber = 18;
            }
            else
            {
                BNumber = 20 * (NumberPage - 1) - 1 - 1;

                NNumber = 20 * (NumberPage) - 1 - 1;
            }
            if (BNumber > result)
            {
                return SaleDetailReportList;
            }
            if (NNumber > result)
            {
                NNumber = result;
            }
            for (int i = BNumber; i < NNumber; i++)
            {
                // Uses the same column sources as GetFZSaleDetailReport, including bfullname,
                // busercode, date and unit1.
                SaleDetailReportList.Add(new SaleDetailReport
                {
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["bfullname"].ToString().Trim(),
                    BuserCode = dt.Rows[i]["busercode"].ToString().Trim(),
                    EtypeID = dt.Rows[i]["EtypeID"].ToString().Trim(),
                    EUserCode = dt.Rows[i]["EUserCode"].ToString().Trim(),
                    EFullname = dt.Rows[i]["EFullname"].ToString().Trim(),

                    STtypeId = dt.Rows[i]["STtypeId"].ToString().Trim(),
                    STUserCode = dt.Rows[i]["STUserCode"].ToString().Trim(),
                    STFullName = dt.Rows[i]["STFullName"].ToString().Trim(),
                    BillDate = dt.Rows[i]["date"].ToString().Trim(),
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim(),
                    PTypeCode = dt.Rows[i]["PTypeCode"].ToString().Trim(),
                    Area = dt.Rows[i]["Area"].ToString().Trim(),
                    PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString().Trim(),
                    Type = dt.Rows[i]["Type"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeID"].ToString().Trim(),
                    SizeName = dt.Rows[i]["Size"].ToString().Trim(),
                    ColorID = dt.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = dt.Rows[i]["ColorName"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["Price"].ToString().Trim(),
                    Unit = dt.Rows[i]["unit1"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim()

                });
            }
            return SaleDetailReportList;
        }
        /// <summary>
        /// Returns one page of bill headers matching the date, save-date, state, staff, store,
        /// product and bill-code filters. CountNub is not sent to the interface; it only drives the
        /// paging done here.
        /// </summary>
        public List<yaohuoSaleDetailReport> GetFZFZGetBillCourse(string EditionName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string CountNub, string LoginID, string StypeID_, string DbName)
        {
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<yaohuoSaleDetailReport> GetFZFZGetBillCourseList = new List<yaohuoSaleDetailReport>();
            // Every filter string is forwarded unchanged along with LoginID and StypeID_; DbName
            // goes first.
            DataTable dt = phoneInterface.GetFZFZGetBillCourse(DbName, BeginDate, EndDate, State, EtypeID_, BillCode, KtypeID_, KtypeID2_, PtypeID_, SaveBeginDate, SaveEnddate, LoginID, StypeID_);
            // Adds placeholders only for the columns that may be absent. The columns VCHTYPE,
            // vchcode, vchname, date, number, phname, InputNO1 and InputNO2 must come from the
            // query, as must inputname1, inputname2, ktypeid, KTypeName, InputNO, inputname,
            // ktypeid2, KType2Name, qty, Total, Summary, BcTypeId and stypename.
            if (!dt.Columns.Contains("STFullName"))
            {
                dt.Columns.Add("STFullName", typeof(string));
            }
            if (!dt.Columns.Contains("COMMENT"))
            {
                dt.Columns.Add("COMMENT", typeof(string));
            }
            if (!dt.Columns.Contains("inputname3"))
            {
                dt.Columns.Add("inputname3", typeof(string));
            }
            if (!dt.Columns.Contains("efullname"))
            {
                dt.Columns.Add("efullname", typeof(string));
            }
            if (!dt.Columns.Contains("etypeid"))
            {
                dt.Columns.Add("etypeid", typeof(string));
            }
            if (!dt.Columns.Contains("InputNO3"))
            {
                dt.Columns.Add("InputNO3", typeof(string));
            }
            if (!dt.Columns.Contains("BillSource"))
            {
                dt.Columns.Add("BillSource", typeof(string));
            }
      

            // Paging is the same as the sales methods: 18 rows on page 1, then 20 per page from
            // index 20(n-1)-2.
            int result = dt.Rows.Count;
            int NumberPage;
            NumberPage = int.Parse(CountNub);
            int BNumber;
            int NNumber;
            if (NumberPage == 1)
            {
                BNumber = 0;
                NNumber = 18;
            }
            else
            {
                BNumber = 20 * (NumberPage - 1) - 1 - 1;

                NNumber = 20 * (NumberPage) - 1 - 1;
            }
            if (BNumber > result)
            {
                return GetFZFZGetBillCourseList;
            }
            if (NNumber > result)
            {
                NNumber = result;
            }
            // The BillSource expression uses the trimmed BillSource cell when it is non-empty and
            // the trimmed number cell otherwise. A header whose BillSource is DBNull or whitespace
            // therefore shows its own bill number.
            for (int i = BNumber; i < NNumber; i++)
            {
                // BillTypeEn passes the untrimmed VCHTYPE text and DbName to
                // Billtype.ConverToGYBillName, while BillTypeID stores the trimmed VCHTYPE text
                // itself.
                GetFZFZGetBillCourseList.Add(new yaohuoSaleDetailReport
                {
                    BillTypeEn = Billtype.ConverToGYBillName(dt.Rows[i]["VCHTYPE"].ToString(),DbName),
                    BillNumberId = dt.Rows[i]["vchcode"].ToString().Trim(),
                    BillTypeID = dt.Rows[i]["VCHTYPE"].ToString().Trim(),
                    BillTypeName = dt.Rows[i]["vchname"].ToString().Trim(),
                    BillDate = dt.Rows[i]["date"].ToString().Trim(),
                    BillCode = dt.Rows[i]["number"].ToString().Trim(),
                    BillType = dt.Rows[i]["phname"].ToString().Trim(),
                    InputNO1 = dt.Rows[i]["InputNO1"].ToString().Trim(),
                    InputName1 = dt.Rows[i]["inputname1"].ToString().Trim(),
                    InputNO2 = dt.Rows[i]["InputNO2"].ToString().Trim(),
                    InputName2 = dt.Rows[i]["inputname2"].ToString().Trim(),
                    InputNO3 = dt.Rows[i]["InputNO3"].ToString().Trim(),
                    InputName3 = dt.Rows[i]["inputname3"].ToString().Trim(),
                    InputNO4 = dt.Rows[i]["etypeid"].ToString().Trim(),
                    InputName4 = dt.Rows[i]["efullname"].ToString().Trim(),
                    KtypeID = dt.Rows[i]["ktypeid"].ToString().Trim(),
                    KFullname = dt.Rows[i]["KTypeName"].ToString().Trim(),
                    InputNO = dt.Rows[i]["InputNO"].ToString().Trim(),
                    InputName = dt.Rows[i]["inputname"].ToString().Trim(),
                    KtypeID2 = dt.Rows[i]["ktypeid2"].ToString().Trim(),
                    KFullname2 = dt.Rows[i]["KType2Name"].ToString().Trim(),
                    Qty = dt.Rows[i]["qty"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    COMMENT = dt.Rows[i]["COMMENT"].ToString().Trim(),
                    Summary = dt.Rows[i]["Summary"].ToString().Trim(),
                    STypeID_ = dt.Rows[i]["BcTypeId"].ToString().Trim(),
                    STypeName = dt.Rows[i]["stypename"].ToString().Trim(),
                    BillSource = string.IsNullOrEmpty(dt.Rows[i]["BillSource"].ToString().Trim())? dt.Rows[i]["number"].ToString().Trim() : dt.Rows[i]["BillSource"].ToString().Trim(),
                });
            }
            return GetFZFZGetBillCourseList;
        }
        /// <summary>
        /// Returns the lines of one bill, identified by Vchcode. CountNub must still parse as an
        /// int, because it is used for the early-return check below.
        /// </summary>
        public List<yaohuodetailSaleDetailReport> GetFZFZGetBillCourseDetail(string EditionName, string Vchcode, string CountNub, string DbName)
        {
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<yaohuodetailSaleDetailReport> GetFZFZGetBillCourseDetailList = new List<yaohuodetailSaleDetailReport>();
            // Copy() gives a separate table with the same schema and rows. The columns added below
            // change only this copy, not the table the interface returned.
            DataTable dt = phoneInterface.GetFZFZGetBillCourseDetail(DbName, Vchcode).Copy();
            if (!dt.Columns.Contains("STFullName"))
            {
                dt.Columns.Add("STFullName", typeof(string));
            }
            if (!dt.Columns.Contains("COMMENT"))
            {
                dt.Columns.Add("COMMENT", typeof(string));
            }
            // SumQty and SumRetailTotal are added as empty columns when absent, so each line then
            // reports "" for both.
            if (!dt.Columns.Contains("SumQty"))
            {
                dt.Columns.Add("SumQty", typeof(string));
            }
            if (!dt.Columns.Contains("SumRetailTotal"))
            {
                dt.Columns.Add("SumRetailTotal", typeof(string));
            }
            // The start index is computed as in the other methods, but here it only decides the
            // early return. The end index is never used by the loop.
            int result = dt.Rows.Count;
            int NumberPage;
            NumberPage = int.Parse(CountNub);
            int BNumber;
            int NNumber;
            if (NumberPage == 1)
            {
                BNumber = 0;
                NNumber = 18;
            }
            else
            {
                BNumber = 20 * (NumberPage - 1) - 1 - 1;

                NNumber = 20 * (NumberPage) - 1 - 1;
            }
            // For example, with 30 lines: page 1 or 2 returns all 30, because the start (0 or 18)
            // is not past 30, while page 3 (start 38) returns an empty list.
            if (BNumber > result)
            {
                return GetFZFZGetBillCourseDetailList;
            }
            if (NNumber > result)
            {
                NNumber = result;
            }
            // Iterates over every row of the copy, not over a page slice. DlyOrder, Vchcode,
            // PtypeId, pusercode, pfullname, ColorID, colorname, SizeId, sizename, Qty, price,
            // RetailPrice, RetailTotal, Total and Comment must be present in the table.
            for (int i = 0; i < result; i++)
            {
                GetFZFZGetBillCourseDetailList.Add(new yaohuodetailSaleDetailReport
                {
                    DlyOrder = dt.Rows[i]["DlyOrder"].ToString().Trim(),
                    Vchcode = dt.Rows[i]["Vchcode"].ToString().Trim(),
                    PtypeID_ = dt.Rows[i]["PtypeId"].ToString().Trim(),
                    PUserCode = dt.Rows[i]["pusercode"].ToString().Trim(),
                    Pfullname = dt.Rows[i]["pfullname"].ToString().Trim(),
                    ColorId = dt.Rows[i]["ColorID"].ToString().Trim(),
                    colorname = dt.Rows[i]["colorname"].ToString().Trim(),
                    SizeID = dt.Rows[i]["SizeId"].ToString().Trim(),
                    sizename = dt.Rows[i]["sizename"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    Price = dt.Rows[i]["price"].ToString().Trim(),
                    RetailPrice = dt.Rows[i]["RetailPrice"].ToString().Trim(),
                    RetailTotal = dt.Rows[i]["RetailTotal"].ToString().Trim(),
                    SumQty = dt.Rows[i]["SumQty"].ToString().Trim(),
                    SumRetailTotal = dt.Rows[i]["SumRetailTotal"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim()
                });
            }
            return GetFZFZGetBillCourseDetailList;
        }

        /// <summary>
        /// Result of GetPTypeHistorySaleReport. The totals come from the first row of a separate
        /// sum table, and BodyList holds one entry per detail row in table order.
        /// </summary>
        public class PTypeHistorySaleReportData
        {
            public string SumQty { get; set; }
            public string SumTotal { get; set; }

            public List<PTypeHistorySaleReportDataBody> BodyList { get; set; }
        }
        /// <summary>
        /// One history row. Values are the untrimmed ToString() text of the cells.
        /// </summary>
        public class PTypeHistorySaleReportDataBody
        {
            public string BillDate { get; set; }
            public string PTypeID_ { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
            public string RetailPrice { get; set; }
        }

        /// <summary>
        /// Builds the product sales history. The store filter on the request is rewritten, the
        /// detail and sum tables are fetched in one interface call, and the result is assembled.
        /// </summary>
        public PTypeHistorySaleReportData GetPTypeHistorySaleReport(Model.JsonClass.GetPTypeHistorySaleReport json)
        {
            var curCompBackDateJson = new PTypeHistorySaleReportData();
            // Replaces json.STypeID_ on the caller's object with a SQL condition fragment. An
            // empty or null value gives " like '%' ". A comma list such as 01,02 gives "
            // In('01','02')", and each single quote is doubled first, so a'b becomes "
            // In('a''b')". Calling this twice with the same object would wrap the fragment again.
            json.STypeID_ = string.IsNullOrEmpty(json.STypeID_) ? " like '%' " : " In('" + json.STypeID_.Replace("'", "''").Replace(",", "','") + "')";


            // The edition name on the request picks the interface, as in the other methods.
            var curBaseInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(json.EditionName);

            // An empty table is passed by ref so the interface can replace or fill it with the
            // totals row.
            var curSumDt = new DataTable();

            // The detail rows come back as the return value, and the totals come back through
            // curSumDt.
            var curDt = curBaseInterface.PTypeHistorySaleReportData(json, ref curSumDt);


            var curList = new List<PTypeHistorySaleReportDataBody>();
            // Unlike the paged methods, this loop takes every row and does not trim values.
            foreach (DataRow item in curDt.Rows)
            {
                var model = new PTypeHistorySaleReportDataBody();
                model.BillDate = item["BillDate"].ToString();
                // PTypeID_ is read from the PTypeID column, without the trailing underscore.
                model.PTypeID_ = item["PTypeID"].ToString();
                model.PTypeCode = item["PTypeCode"].ToString();
                model.PTypeName = item["PTypeName"].ToString();
                model.Qty = item["Qty"].ToString();
                model.Price = item["Price"].ToString();
                model.RetailPrice = item["RetailPrice"].ToString();
                model.Total = item["Total"].ToString();
                curList.Add(model);
            }

            // The sum table must have at least one row, or Rows[0] throws
            // IndexOutOfRangeException. Only row 0 is read, and it must have SumQty and SumTotal
            // columns.
            curCompBackDateJson.SumQty = curSumDt.Rows[0]["SumQty"].ToString();
            curCompBackDateJson.SumTotal = curSumDt.Rows[0]["SumTotal"].ToString();
            curCompBackDateJson.BodyList = curList;
            return curCompBackDateJson;
        }
    }
}
