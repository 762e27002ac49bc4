/*
 * Builds the activities feedback report for one exam as HTML returned to the browser. On the first
 * request, Page_Load registers the Ajax methods and makes the ddlExam dropdown call the client
 * function _showReport when its value changes. ShowReport loads the rows for the exam id and wraps
 * them in a report heading, numbered rows and utility buttons.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;
using Ajax;

using NsCAPDAL;

public partial class Academics_rptfbactivity : System.Web.UI.Page
{
    #region Declarations

    CAPAdminDAL objAdmin;

    #endregion

    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_rptfbactivity));

        if (!IsPostBack)
        {
            ddlExam.Attributes.Add("onchange","_showReport(this)");
        }
    }

    #endregion

    #region AjaxMethods

    [AjaxMethod]
    public string ShowReport(int examId)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();
        DataTable dtReport = objAdmin.GetGeneralActivityFeedbackReport(examId);

        // Only a null table counts as a database error; an empty table still produces the heading
        // and buttons with no data rows.
        if (dtReport != null)
        {
            sb.Append("<div id='tblReport' style='background-color:White'>");
            sb.Append("<table width='95%' cellspacing='0' cellpadding='2' border='0'>");
            sb.Append("<tr><td colspan='4'>" + General.ReportHead("ACTIVITIES FEEDBACK REPORT") + "</td></tr>");

            sb.Append("<tr class='reportHeading2WithBackground'><td>Sl.No</td><td align='left'>Activity</td><td>No.Of.Students</td><td>Total Points</td></tr>");

            // The serial number starts at 1 and goes up once per row, so the third activity is
            // shown as 3.
            int i=1;
            foreach (DataRow dr in dtReport.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td class='cellBorder'>" + i + "</td>");
                sb.Append("<td class='cellBorder' align='left'>" + dr["Particulars"].ToString() + "</td>");
                sb.Append("<td class='cellBorder'>" + dr["NoOfStudents"].ToString() + "</td>");
                sb.Append("<td class='cellBorder'>" + dr["TotalPoints"].ToString() + "</td>");
                sb.Append("</tr>");
                i++;
            }
            sb.Append("</table>");
            sb.Append("</div>");

            // The script passed in clears #divReport and then calls ResizeIFrame.
            sb.Append("<br/>" + General.AppendUtilityButtons(true,"$('#divReport').html('');ResizeIFrame()"));
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sb.ToString();
    }

    #endregion 
}
