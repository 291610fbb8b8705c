/*
 * Builds a new DataTable with the source's columns, holding only the rows from begin up to end,
 * with end excluded.
 */
using DBUtility.PhoneInterface;
using System.Data;
using CuidOcx;
using System.Web;
namespace BLL.Interface
{
    public class BaseInterfaceBLL
    {
        public DataTable getTable(System.Data.DataTable dt, int begin, int end)
        {

            // Copy then Clear keeps the column schema without the rows; an index outside the
            // source rows throws.
            DataTable table = dt.Copy();
            table.Rows.Clear();

            for (int i = begin; i < end; i++)
            {
                table.ImportRow(dt.Rows[i]);
            }
            return table;


        }
    }
}
