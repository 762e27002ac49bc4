using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.XPath;



using NsCAPDAL;
using NsCAPEncDec;

public partial class Academics_setexampaper : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected void Cancel(object sender, EventArgs e)
    {
    }
}
