using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Academics_feedbackquestions : System.Web.UI.Page
{
    db_operations dataaccess = new db_operations();

    protected void Page_Load(object sender, EventArgs e)
    {
        // Rebinding on postback would reset the chosen category, so it binds once.
        if (!Page.IsPostBack)
        {
            FillCategory();
        }
    }

    /// <summary>
    /// Binds only active categories, sorted by name; the value is the category id.
    /// </summary>
    public void FillCategory()
    {
        ddlCategory.DataSource = dataaccess.getdataset("select id,cat from feedback_category where active=1 order by cat");
        ddlCategory.DataTextField = "cat";
        ddlCategory.DataValueField = "id";
        ddlCategory.DataBind();
    }
}
