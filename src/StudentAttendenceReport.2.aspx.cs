using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;

using NsCAPDAL;
using NsCAPEncDec;

public partial class Academics_StudentAttendenceReport : System.Web.UI.Page
{
}
