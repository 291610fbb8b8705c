/*
 * Pages through the product-image rows that the edition-specific phone interface returns for one
 * product and turns each non-deleted row into a small image record. GetPtypeImages resolves the
 * edition, fetches the whole table, then slices it by a 1-based page number. The nested
 * Belrator_PtypeImages class is the record type it returns.
 */
using DBUtility.PhoneInterface;
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Interface
{
    public class Belrator_PtypeImageBLL
    {
        #region 接口方法

        #region 获取产品图片列表
        /// <summary>
        /// 获取产品图片列表
        /// </summary>
        public List<Belrator_PtypeImages> GetPtypeImages(string DbName, string EditionName, string CountNub, string Ptypeid)
        {
            List<Belrator_PtypeImages> Belrator_PtypeImagesList = new List<Belrator_PtypeImages>();
            DataTable dt = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetPtypeImages(DbName, Ptypeid);
            int totalCount = dt.Rows.Count;
            // CountNub is the 1-based page number. int.Parse throws on null or non-numeric text
            // rather than falling back to page 1.
            int pageNumber = int.Parse(CountNub);
            int start;
            int end;
            // Page 1 covers rows 0 to 17, which is 18 rows. Later pages cover 20 rows each, offset
            // by two: page 2 gives start 18 and end 38 (rows 18 to 37), and page 3 gives 38 to 58,
            // so consecutive pages meet without overlap.
            if (pageNumber == 1)
            {
                start = 0;
                end = 18;
            }

            else
            {
                start = 20 * (pageNumber - 1) - 1 - 1;
                end = 20 * (pageNumber) - 1 - 1;
            }
            
            // A start past the row count yields an empty list. When start equals the count, the
            // loop below simply does not run. The end is clipped, so the last page may be short.
            if (start > totalCount)
            {
                return Belrator_PtypeImagesList;
            }
            else
            {
                if (end > totalCount)
                {
                    end = totalCount;
                }
                for (int i = start; i < end; i++)
                {
                    // Rows marked Deleted are skipped, so a page can hold fewer entries than its
                    // range.
                    if (dt.Rows[i].RowState == DataRowState.Deleted)
                    {
                        continue;
                    }
                    else
                    {
                        Belrator_PtypeImagesList.Add(new Belrator_PtypeImages
                        {
                            nub = dt.Rows[i]["Nub"].ToString().Trim(),
                            PTypeID_ = dt.Rows[i]["PtypeID_"].ToString().Trim(),
                            Image = dt.Rows[i]["Image"].ToString().Trim()
                        });
                    }
                }
                return Belrator_PtypeImagesList;
            }
        }
        #endregion
        #endregion
        public class Belrator_PtypeImages
        {
            public string nub { get; set; }
            public string PTypeID_ { get; set; }
            /// <summary>
            /// GetPtypeImages never fills this, so it stays null in its results.
            /// </summary>
            public string NubCount { get; set; }
            public string Image { get; set; }
        }
    }
}
