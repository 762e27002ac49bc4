/*
 * On first load, puts the shared report heading built for "CIRCULAR" into divHead; postbacks leave
 * it unchanged.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

public partial class Academics_circularprint : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!(IsPostBack))
        {
            divHead.InnerHtml = General.ReportHead("CIRCULAR");
        }
    }
}
