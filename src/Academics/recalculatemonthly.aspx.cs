/*
 * Lets client script recalculate a class's monthly attendance. Page_Load registers the type for
 * Ajax and, on first load, fills ddlYear. MonthAttendanceCalculation passes course, branch,
 * semester, section, month and year to the data layer and returns its string.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Ajax;
using NsCAPDAL;

public partial class Academics_recalculatemonthly : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_recalculatemonthly));
        if (!(IsPostBack))
        {
            HtmlGenericControl objBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
            // The placeholder "Year" carries -1, followed by the current year Y in Indian time and
            // then Y-1.
            ddlYear.Items.Add(new ListItem("Year", "-1"));
            int year = General.ConvertUTCTimeToIndianTime().Year;
            ddlYear.Items.Add(new ListItem(year.ToString(), year.ToString()));
            year--;
            ddlYear.Items.Add(new ListItem(year.ToString(), year.ToString()));
        }
    }

    /// <summary>
    /// Needs no session and creates its own data-layer object per call.
    /// </summary>
    [AjaxMethod()]
    public string MonthAttendanceCalculation(int courseId, int branchId, int semesterId, int section, string month, int year)
    {
        CAPAdminDAL objAdmin = new NsCAPDAL.CAPAdminDAL();
        return objAdmin.RecalculateMonthlyAttendance(courseId, branchId, semesterId, section, month, year);
    }
}
