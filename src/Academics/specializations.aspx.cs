/*
 * Maintains which specializations each branch of a course offers, as well as the master list of
 * specializations. Postbacks drive the mapping: the chosen course fills ddlBranch, and Branch
 * Information copies the branches into ddlUp and loads the offered specializations (lbUp) and the
 * rest (lbDown). New and Modify enable editing, Up and Down move the selected items, Save stores
 * all of lbUp's values, and Delete stores an empty list. The master list is shown and edited
 * through the Ajax methods ShowSpecializations and SaveSpecialization, in a popup opened by a
 * startup script.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class Academics_specializations : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_specializations));
        if (!IsPostBack)
        {
            // After binding, the first course is selected, and btnFill_Click is called directly so
            // its branches load on the first view.
            ddlCourse.DataSource = new CAPAdminDAL().GetCourses(true).Tables[0];
            ddlCourse.DataTextField = "coursename";
            ddlCourse.DataValueField = "courseid";
            ddlCourse.DataBind();
            btnFill_Click(sender, e);
        }
    }

    // The mapping form: a branch (ddlUp) with the specializations it offers (lbUp) and the others (lbDown)

    protected void btnFill_Click(object sender, EventArgs e)
    {
        // If the course list is empty, SelectedValue is an empty string and int.Parse throws a
        // FormatException.
        ddlBranch.DataSource = new CAPAdminDAL().GetBranches(int.Parse(ddlCourse.SelectedValue)).Tables[0];
        ddlBranch.DataTextField = "branchname";
        ddlBranch.DataValueField = "branchid";
        ddlBranch.DataBind();
        // Hides the mapping rows because they belonged to the branch list that was just replaced.
        trUp.Visible = trDown.Visible = false;
    }

    protected void btnBranchInformation_Click(object sender, EventArgs e)
    {
        ddlUp.Items.Clear();
        // ddlUp gets new ListItem copies, so changing its selection does not change ddlBranch.
        foreach (ListItem branch in ddlBranch.Items)
            ddlUp.Items.Add(new ListItem(branch.Text, branch.Value));
        ddlUp.SelectedValue = ddlBranch.SelectedValue;
        FillMapping(false);
    }

    void FillMapping(bool editable)
    {
        // Table 0 holds the specializations the branch offers and fills lbUp; table 1 holds the
        // others and fills lbDown.
        DataSet ds = new CAPAdminDAL().GetBranchSpecializations(int.Parse(ddlUp.SelectedValue));
        FillList(lbUp, ds.Tables[0]);
        FillList(lbDown, ds.Tables[1]);
        SetEditable(editable);
        trUp.Visible = trDown.Visible = true;
    }

    static void FillList(ListBox list, DataTable dt)
    {
        list.DataSource = dt;
        list.DataTextField = "specialization";
        // Each item's value is serialno, which btnSave_Click parses as an int.
        list.DataValueField = "serialno";
        list.DataBind();
    }

    void SetEditable(bool editable)
    {
        // The lists and buttons are enabled only while editing, and ddlUp is locked then so the
        // branch cannot change during an edit.
        lbUp.Enabled = lbDown.Enabled = btnUp.Enabled = btnDown.Enabled = btnSave.Enabled = editable;
        ddlUp.Enabled = !editable;
    }

    static void MoveSelected(ListBox from, ListBox to)
    {
        // ToList takes a snapshot first, because removing items from the collection while looping
        // over it would throw an InvalidOperationException.
        foreach (ListItem item in from.Items.Cast<ListItem>().Where(i => i.Selected).ToList())
        {
            from.Items.Remove(item);
            // Clears the selection so moved items do not arrive already selected in the target
            // list.
            item.Selected = false;
            to.Items.Add(item);
        }
    }

    protected void btnUp_Click(object sender, EventArgs e)
    {
        MoveSelected(lbDown, lbUp);
    }

    protected void btnDown_Click(object sender, EventArgs e)
    {
        MoveSelected(lbUp, lbDown);
    }

    /// <summary>
    /// Loads the current mapping and then moves every offered item down, so a new mapping starts
    /// with an empty offered list.
    /// </summary>
    protected void btnNew_Click(object sender, EventArgs e)
    {
        FillMapping(true);
        foreach (ListItem item in lbUp.Items)
            item.Selected = true;
        MoveSelected(lbUp, lbDown);
    }

    protected void btnModify_Click(object sender, EventArgs e)
    {
        FillMapping(true);
    }

    protected void btnCancel_Click(object sender, EventArgs e)
    {
        FillMapping(false);
    }

    protected void btnSave_Click(object sender, EventArgs e)
    {
        // Saves every item in lbUp, selected or not, and shows the string the DAL returns before
        // reloading in read-only mode.
        lblMessage.Text = new CAPAdminDAL().SaveBranchSpecializations(int.Parse(ddlUp.SelectedValue), lbUp.Items.Cast<ListItem>().Select(i => int.Parse(i.Value)).ToArray());
        FillMapping(false);
    }

    protected void btnDelete_Click(object sender, EventArgs e)
    {
        // Saves an empty array for the branch, leaving it with no offered specializations in the
        // stored mapping.
        lblMessage.Text = new CAPAdminDAL().SaveBranchSpecializations(int.Parse(ddlUp.SelectedValue), new int[0]);
        FillMapping(false);
    }

    protected void btnPreview_Click(object sender, EventArgs e)
    {
        StringBuilder sb = new StringBuilder("<table class='popupTable' id='tblPreview' cellspacing='0' cellpadding='2'><tr class='gvHeaderStyle'><td>Branch</td><td>Specialization</td></tr>");
        // The preview covers every branch of the selected course, not only the branch in ddlUp.
        foreach (DataRow dr in new CAPAdminDAL().GetCourseSpecializations(int.Parse(ddlCourse.SelectedValue)).Rows)
            sb.Append("<tr><td>" + HttpUtility.HtmlEncode(dr["branchname"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["specialization"].ToString()) + "</td></tr>");
        divPreview.InnerHtml = sb.Append("</table>").ToString();
    }

    protected void btnSpecializations_Click(object sender, EventArgs e)
    {
        trUp.Visible = trDown.Visible = false;
        // The startup script runs once the postback page has rendered and opens the
        // specializations popup on the client.
        ClientScript.RegisterStartupScript(GetType(), "specializations", "_showSpecializations();", true);
    }

    protected void btnExit_Click(object sender, EventArgs e)
    {
        Response.Redirect("~/Default.aspx");
    }

    [Ajax.AjaxMethod]
    public string ShowSpecializations(bool allowNew, bool allowEdit, bool allowDelete)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();

        DataTable dtSpecialization = objAdmin.GetSpecializations();

        sb.Append("<table width='80%' class='popupTable' cellpadding='2' cellspacing='0' id='tblData'>");
        sb.Append("<tr class='gvHeaderStyle'>");
        sb.Append("<td>Sl.No</td>");
        sb.Append("<td align='left'>Specialization</td>");
        sb.Append("<td></td>");
        sb.Append("<td></td>");
        sb.Append("</tr>");
        int i = 1;
        foreach (DataRow dr in dtSpecialization.Rows)
        {
            // The row's name attribute carries serialno, so the client edit and delete handlers
            // can tell which record the row holds.
            sb.Append("<tr name='" + dr["serialno"].ToString() + "'>");
            sb.Append("<td>" + i + "</td>");
            sb.Append("<td title='" + HttpUtility.HtmlAttributeEncode(dr["specialization"].ToString()) + "' align='left'>" + HttpUtility.HtmlEncode(dr["specialization"].ToString()) + "</td>");
            // The flags only control whether the action links appear; each row keeps four cells so
            // the columns stay aligned.
            sb.Append("<td>"); if (allowEdit) sb.Append("<span class='spanLink' onclick=\"onSpeEditClick(this)\">Edit</span>"); sb.Append("</td>");
            sb.Append("<td>"); if (allowDelete) sb.Append("<span class='spanLink' onclick=\"onSpeSaveClick(this,'D')\" >Delete</span>"); sb.Append("</td>");
            sb.Append("</tr>");
            i++;
        }
        if (allowNew)
        {
            sb.Append("<tr>");
            sb.Append("<td align='left' colspan='4'>");
            sb.Append("<span class='spanLink' onclick='onSpeNewClick(this)'>New Specialization</span>");
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        sb.Append("</table>");

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveSpecialization(string mode, int serialNo, string specialization)
    {
        objAdmin = new CAPAdminDAL();

        // Char.Parse throws unless mode is exactly one character. The delete link, for example,
        // sends D.
        return objAdmin.InsertUpdateSpecialization(Char.Parse(mode), serialNo, specialization);
    }
}
