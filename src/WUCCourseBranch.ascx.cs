/*
 * Binds the course drop-down from CAPAdminDAL on the first request only, then binds the branch
 * drop-down to the selected course's branches, calling the change handler itself so both lists
 * match before any postback.
 */
using System;
using NsCAPDAL;

/// <summary>
/// A course list and the chosen course's branches
/// </summary>
public partial class WUCCourseBranch : System.Web.UI.UserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            ddlCourse.DataSource = new CAPAdminDAL().GetCourses(true).Tables[0];
            ddlCourse.DataTextField = "coursename";
            ddlCourse.DataValueField = "courseid";
            ddlCourse.DataBind();
            ddlCourse_SelectedIndexChanged(sender, e);
        }
    }

    protected void ddlCourse_SelectedIndexChanged(object sender, EventArgs e)
    {
        // With no courses listed SelectedValue is "", so the branch list is given null and
        // int.Parse never sees the empty string, which would throw.
        ddlBranch.DataSource = ddlCourse.SelectedValue == "" ? null : new CAPAdminDAL().GetBranches(int.Parse(ddlCourse.SelectedValue)).Tables[0];
        ddlBranch.DataTextField = "branchname";
        ddlBranch.DataValueField = "branchid";
        ddlBranch.DataBind();
    }
}
