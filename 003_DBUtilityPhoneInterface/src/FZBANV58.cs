/*
 * Declares FZBANV58 as a subclass of FZBANV55 with only an empty public constructor, so all of its
 * behavior comes from the base class.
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
    class FZBANV58 : FZBANV55
    {
        public FZBANV58()
		{
		}
    }
}
