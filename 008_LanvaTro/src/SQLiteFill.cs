/*
 * Copies the rows of one table from SQL Server into a SQLite database. SQLiteDataFill reads the
 * rows with DbHelperSQL and marks every row as Added. It then picks a fixed select text by table
 * name and passes that text, the DataSet and the SQLite connection string to
 * DbHelperSQLite.ExecuteSqlUpte. It returns false when either the read or the write throws, and
 * true otherwise.
 */
using System;
using System.Linq;
using System.Data;
using Maticsoft.DBUtility;//SQL Helper
using System.Data.SQLite;


namespace LanvaTro
{
    /// <summary>
    /// 基础资料数据更新处理：
    /// 原有数据库中 使用非服装数据时会出错，造成复制过程中直接中止，
    /// 重新创建数据库即可掉处理，但数据丢失（暂时如此处理）
    /// 若想改善此问题 必须保证所有table的在sqlite中的字段必须与sqlsever中的数据库字段一致
    /// </summary>
    public class SQLiteFill
    {
        /// <summary>
        /// SQLite 数据填充
        /// </summary>
        /// <param name="sqlstr"></param>
        public static bool SQLiteDataFill(string sqlstr, string TablesName, string connectstr)
        {
            DataSet ds = new DataSet();
            string sqlInsert = "";
            try
            {
                // The second argument names the DataTable. Only Tables[0] is used below, so sqlstr
                // should return a single result set.
                ds = DbHelperSQL.Query(sqlstr, TablesName);
            }
            catch
            {
                return false;
            }
            // A zero-row result is not rejected; the loop is skipped and the write step still runs
            // with an empty table.
            int iCount = ds.Tables[0].Rows.Count;

            if (iCount < 0)
            {
                return false;
            }

            for (int IROWS = 0; IROWS < iCount; IROWS++)
            {
                // SetAdded changes a row's state from Unchanged to Added so the write step treats
                // every copied row as new. DataRow.SetAdded throws for a row in any other state,
                // and that exception is not caught here.
                ds.Tables[0].Rows[IROWS].SetAdded();
            }


            // Each column list has to match the SQLite table's columns for the copy to succeed.
            // Some cases read from a fixed table that differs from the key; for example,
            // "Belrator_Units" selects from Units and "Belrator_PriceType" selects from PriceType.
            // Other cases append TablesName.
            switch (TablesName)
            {
                //基础信息  
                case "SType":
                    sqlInsert = " Select TypeID_,Type,TypeName,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Address,Person,Tel,MoPhone,NamePy,Comment From " + TablesName;
                    break;
                case "AType":
                    sqlInsert = " Select STypeID_,TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment From " + TablesName;
                    break;
                case "Belrator_Units":
                    sqlInsert = " Select UnitID_,UserCode,FullName,Comment From Units;";
                    break;
                case "Belrator_PriceType":
                    sqlInsert = " Select PriceTypeID,PriceType,PriceName,Type,SaleOrBuy,FullName,Comment From PriceType;";
                    break;
                case "PType":
                    sqlInsert = " Select TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,BarCode,FullName,Standard,Type,Area,NamePy,UseLifeDay,PerMitNo, Unit1,ColorIdList,SizeIdList,Imagestr,Comment,ROWINDEX  From " + TablesName;
                    break;
                case "SIZE":
                    sqlInsert = " Select SizeID,SizeName,BarCode,SysRow,Comment From " + TablesName;
                    break;
                case "Color":
                    sqlInsert = " Select ColorID,ColorName,BarCode,SysRow,Comment From " + TablesName;
                    break;

                case "PTypeUnit":
                    sqlInsert = " Select PTypeID_,UnitID_,UnitNum,UnitName,UnitRate,RateType,IsDefault,Comment From PTypeUnit;";
                    break;
                case "PTypePrice":
                    sqlInsert = "Select PTypeID_,UnitID_,PriceType,Price,Comment From PTypePrice;";
                    break;

                case "PTypeBarCode":
                    sqlInsert = " Select PTypeID_,FullBarCode,ColorID,ColorBar,SizeID,SizeBar,UnitID_,SysRow,Comment From PTypeBarCode;";
                    break;
                case "BType":
                    sqlInsert = " Select STypeID_,TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,IsClient,Area,Tel,Person,MoPhone,PostCode,TaxNumber,BankAccount,BankName,Fax,Email,NamePy,PriceType,Comment, ROWINDEX,ARTotal,APTotal,ArApDate From " + TablesName;
                    break;

                case "Employee":
                    sqlInsert = " Select STypeID_,IsEmployee,TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,Tel,Area,Birthday,NamePy,Comment From " + TablesName;
                    break;
                case "Stock":
                    sqlInsert = " Select STypeID_,TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment From " + TablesName;
                    break;
                case "Department":
                    sqlInsert = " Select STypeID_,TypeID_,ParID,Leveal,Sonnum,Soncount,UserCode,FullName,NamePy,Comment From " + TablesName;
                    break;
                case "PriceTrack":
                    sqlInsert = " Select BTypeID_,PTypeID_,Ucode,CostPrice,SalePrice,BuyDiscount,SaleDiscount,BuyDate,SaleDate From PriceTrack;";
                    break;

                case "Belrator_User":
                    sqlInsert = " Select STypeID_,LoginId,LoginName,TypeID_,PassWord,SysID  From " + TablesName;
                    break;
                case "Belrator_LimitType":
                    sqlInsert = " Select Num,Sort,SortName,LimitType,LimitName,IsUsed,Comment From Belrator_LimitType;";
                    break;
                case "GoodsStocks":
                    sqlInsert = " Select KTypeID_,PTypeID_,Qty,Price,Total,ColorID,SizeID,InOutFactoryDate,GoodsNumber,ProduceDate,ValidDate,GoodsOrder From " + TablesName;
                    break;
                case "Belrator_Sysdata":
                    sqlInsert = " Select SysID,TypeClass,SysValues,TypeName,FullName,TypeValues,Comment,Say  From " + TablesName;
                    break;
                //单据信息
                case "Belrator_BillName":
                    sqlInsert = " Select SysID,BillType,BillTypeID,BillName,Type,TypeName,InOutType,Say,Comment From " + TablesName;
                    break;
                case "Belrator_SaleBuyTrack":
                    sqlInsert = " Select STypeID_,BTypeID_,PTypeID_,TrackType,TrackDate,UnitNum,UnitName,UnitRate,UnitQty,UnitPrice,Comment From " + TablesName;
                    break;
                case "SziePMMain":
                    sqlInsert = " Select PMID,PMCode,PMName,Qty,Comment From SziePMMain;";
                    break;
                case "SziePMDetail":
                    sqlInsert = " Select PMID,SizeID,Qty,Comment From SziePMDetail;";
                    break;
                //区域权限

                case "Belrator_PRight":
                    sqlInsert = "select Etypeid,RightID,RState from Belrator_PRight;";
                    break;
                case "Belrator_KRight":
                    sqlInsert = "select Etypeid,RightID,RState from Belrator_KRight;";
                    break;
                case "Belrator_BRight":
                    sqlInsert = "select Etypeid,RightID,RState from Belrator_BRight;";
                    break;
                case "Belrator_ARight":
                    sqlInsert = "select Etypeid,RightID,RState from Belrator_ARight;";
                    break;
                // A table name not listed leaves sqlInsert as the empty string, and that empty
                // text is still passed to the write call.
                default:
                    //其他信息
                    break;
            }

            try
            {
                // Any exception from the SQLite write is reduced to a false return, with no detail
                // kept.
                DbHelperSQLite.ExecuteSqlUpte(sqlInsert, ds, connectstr);
            }
            catch
            {
                return false;
            }

            return true;
        }
    }
}
