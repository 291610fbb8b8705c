/*
 * Builds one page of a bill report for a given edition and database. The edition name selects a
 * version-specific phone interface, which runs the query with every filter except the page number.
 * Its result is passed through Billtype.GetBillTypeName. Optional columns that are missing are
 * added as empty string columns so the row mapping can read them all. A slice of rows chosen by
 * CountNub is then copied into BusinessInReport objects as trimmed strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class GetBusinessInReport
    {
        /// <summary>
        /// CountNub is the 1-based page number and is parsed here rather than sent to the query, so
        /// every call fetches the full result and pages it in memory.
        /// </summary>
        public List<BusinessInReport> GetList(string EditionName, string SortID, string STypeID_, string IsBusiness, string BTypeID_,
            string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment,
            string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string CountNub, string UserID, string PTypeID_, string DbName)
        {
          // The interface is resolved first because the query below runs through it; EditionName
          // is reused later for the bill type lookups.
          BasePhoneInterface phoneInterface=  PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);

            List<BusinessInReport> lr = new List<BusinessInReport>();
            DataTable dataTable = null;
            // BillType is mapped to a bill type ID for this database. When the mapping comes back
            // blank or whitespace, the caller's value is used as the ID unchanged, so callers may
            // pass either form.
            string BillTypeID = DBUtility.Billtype.ConverToGraspBillID(BillType, DbName);
            if (BillTypeID.Trim() == "")
            {
                BillTypeID = BillType;
            }
            // The raw query result is never read directly; the table returned by GetBillTypeName
            // is the one that is checked and paged below.
            dataTable = DBUtility.Billtype.GetBillTypeName(EditionName, phoneInterface.GetBusinessInReport(DbName, SortID, STypeID_, IsBusiness, BTypeID_, ETypeID_, ETypeID2_, KTypeID_,
                DTypeID_, BillCode, BillTypeID, Comment, BeginDate, EndDate, JHBeginDate, JHEndDate, ZT, DJTQ, UserID, PTypeID_));
            // Each optional column is added only when absent, as a string column with no values.
            // Rows then read an empty string from it instead of the DataRow indexer throwing for
            // an unknown column. Columns read below but not added here, such as BillNumberID,
            // BillCode, BillDate or Total, must come from the query.
            if (!dataTable.Columns.Contains("FullName"))
            {
                dataTable.Columns.Add("FullName", typeof(string));
            }
            if (!dataTable.Columns.Contains("UserCode"))
            {
                dataTable.Columns.Add("UserCode", typeof(string));
            }
            if (!dataTable.Columns.Contains("atyeptotal"))
            {
                dataTable.Columns.Add("atyeptotal", typeof(string));
            }

            if (!dataTable.Columns.Contains("STypeCode"))
            {
                dataTable.Columns.Add("STypeCode", typeof(string));
            }
            if (!dataTable.Columns.Contains("STypeName"))
            {
                dataTable.Columns.Add("STypeName", typeof(string));
            }
            if (!dataTable.Columns.Contains("ToDate"))
            {
                dataTable.Columns.Add("ToDate", typeof(string));
            }

            if (!dataTable.Columns.Contains("AtypeId"))
            {
                dataTable.Columns.Add("AtypeId", typeof(string));
            }
            if (!dataTable.Columns.Contains("IsOver"))
            {
                dataTable.Columns.Add("IsOver", typeof(string));
            }

            if (!dataTable.Columns.Contains("DTypeCode"))
            {
                dataTable.Columns.Add("DTypeCode", typeof(string));
            }

            if (!dataTable.Columns.Contains("DTypeName"))
            {
                dataTable.Columns.Add("DTypeName", typeof(string));
            }

            if (!dataTable.Columns.Contains("Summary"))
            {
                dataTable.Columns.Add("Summary", typeof(string));
            }

            if (!dataTable.Columns.Contains("btypeid"))
            {
                dataTable.Columns.Add("btypeid", typeof(string));
            }

            if (!dataTable.Columns.Contains("PStandard"))
            {
                dataTable.Columns.Add("PStandard", typeof(string));
            }
            if (!dataTable.Columns.Contains("PType"))
            {
                dataTable.Columns.Add("PType", typeof(string));
            }
            if (!dataTable.Columns.Contains("Ifaudit"))
            {
                dataTable.Columns.Add("Ifaudit", typeof(string));
            }
            //用于调拨单仓库2
            if (!dataTable.Columns.Contains("KTypeName2"))
            {
                dataTable.Columns.Add("KTypeName2", typeof(string));
            }
            //用于调拨单仓库编号2
            if (!dataTable.Columns.Contains("KTypeCode2"))
            {
                dataTable.Columns.Add("KTypeCode2", typeof(string));
            }

            // Rows without an AuditState value end up as "0" in the mapping below.
            if (!dataTable.Columns.Contains("AuditState"))
            {
                dataTable.Columns.Add("AuditState", typeof(string));
            }

            // Page 1 covers rows 0 to 17, which is 18 rows, because the loop stops before lastrow
            // 18. Page 2 starts at 20*1-2 = 18 and stops before 38, and page 3 covers rows 38 to
            // 57. Each later page therefore holds 20 rows, and pages follow on without gaps or
            // overlap.
            int iCount = dataTable.Rows.Count;
            // int.Parse throws FormatException for a non-numeric CountNub. Values below 1 give a
            // negative beginrow, so pages must start at 1.
            int CountNubs = int.Parse(CountNub);
            int beginrow, lastrow;
            if (CountNubs == 1)
            {
                beginrow = 0;
                lastrow = 20 * 1 - 1 - 1;
            }
            else
            {
                beginrow = 20 * (CountNubs - 1) - 1 - 1;
                lastrow = 20 * CountNubs - 1 - 1;
            }
            // A start past the row count returns the empty list. A start equal to the count also
            // yields an empty list, because the loop then runs zero times.
            if (beginrow > iCount)
            {
                return lr;
            }
            else
            {
                // The end is clamped so the last page may be short. For example, with 25 rows,
                // page 2 has lastrow 38 clamped to 25 and reads rows 18 to 24.
                if (lastrow > iCount)
                {
                    lastrow = iCount;
                }
                for (int i = beginrow; i < lastrow; i++)
                {
                    string BillTypeName = "";
                    BillTypeName = DBUtility.Billtype.GetBillType(EditionName, dataTable.Rows[i]["BillTypeID"].ToString().Trim());
                    // A DBNull cell becomes an empty string after ToString. The BillType column
                    // fills the BillTypeName property, and the BillTypeName column fills BillType.
                    // AuditState is not trimmed and becomes "0" when empty.
                    lr.Add(new BusinessInReport()
                    {
                        BillNumberID = dataTable.Rows[i]["BillNumberID"].ToString().Trim(),
                        BillCode = dataTable.Rows[i]["BillCode"].ToString().Trim(),
                        BillTypeID = dataTable.Rows[i]["BillTypeID"].ToString().Trim(),
                        BillTypeName = dataTable.Rows[i]["BillType"].ToString().Trim(),
                        BillDate = dataTable.Rows[i]["BillDate"].ToString().Trim(),
                        STypeCode = dataTable.Rows[i]["STypeCode"].ToString().Trim(),
                        STypeName = dataTable.Rows[i]["STypeName"].ToString().Trim(),
                        IsOver = dataTable.Rows[i]["IsOver"].ToString().Trim(),
                        ToDate = dataTable.Rows[i]["ToDate"].ToString().Trim(),
                        BTypeCode = dataTable.Rows[i]["BTypeCode"].ToString().Trim(),
                        BTypeName = dataTable.Rows[i]["BTypeName"].ToString().Trim(),
                        ETypeCode = dataTable.Rows[i]["ETypeCode"].ToString().Trim(),
                        ETypeName = dataTable.Rows[i]["ETypeName"].ToString().Trim(),
                        KTypeCode = dataTable.Rows[i]["KTypeCode"].ToString().Trim(),
                        KTypeName = dataTable.Rows[i]["KTypeName"].ToString().Trim(),
                        KTypeCode2 = dataTable.Rows[i]["KTypeCode2"].ToString().Trim(),
                        KTypeName2 = dataTable.Rows[i]["KTypeName2"].ToString().Trim(),
                        DTypeCode = dataTable.Rows[i]["DTypeCode"].ToString().Trim(),
                        DTypeName = dataTable.Rows[i]["DTypeName"].ToString().Trim(),
                        UserName = dataTable.Rows[i]["UserName"].ToString().Trim(),
                        Comment = dataTable.Rows[i]["Comment"].ToString().Trim(),
                        Summary = dataTable.Rows[i]["Summary"].ToString().Trim(),
                        Total = dataTable.Rows[i]["Total"].ToString().Trim(),
                        BillType = dataTable.Rows[i]["BillTypeName"].ToString().Trim(),
                        BTypeID_ = dataTable.Rows[i]["btypeid"].ToString().Trim(),
                        AtypeID = dataTable.Rows[i]["AtypeId"].ToString().Trim(),
                        AtypeName = dataTable.Rows[i]["FullName"].ToString().Trim(),
                        AtypeUserCode = dataTable.Rows[i]["UserCode"].ToString().Trim(),
                        AtypeTotal = dataTable.Rows[i]["atyeptotal"].ToString().Trim(),
                        Ifaudit = dataTable.Rows[i]["Ifaudit"].ToString().Trim(),
                        AuditState=string.IsNullOrEmpty(dataTable.Rows[i]["AuditState"].ToString())?"0": dataTable.Rows[i]["AuditState"].ToString()

                    });
                }
                // The table is disposed once its rows have been copied into the list.
                dataTable.Dispose();
                return lr;
            }
        }

        /// <summary>
        /// Report row built by GetList, with every value held as a string. GetList sets every
        /// property except PStandard, PType and UsedType.
        /// </summary>
        public class BusinessInReport
        {
            public string BillNumberID { get; set; }
            public string BillCode { get; set; }
            public string BillTypeID { get; set; }
            public string BillType { get; set; }
            public string BillDate { get; set; }
            public string BTypeCode { get; set; }
            public string BTypeName { get; set; }
            public string ETypeCode { get; set; }
            public string ETypeName { get; set; }
            public string KTypeCode { get; set; }
            public string KTypeName { get; set; }
            public string KTypeCode2 { get; set; }
            public string KTypeName2 { get; set; }
            public string STypeCode { get; set; }
            public string STypeName { get; set; }
            public string DTypeCode { get; set; }
            public string DTypeName { get; set; }
            public string UserName { get; set; }
            public string Comment { get; set; }
            public string Summary { get; set; }
            public string Total { get; set; }
            public string BillTypeName { get; set; }

            /// <summary>
            /// Filled from the lower-case btypeid column.
            /// </summary>
            public string BTypeID_ { get; set; }

            public string PStandard { get; set; }

            public string PType { get; set; }
            public string AtypeID { get; set; }
            public string AtypeUserCode { get; set; }
            /// <summary>
            /// Filled from the FullName column.
            /// </summary>
            public string AtypeName { get; set; }
            /// <summary>
            /// Filled from the atyeptotal column.
            /// </summary>
            public string AtypeTotal { get; set; }
            public string Ifaudit { get; set; }

            public string IsOver { get; set; }
            public string ToDate { get; set; }
            public string UsedType { get; set; }
            public string AuditState { get; set; }
        }
    }
}
