/*
 * Manages feedback questions by category. Server code fills the page's controls, and Ajax calls
 * read and edit the question list. On the first load, the category drop-down is bound and wired to
 * the client function _fillQuestions, and the body's onload is set to _onBodyLoad. FillQuestions
 * returns an HTML table of one category's questions, with edit and delete icons that call client
 * functions with the question id. SaveQuestion and DeleteQuestion pass edits to the data layer and
 * return its string result.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using NsCAPDAL;

public partial class Academics_feedbackquestions : System.Web.UI.Page
{
    db_operations dataaccess = new db_operations();
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (!Page.IsPostBack)
        {
            // This binds categories from feedback_category. The block below binds ddlCategory
            // again from GetFeedbackCategories, and that later DataBind decides the items shown.
            FillCategory();
        }
        // Registration runs on every request so the client script can call the AjaxMethod members.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_feedbackquestions));
        if (!IsPostBack)
        {
            // The onload handler is added only when the master page exposes a MasterBody control.
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");

            if (bodyMaster != null)
            {
                bodyMaster.Attributes.Add("onload", "_onBodyLoad()");
            }

            //=== Retrieve data from database ===
            objAdmin = new CAPAdminDAL();
            DataTable dtCategory = objAdmin.GetFeedbackCategories();
            // A placeholder with id 0 is inserted at index 0 so it appears as the first item.
            DataRow drNew = dtCategory.NewRow();
            drNew["CategoryId"] = 0;
            drNew["CategoryDescription"] = "-Select Category-";
            dtCategory.Rows.InsertAt(drNew, 0);
            //=== Bind to dwl ====
            ddlCategory.DataTextField = "CategoryDescription";
            ddlCategory.DataValueField = "CategoryId";
            ddlCategory.DataSource = dtCategory;
            ddlCategory.DataBind();

            ddlCategory.Attributes.Add("onchange", "_fillQuestions(this)");
        }
    }


    public void FillCategory()
    {
        ddlCategory.DataSource = dataaccess.getdataset("select id,cat from feedback_category where active=1 order by cat");
        ddlCategory.DataTextField = "cat";
        ddlCategory.DataValueField = "id";
        ddlCategory.DataBind();
    }

    [Ajax.AjaxMethod()]
    public string FillQuestions(bool AllowEdit, bool AllowDelete, int categoryId)
    {
        System.Text.StringBuilder soHtml = new System.Text.StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtQuestions = objAdmin.GetFeedbackQuestions(categoryId);
        // A null table from the data layer yields the error message. An empty table yields a table
        // with only the header row.
        if (dtQuestions != null)
        {
            soHtml.Append("<table width='90%' class='popupTable' cellspacing='0' cellpadding='4' id='tblQuestions'>");
            soHtml.Append("<tr class='gvHeaderStyle'><td style='width:5%'>Sl.No</td><td align='left'>Question</td><td></td><td></td><td></td>");
            int Srlno = 1;
            foreach (DataRow drRow in dtQuestions.Rows)
            {
                soHtml.Append("<tr><td>" + Srlno + "</td><td align='left'>" + HttpUtility.HtmlEncode(drRow["Question"].ToString()) + "</td>");
                // The question text is JavaScript-string-encoded and then attribute-encoded so it
                // fits inside a quoted argument in the onclick attribute. The status is lowercased
                // because a bool prints as "True"/"False", while the script expects true/false.
                soHtml.Append("<td><div class='editimage' title='edit' onclick=\"_onEditClick(" + drRow["QuestionId"].ToString()+",'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(drRow["Question"].ToString())) + "'," + drRow["activestatus"].ToString().ToLower() + ")\" style='display:" + (AllowEdit ? "block" : "none") + "'></div></td>");
                soHtml.Append("<td><div class='" + (Convert.ToBoolean(drRow["activestatus"]) ? "tickimage" : "crossimage" ) + "'></div></td>");
                // AllowDelete false only hides the icon with display:none; the markup and its
                // handler are still emitted.
                soHtml.Append("<td><div class='deleteimage' title='delete' onclick='_onDeleteClick(" + drRow["QuestionId"].ToString() + ")' style='display:" + (AllowDelete ? "block" : "none") + "'></div></td>");
                soHtml.Append("</tr>");
                Srlno++;
            }
            soHtml.Append("</table>");
        }
        else
        {
            soHtml.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return soHtml.ToString();
    }

    [Ajax.AjaxMethod()]
    public string SaveQuestion(int QuestionId,string Question,int categoryId, bool activestatus)
    {
        objAdmin = new CAPAdminDAL();
        // Each Ajax method creates its own CAPAdminDAL instead of relying on the one set in
        // Page_Load.
        return objAdmin.InsertUpdateFeedbackQuestion(QuestionId,Question,categoryId, activestatus);
    }

    [Ajax.AjaxMethod()]
    public string DeleteQuestion(int QuestionId)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteFeedbackQuestion(QuestionId);
    }
}
