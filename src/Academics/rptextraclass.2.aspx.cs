using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;

using NsCAPDAL;

public partial class Academics_rptextraclass : System.Web.UI.Page
{
    #region Declarations

    CAPAdminDAL objAdmin;

    #endregion

    #region Page Events
    protected void Page_Load(object sender,EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_rptextraclass));
    }

    #endregion 
}
