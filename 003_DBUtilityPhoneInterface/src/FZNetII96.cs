/*
 * Declares no members, so it behaves as FZNetII93, including an InsertVipCard without
 * SaveMoneyvalidDate.
 */
using System.Data.SqlClient;
namespace DBUtility.PhoneInterface
{
    internal class FZNetII96 : FZNetII93
    {
    }
}
