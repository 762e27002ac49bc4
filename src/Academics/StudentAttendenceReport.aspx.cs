/*
 * Registers the page for Ajax calls and, on every load including postbacks, sets the master body's
 * onload to getAttendenceReport() so the report is requested from the browser.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Xml.XPath;
using NsCAPDAL;
using System.Web.SessionState;

public partial class Academics_StudentAttendenceReport : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_StudentAttendenceReport));


        HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
        body.Attributes.Add("onload", "getAttendenceReport()");
    }
}
