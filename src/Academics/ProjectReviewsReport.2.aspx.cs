using System;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Academics_ProjectReviewsReport : System.Web.UI.Page
{
    db_operations dataaccess = new db_operations();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on first load keeps the user's selection across postbacks.
        if (!IsPostBack)
        {
            FillDepartments();
        }
    }

    /// <summary>
    /// Fills the department list once, skipping the 'ALL' branch so only real departments with dept
    /// 'E' appear.
    /// </summary>
    protected void FillDepartments()
    {
        ddlDepartments.DataSource = dataaccess.getdataset("select bid,bname from branch where dept='E' and bid!='ALL'");
        ddlDepartments.DataTextField = CommonConstants.DATA_FIELD_BNAME;
        ddlDepartments.DataValueField = CommonConstants.DATA_FIELD_BID;
        ddlDepartments.DataBind();
    }
}
