/*
 * Passes the database name to the data-layer GetDBtime and returns its GetTimes string unchanged.
 */
namespace BLL.Interface
{
    public  class GetDBtime
    {

        private readonly DBUtility.PhoneInterface.GetDBtime dal = new DBUtility.PhoneInterface.GetDBtime();

        public string GetTimes(string DbName)
        {
            return dal.GetTimes(DbName);
        }
 
    }
}
