/*
 * Declares FZMYDPV1_0 as a subclass of FZPJ59 with only an empty public constructor, so it reuses
 * all of the base class's behavior.
 */
using Newtonsoft.Json;
using System.Web.UI;
using System.Web;
using System.Web.Security;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DBUtility;
using System.Data.SqlClient;
using System.Data.OleDb;
using Newtonsoft.Json.Linq;
using Model.JsonClass;
using DBUtility.DBManager;
namespace DBUtility.PhoneInterface
{
    class FZMYDPV1_0:FZPJ59
    {
        public FZMYDPV1_0()
        {
        }
    }
}
