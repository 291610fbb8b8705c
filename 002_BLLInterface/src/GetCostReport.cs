/*
 * Builds one page of a cost report. The edition name selects a phone interface that runs the query
 * for the database, filters and login. A copy of the returned table is then paged by CountNub into
 * GetCostReportt rows of trimmed strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
using DBUtility;

namespace BLL.Interface
{
    public class GetCostReport
    {
        public List<GetCostReportt> GetList(string DbName, string editionname, string STypeid, string StartTime, string EndTime,
           string Etypeid_, string ATypeID_, string CountNub, string loginid)
        {
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            List<GetCostReportt> lcost = new List<GetCostReportt>();
            DataTable dataTable = null;
            // Copy gives this method its own DataTable with the same schema and rows. All six
            // columns read below must already exist, since none are added here.
            dataTable = phone.GetCostReport(DbName, STypeid, StartTime, EndTime, Etypeid_, ATypeID_,loginid).Copy();
            int iCount = dataTable.Rows.Count;
            int CountNubs = int.Parse(CountNub);
            int beginrow, lastrow;
            // Page 1 reads rows 0 to 17, and page n reads from 20n-22 up to but not including
            // 20n-2. The end is clamped to the row count below, so with 30 rows page 2 reads rows
            // 18 to 29.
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
            // A page starting past the last row returns the empty list.
            if (beginrow > iCount)
            {

                return lcost;
            }
            else
            {
                if (lastrow > iCount)
                {
                    lastrow = iCount;
                }
                for (int i = beginrow; i < lastrow; i++)
                {
                    lcost.Add(new GetCostReportt()
                    {
                        ATypeID_ = dataTable.Rows[i]["ATypeID_"].ToString().Trim(),
                        UserCode = dataTable.Rows[i]["UserCode"].ToString().Trim(),
                        ATypeName = dataTable.Rows[i]["ATypeName"].ToString().Trim(),
                        ParID_ = dataTable.Rows[i]["ParID_"].ToString().Trim(),
                        Sonnum = dataTable.Rows[i]["Sonnum"].ToString().Trim(),
                        Total = dataTable.Rows[i]["Total"].ToString().Trim(),

                    });
                }
                return lcost;
            }
        }
        /// <summary>
        /// One cost report row; each value is the trimmed text of the column with the same name.
        /// </summary>
        public class GetCostReportt
        {
            public string ATypeID_ { get; set; }
            public string UserCode { get; set; }
            public string ATypeName { get; set; }
            public string ParID_ { get; set; }
            public string Sonnum { get; set; }
            public string Total { get; set; }
        }
    }
}
