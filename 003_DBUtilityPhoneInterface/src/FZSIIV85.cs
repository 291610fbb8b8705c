/*
 * Subclass of FZSIIV80 that overrides nothing and inherits all its behaviour.
 */
using DBUtility.DBManager;
using System.Data.SqlClient;

namespace DBUtility.PhoneInterface
{
    class FZSIIV85 : FZSIIV80
    {
        #region IPhoneInterface
  
        #endregion
    }
}
