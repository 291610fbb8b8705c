/*
 * Joins the TypeValues column of every row from the data layer's GetList into one comma-separated
 * string. The result is empty when there are no rows.
 */
using System.Data;


namespace BLL.Interface
{
    public class TestVersion
    {

        private readonly DBUtility.PhoneInterface.TestVersion dal = new DBUtility.PhoneInterface.TestVersion();

        public string GetList(string DbName)
        {
            string str = "";
            DataTable dt = dal.GetList(DbName).Copy();
            int Rows = dt.Rows.Count;
            for (int i = 0; i < Rows; i++)
            {
                str = str + "," + dt.Rows[i]["TypeValues"].ToString();
            }
            
            if (str.Length > 0)
            {
                
                // The loop puts a comma before every value, so dropping the first character turns
                // rows a, b, c into "a,b,c".
                str = str.Substring(1);
            }
            return str;

        }


    }
}
