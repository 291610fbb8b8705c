/*
 * Queries and updates Belrator_ZT rows filtered by Virtual, State and EditionType='2', plus the
 * Belrator_VirtualZT list, quoting strings with the same quote-doubling EscapeSql as
 * Belrator_Data. State '0' marks the rows read by GetAllVirtual, GetAll, GetZT and GetYunVirtual,
 * and DelVirtualData takes a Virtual out of them by setting State to '3'. CreateVirtualTable,
 * DeleteVirtualTable and VirtualZt work on Belrator_VirtualZT on their own.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Maticsoft.DBUtility;
namespace LanvaTro
{
    /// <summary>
    /// 数据访问类:Belrator_ZT
    /// </summary>
    public class Belrator_zt
    {
        #region  BasicMethod

        private static string EscapeSql(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        public DataTable GetAllVirtual(string virtualname)
        {
            string sql = " SELECT *  FROM BELRATOR_ZT WHERE  state='0' and  EditionType='2' and Virtual='" + EscapeSql(virtualname) + "' ";

            DataTable dt2 = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt2;
        }


        public DataTable GetAll(string name)
        {
            // Builds the same filter as GetAllVirtual; the parentheses change nothing.
            string sql = " SELECT *  FROM BELRATOR_ZT WHERE  state='0' and  EditionType='2' and (Virtual='" + EscapeSql(name) + "'  ) ";

            DataTable dt2 = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt2;
        }


        public bool IfexistVirtual(string virtualname)
        {
            bool f = false;




            string sql = " SELECT COUNT(*) SHU FROM BELRATOR_ZT WHERE Virtual='" + EscapeSql(virtualname) + "' and  EditionType='2' ";
            DataTable dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            // True when no EditionType '2' row has this Virtual, whatever its State, and false
            // when one exists.
            if (dt.Rows[0][0].ToString() == "0")
            {
                f = true;
            }
            else
            {
                f = false;
            }

            return f;
        }

        public int GetZT(string virtualname)
        {
            string sql = "select count(*) num from Belrator_ZT where State='0' and  EditionType='2' and Virtual='" + EscapeSql(virtualname) + "'  ";
            int count = int.Parse(DbHelperSQL.QuerytestNew(sql).Tables[0].Rows[0][0].ToString());
            return count;

        }


        /// <summary>
        /// 生成虚综通
        /// </summary>
        public bool CreateVirtualTable(string SqlDatatBase, string ZTname, string EditionName)
        {
            // Delete and insert go in one batch, so each SqlDatatBase keeps a single row whose
            // names are replaced on every call; calling twice with the same SqlDatatBase leaves
            // only the second ZTname.
            string sql = string.Format(@"delete from Belrator_VirtualZT where SqlDatatBase ='{0}';insert into Belrator_VirtualZT(SqlDatatBase,ZTname,EditionName) values ('{0}','{1}','{2}')"
                , EscapeSql(SqlDatatBase), EscapeSql(ZTname), EscapeSql(EditionName));
            int n = DbHelperSQL.ExecuteSqltestNew(sql);
            if (n > 0)
                return true;
            else
                return false;
        }

        public bool DeleteVirtualTable()
        {
            // Empties Belrator_VirtualZT; returns false when it was already empty.
            string sql = string.Format(@"delete from Belrator_VirtualZT ");
            int n = DbHelperSQL.ExecuteSqltestNew(sql);
            if (n > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 删除虚综通
        /// </summary>
        public bool DelVirtualData(string virtualname)
        {

            // Keeps the rows but sets State to '3', so every State='0' query in this class stops
            // returning them.
            string sql = string.Format(@"update Belrator_ZT set state='3' where Virtual='{0}'"
                , EscapeSql(virtualname));
            int n = DbHelperSQL.ExecuteSqltestNew(sql);
            if (n > 0)
                return true;
            else
                return false;
        }
        /// <summary>
        /// 账套列表
        /// </summary>
        public DataTable VirtualZt()
        {
            DataTable dt = new DataTable();
            string sql = "select * from Belrator_VirtualZT";
            dt = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt;
        }





        public DataTable GetYunVirtual()
        {
            // Every active EditionType '2' row with a non-empty, non-NULL Virtual, across all
            // Virtual names.
            string sql = " SELECT *  FROM BELRATOR_ZT WHERE EditionType='2' and State='0' and (Virtual!='' and Virtual is not null)";

            DataTable dt2 = DbHelperSQL.QuerytestNew(sql).Tables[0];
            return dt2;
        }

        #endregion  BasicMethod
    }
}
