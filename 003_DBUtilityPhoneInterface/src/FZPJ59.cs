/*
 * Declares FZPJ59, which adds nothing and uses FZPJ58's behaviour unchanged.
 */
using System.Data.SqlClient;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
   internal class FZPJ59:FZPJ58
    {
    }
}
