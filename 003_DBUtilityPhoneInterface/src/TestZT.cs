/*
 * Looks up rows of the ZT table for the phone interface. It answers whether a ZTCode exists in a
 * row outside state 3, optionally tied to a given Virtual name, and lists the state-0 rows for one
 * Virtual name or for none. Each method builds its own query from quoted input and keeps no state.
 */
using System;
using System.Data;

using System.Data.SqlClient;
using System.Web;
using DBUtility.DBManager;


namespace DBUtility.PhoneInterface
{
   /// <summary>
   /// Every query in this class goes to the RalmevelSystemData database, whatever database the
   /// caller works in.
   /// </summary>
   public class TestZT
    {
       /// <summary>
       /// 转义SQL字符串中的单引号
       /// </summary>
       /// <param name="value"></param>
       /// <returns></returns>
       private static string SqlEscape(string value)
       {
           return Convert.ToString(value).Replace("'", "''");
       }

       /// <summary>
       /// ztcode是否存在于总单 是否waiting
       /// </summary>
       /// <param name="ZTCode"></param>
       /// <returns></returns>
       public bool GetList(string ZTCode)
       {
           bool sflag = false;
           DataTable dt = new DataTable();
           // Any matching row counts, so duplicate ZTCode rows still give true. Rows in state 3
           // are left out, and the 1=1 term does not change the result.
           string strsql=" Select *  From Belrator_ZT where 1=1 and  ZTCode='" + SqlEscape(ZTCode) + "' and state!='3'";
           dt = DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(strsql).Tables[0];
           if (dt.Rows.Count > 0)
           {
               sflag = true;
           }
           else
           {
               sflag = false;
           }
           return sflag;
       }

       /// <summary>
       /// 分总单里的虚拟 ztcode是否存在于总单 是否waiting
       /// </summary>
       /// <param name="ZTCode"></param>
       /// <returns></returns>
       public bool GetListvirytual(string ZTCode,string virtualname)
       {
           bool sflag = false;
           DataTable dt = new DataTable();
           // This is the same test as GetList, but both ZTCode and Virtual must match, so a code
           // stored only under another Virtual name gives false.
           string strsql = " Select *  From Belrator_ZT where 1=1 and  ZTCode='" + SqlEscape(ZTCode) + "'  and Virtual='" + SqlEscape(virtualname) + "'  and state!='3' ";
           dt = DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(strsql).Tables[0];
           if (dt.Rows.Count > 0)
           {
               sflag = true;
           }
           else
           {
               sflag = false;
           }
           return sflag;
       }

       /// <summary>
       /// 根据虚拟名获取data
       /// </summary>
       /// <param name="virtualname"></param>
       /// <returns></returns>
       public DataTable GetListvirtualData(string virtualname)
       {
           DataTable dt = new DataTable();
           // State 0 already meets the state!='3' condition. The full rows are returned, or an
           // empty table when nothing matches.
           string strsql = " Select  *  From Belrator_ZT  where 1=1 and State='0'  and Virtual='" + SqlEscape(virtualname) + "'  and state!='3' ";
           dt = DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(strsql).Tables[0];
           return dt;
       }

       /// <summary>
       /// 获取小包里未进虚拟包的货号
       /// </summary>
       /// <returns></returns>
       public DataTable GetListData( )
       {
           DataTable dt = new DataTable();
           // A row counts as outside any virtual group when Virtual is an empty string or NULL;
           // both forms are matched.
           string strsql = " Select  *  From Belrator_ZT  where 1=1 and State='0'  and (Virtual='' or Virtual is null ) and state!='3' ";
           dt = DBUtility.DBManager.SQLDBManger.getDbHelper("RalmevelSystemData").Query(strsql).Tables[0];
           return dt;
       }
    }
}
