using System.Data;
using System.Data.SqlClient;
using DBUtility.DBManager;

namespace DBUtility
{
    /// <summary>
    /// 单据类型转换：手机端的单据类型名（Buy、Sale……）与后台（颗粒通）单据类型编号之间的转换
    /// </summary>
    public static class Billtype
    {
        /// <summary>
        /// 手机端单据类型名 → 后台单据类型编号（Belrator_BillNameGrasp，随版本由安装程序写入）；转换不了时返回空串
        /// </summary>
        public static string ConverToGraspBillID(string BillType, string DbName)
        {
            // This lookup goes through the Belrator_BillNameGrasp table of the given database, not
            // the edition switch below. The answer depends on what that table holds.
            return FirstCell(DbName, "SELECT BillTypeID FROM Belrator_BillNameGrasp WHERE BillType=@Value", BillType);
        }

        /// <summary>
        /// 后台单据类型编号 → 手机端单据类型名（Belrator_BillNameGrasp）；转换不了时返回空串
        /// </summary>
        public static string ConverToGYBillName(string VchType, string DbName)
        {
            // This is the reverse of ConverToGraspBillID over the same table. A round trip returns
            // the starting value only when each BillType and BillTypeID pair in the table is
            // one-to-one.
            return FirstCell(DbName, "SELECT BillType FROM Belrator_BillNameGrasp WHERE BillTypeID=@Value", VchType);
        }

        /// <summary>
        /// A null value is sent as an empty string instead of DBNull, so the = comparison still
        /// runs and never matches SQL NULL keys.
        /// </summary>
        static string FirstCell(string DbName, string sql, string value)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, new SqlParameter("@Value", value ?? "")).Tables[0];
            // No row gives an empty string. A NULL cell also comes back empty, because
            // DBNull.ToString() returns an empty string. With several matching rows the first one
            // returned wins, since the query has no ORDER BY.
            return dt.Rows.Count == 0 ? "" : dt.Rows[0][0].ToString();
        }

        /// <summary>
        /// 后台单据类型编号 → 手机端单据类型名，按版本的固定对照（与 GetBillTypeName 相同）
        /// </summary>
        public static string GetBillType(string EditionName, string BillTypeID)
        {
            // A one-row table holding only BillTypeID lets a single ID reuse the per-edition
            // switch, and the column check there adds nothing.
            DataTable dt = new DataTable();
            dt.Columns.Add("BillTypeID", typeof(string));
            dt.Rows.Add(BillTypeID);
            // Unknown editions and unmatched IDs leave the new cell DBNull, which ToString turns
            // into an empty string, so the call returns "" instead of throwing.
            return GetBillTypeName(EditionName, dt).Rows[0]["BillTypeName"].ToString();
        }

        /// <summary>
        /// Adds a BillTypeName column and fills it per row from the numeric BillTypeID. The same
        /// name maps to different IDs in each edition family, for example BuyOrder is 7, 301 or
        /// 150. The input must not already contain BillTypeName, because Columns.Add throws
        /// DuplicateNameException on a repeated name.
        /// </summary>
        public static DataTable GetBillTypeName(string EditionName, DataTable dt)
        {
            // Tables without a BillTypeID column get an empty one, so the lookups below read ""
            // and leave the name empty instead of throwing.
            if (!dt.Columns.Contains("BillTypeID"))
            {
                dt.Columns.Add("BillTypeID", typeof(string));
            }
            dt.Columns.Add("BillTypeName", typeof(string));
            // Edition names not listed in any case fall through untouched, and BillTypeName stays
            // DBNull for every row. Rows whose ID matches no branch are left the same way.
            switch (EditionName)
            {
                // EditionName is matched exactly and case-sensitively, because a C# string switch
                // compares ordinally. A null EditionName matches no case and does not throw.
                case "FZSIIV54":
                case "FZPJ55":
                case "FZSIIV30":
                case "FZSIIV80":
                case "FZPJ58":
                case "FZPJ59":
                case "FZMYDPV1_0":
                case "FZBANV58":
                case "FZBANV90":
                case "FZBANV30":
                case "FZBANV55":
                case "FZSIIV87":
                case "FZSIIV88":
                case "FZSIIV89":
                    {
                        // The branches are tested in order and the first match wins.
                        foreach (DataRow item in dt.Rows)
                        {
                            // IDs are compared as text after ToString. An int column holding 34
                            // matches "34", while text such as "034" or " 34" matches nothing and
                            // leaves the name DBNull.
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "7")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "8")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "35")
                            {
                                item["BillTypeName"] = "CashBill";
                            }
                            else if (item["BillTypeID"].ToString() == "24")
                            {
                                item["BillTypeName"] = "SaleBackChange";
                            }
                            else if (item["BillTypeID"].ToString() == "211")
                            {
                                // Of the families here, only this one and the FZNetII family map
                                // 211 to SendOrder.
                                item["BillTypeName"] = "SendOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "12")
                            {
                                // This family reads 12 as Retail, while the FZNetII family maps
                                // the same 12 to Sale.
                                item["BillTypeName"] = "Retail";
                            }

                        }
                        break;
                    }
                // This family keeps every ID of the FZ list above. It adds 234 as a second
                // SaleBack ID and 222 for JoinPick.
                case "FZNetII64":
                case "FZNetII66":
                case "FZNetII81":
                case "FZNetII90":
                case "FZNetII93":
                case "FZNetII95":
                case "FZNetII96":
                case "FZNetII97":
                case "FZNetII98":
                case "FZNetII995":
                    {
                        foreach (DataRow item in dt.Rows)
                        {
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "11" || item["BillTypeID"].ToString() == "12")
                            {
                                // ID 12 is caught by this test before the later test for 12, so in
                                // this family rows with 12 are named Sale.
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45" || item["BillTypeID"].ToString() == "234")
                            {
                                // 234 is a SaleBack ID only in this family.
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "222")
                            {
                                // JoinPick is produced only by this family.
                                item["BillTypeName"] = "JoinPick";
                            }
                            else if (item["BillTypeID"].ToString() == "7")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "8")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "35")
                            {
                                item["BillTypeName"] = "CashBill";
                            }
                            else if (item["BillTypeID"].ToString() == "24")
                            {
                                item["BillTypeName"] = "SaleBackChange";
                            }
                            else if (item["BillTypeID"].ToString() == "211")
                            {
                                item["BillTypeName"] = "SendOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "12")
                            {
                                item["BillTypeName"] = "Retail";
                            }

                        }
                        break;
                    }
                // The ERPA8Top and ERPV3II families share one ID table entry for entry, and
                // QPTopV40 uses a subset of it. Each block is written out on its own, so editing
                // one leaves the others unchanged.
                case "ERPA8Top82":
                case "ERPA8Top90":
                case "ERPA8Top91":
                case "ERPA8Top92":
                case "ERPA8Top97":
                case "ERPA8Top98":
                case "ERPA8Top981":
                case "ERPA8Top94":
                case "ERPA8Top95":
                case "ERPA8Top96":
                    {
                        // This family uses its own IDs: 301/300 for orders, 158 for cash, 160 for
                        // exchange and 305 for retail.
                        foreach (DataRow item in dt.Rows)
                        {
                            // Besides the shared purchase and sales IDs, this table names 36, 201,
                            // 202, 21 and 66, which the FZ families leave DBNull.
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }

                            else if (item["BillTypeID"].ToString() == "36")
                            {
                                item["BillTypeName"] = "MoneyBill";
                            }
                            else if (item["BillTypeID"].ToString() == "201")
                            {
                                item["BillTypeName"] = "OtherInBill";
                            }
                            else if (item["BillTypeID"].ToString() == "202")
                            {
                                item["BillTypeName"] = "OtherOutBill";
                            }
                            else if (item["BillTypeID"].ToString() == "21")
                            {
                                // Here, as in the HH and ERPV3II families, 21 is DistinctMove, but
                                // the CMB family maps 21 to SameMove.
                                item["BillTypeName"] = "DistinctMove";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "66")
                            {
                                item["BillTypeName"] = "PayBill";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "301")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "300")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "158")
                            {
                                item["BillTypeName"] = "CashBill";
                            }

                            else if (item["BillTypeID"].ToString() == "160")
                            {
                                // 160 is the exchange ID of this table, while the FZ families use
                                // 24 and the HH family uses 142.
                                item["BillTypeName"] = "SaleBackChange";
                            }
                            else if (item["BillTypeID"].ToString() == "305")
                            {
                                item["BillTypeName"] = "Retail";
                            }
                        }

                        break;
                    }
                // Some edition names contain non-ASCII text, such as HH366系列92. Because the switch
                // compares exactly, the caller's string must carry the same characters.
                case "HHIIOrTop101":
                case "HHIIOrTop125":
                case "HHIIOrTop126":
                case "HHIIOrTop102":
                case "HHIIOrTop103":
                case "HHIIOrTop105":
                case "HHIIOrTop106":
                case "HHIIOrTopOnline103":
                case "HHIIOrTop107":
                case "HHIIOrTop110":
                case "HHIIOrTop120":
                case "HHPuJI120":
                case "HHIIOrTopOnline100":
                case "HH366系列92":
                case "HHPuJI916":
                case "HH366系列81":
                case "HH2008V60":
                case "HH2005J45":
                    {
                        // In this family, other in/out bills are 126/139 and the exchange bill is
                        // 142. No retail ID is mapped.
                        foreach (DataRow item in dt.Rows)
                        {
                            // This family takes the FZ order IDs 7 and 8 and cash ID 35. It
                            // combines them with the 36, 66 and 21 money, pay and move IDs used by
                            // the ERP families.
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "66")
                            {
                                item["BillTypeName"] = "PayBill";
                            }
                            else if (item["BillTypeID"].ToString() == "139")
                            {
                                item["BillTypeName"] = "OtherOutBill";
                            }
                            else if (item["BillTypeID"].ToString() == "126")
                            {
                                item["BillTypeName"] = "OtherInBill";
                            }
                            else if (item["BillTypeID"].ToString() == "36")
                            {
                                item["BillTypeName"] = "MoneyBill";
                            }
                            else if (item["BillTypeID"].ToString() == "21")
                            {
                                item["BillTypeName"] = "DistinctMove";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "7")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "8")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "35")
                            {
                                item["BillTypeName"] = "CashBill";
                            }

                            else if (item["BillTypeID"].ToString() == "142")
                            {
                                item["BillTypeName"] = "SaleBackChange";
                            }
                        }

                        break;
                    }
                // This block maps the same IDs to the same names as the ERPA8Top block above, from
                // 34 through 305.
                case "ERPV3IITop90":
                case "ERPV3IITop91":
                case "ERPV3IITop92":
                case "ERPV3IITop94":
                case "ERPV3IITop95":
                case "ERPV3IITop97":
                case "ERPV3IITop98":
                case "ERPV3IITop981":
                case "ERPV3IITop96":
                case "ERPV3IITop815":
                case "ERPV3IITop82":
                case "ERPV3II60":
                    {
                        foreach (DataRow item in dt.Rows)
                        {
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "36")
                            {
                                item["BillTypeName"] = "MoneyBill";
                            }
                            else if (item["BillTypeID"].ToString() == "201")
                            {
                                item["BillTypeName"] = "OtherInBill";
                            }
                            else if (item["BillTypeID"].ToString() == "202")
                            {
                                item["BillTypeName"] = "OtherOutBill";
                            }
                            else if (item["BillTypeID"].ToString() == "21")
                            {
                                item["BillTypeName"] = "DistinctMove";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "66")
                            {
                                item["BillTypeName"] = "PayBill";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "301")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "300")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "158")
                            {
                                item["BillTypeName"] = "CashBill";
                            }

                            else if (item["BillTypeID"].ToString() == "160")
                            {
                                item["BillTypeName"] = "SaleBackChange";
                            }
                            else if (item["BillTypeID"].ToString() == "305")
                            {
                                item["BillTypeName"] = "Retail";
                            }
                        }
                        break;
                    }
                case "FoodTopV81":
                case "FoodTopV82":
                case "FoodTopV85":
                case "FoodTopV94":
                case "SYLSV90":
                case "QFBJII74":
                case "QFBJII80":
                    {
                        // Orders here use 301/300 like the ERP families, but retail is 1511.
                        foreach (DataRow item in dt.Rows)
                        {
                            // This family names no money, pay, move-between or other in/out bills,
                            // so 36, 66, 21, 201 and 202 stay DBNull here.
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "301")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "300")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "35")
                            {
                                item["BillTypeName"] = "CashBill";
                            }
                            else if (item["BillTypeID"].ToString() == "1511")
                            {
                                // 1511 is the retail ID only in this family.
                                item["BillTypeName"] = "Retail";
                            }
                        }
                        break;
                    }
                // The orders of this family are 150 and 151, not 7/8 or 301/300. This is the third
                // form the summary's BuyOrder example refers to.
                case "CMBV111PLUSPLUS":
                case "CMBV111PLUS":
                case "CMBV111":
                case "CMBV88":
                case "CMBV12":
                case "CMBV13":
                case "CMBNETV135":
                case "GMBV13":
                case "GMBV148":
                case "CMBV145":
                case "CMBV148":
                case "CMBV151":
                case "CMBV155":
                case "CMBV158":
                case "CMBV160":
                case "CMBV165":
                case "CMBV170":
                case "CMBV145J":
                case "CMNET148":
                    {
                        foreach (DataRow item in dt.Rows)
                        {
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "150")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "151")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "48")
                            {
                                // Both 48 and 21 map to SameMove, so no row of this family becomes
                                // DistinctMove.
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "21")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "66")
                            {
                                item["BillTypeName"] = "PayBill";
                            }
                            else if (item["BillTypeID"].ToString() == "35")
                            {
                                // Cash uses 35 here, as in the FZ, HH and Food families, not the
                                // 158 of the ERP families.
                                item["BillTypeName"] = "CashBill";
                            }
                            else if (item["BillTypeID"].ToString() == "36")
                            {
                                item["BillTypeName"] = "MoneyBill";
                            }
                            else if (item["BillType"].ToString() == "140")
                            {
                                item["BillTypeName"] = "OtherOutBill";
                            }
                            else if (item["BillType"].ToString() == "141")
                            {
                                item["BillTypeName"] = "OtherInBill";
                            }
                            else if (item["BillType"].ToString() == "12")
                            {
                                item["BillTypeName"] = "Retail";
                            }
                        }
                        break;
                    }
                case "QPTopV40":
                    {
                        // A single-edition mapping: orders use 301/300, cash is 158 and retail is
                        // 305.
                        foreach (DataRow item in dt.Rows)
                        {
                            // Compared with the ERPA8Top table, this one has no 36, 201, 202, 21,
                            // 66 or 160, so those IDs stay DBNull for this edition.
                            if (item["BillTypeID"].ToString() == "34")
                            {
                                item["BillTypeName"] = "Buy";
                            }
                            else if (item["BillTypeID"].ToString() == "6")
                            {
                                item["BillTypeName"] = "BuyBack";
                            }
                            else if (item["BillTypeID"].ToString() == "11")
                            {
                                item["BillTypeName"] = "Sale";
                            }
                            else if (item["BillTypeID"].ToString() == "45")
                            {
                                item["BillTypeName"] = "SaleBack";
                            }
                            else if (item["BillTypeID"].ToString() == "301")
                            {
                                item["BillTypeName"] = "BuyOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "300")
                            {
                                item["BillTypeName"] = "SaleOrder";
                            }
                            else if (item["BillTypeID"].ToString() == "17")
                            {
                                item["BillTypeName"] = "SameMove";
                            }
                            else if (item["BillTypeID"].ToString() == "4")
                            {
                                item["BillTypeName"] = "CollectionBill";
                            }
                            else if (item["BillTypeID"].ToString() == "158")
                            {
                                item["BillTypeName"] = "CashBill";
                            }
                            else if (item["BillTypeID"].ToString() == "305")
                            {
                                item["BillTypeName"] = "Retail";
                            }
                        }
                        break;
                    }
            }
            // The same table instance is returned after being modified in place.
            return dt;
        }
    }
}
