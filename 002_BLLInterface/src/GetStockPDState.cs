/*
 * Chooses the BasePhoneInterface by EditionName and returns its StockPDState result for DbName,
 * KTypeID_ and Time unchanged.
 */
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class GetStockPDState
    {
        public bool StockPDState(string DbName, string EditionName,string KTypeID_, string Time)
        {
           
            BasePhoneInterface _BasePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return _BasePhoneInterface.StockPDState(DbName, KTypeID_, Time);
               
        }
    }
}
