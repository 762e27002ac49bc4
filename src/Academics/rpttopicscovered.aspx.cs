/*
 * Shows the topics covered for a chosen subject. On the first request, and only when
 * Session["UserCode"] is set, Page_Load fills divSubjects with a dropdown of that user's subjects.
 * Each option stores SubjectId in its id, EmployeeId in its value and EmployeeName in its title,
 * and choosing one calls the client function _showTopics. The ShowCoveredTopics Ajax method takes
 * the employee, subject and section ids and returns a table of units, dates, periods and topics,
 * or a message if the session has expired.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using System.Text;
using Ajax;

using NsCAPDAL;

public partial class Academics_rpttopicscovered : System.Web.UI.Page
{
    #region Declarations

    CAPAdminDAL objAdmin;

    #endregion 

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_rpttopicscovered));
        if (!IsPostBack)
        {
            // Without a user code nothing is written, and divSubjects keeps its markup content.
            if (Session["UserCode"] != null)
            {
                StringBuilder sb = new StringBuilder();
                string empCode = Session["UserCode"].ToString();

                // title starts at 1 and goes to the data layer by ref, so the data layer may
                // change it. The final value is written into the select's title attribute for
                // client script to read.
                int title = 1;
                objAdmin = new CAPAdminDAL();
                DataTable dtCourses = objAdmin.ShowStudentSubjects(empCode, ref title);

                if (dtCourses != null && dtCourses.Rows.Count > 0)
                {
                    sb.Append("<select onchange='_showTopics(this)' title='" + title + "'>");
                    // The placeholder option has value 0, so a client handler can tell "no subject
                    // chosen" apart from a real EmployeeId.
                    sb.Append("<option value='0'>-Select Subject-</option>");
                    foreach (DataRow drCourse in dtCourses.Rows)
                    {
                        sb.Append("<option id='" + drCourse["SubjectId"].ToString());

                        sb.Append("' value='" + drCourse["EmployeeId"].ToString());
                        sb.Append("' title='" + drCourse["EmployeeName"].ToString() + "'>");
                        sb.Append(drCourse["SubjectName"].ToString());
                        sb.Append("</option>");
                    }
                    sb.Append("</select>");
                }
                else
                {
                    // When there are no subjects, a disabled placeholder keeps the layout the
                    // same.
                    sb.Append("<select disabled='disabled'><option>-Select Subject-</option></select>");
                }
                divSubjects.InnerHtml = sb.ToString();
            }   
        }
    }

    /// <summary>
    /// Read access lets this Ajax call see the session, which the user-code check below needs.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowCoveredTopics(int employeeId, int subjectId, int sectionId)
    {
        StringBuilder sb = new StringBuilder();
        if (HttpContext.Current.Session["UserCode"] == null)
            return "<span class='style24'>Sorry, session expired</span>";
        CAPEmpDAL objEmp = new CAPEmpDAL();
        DataTable dtData = objEmp.getUnitsCovered(employeeId, subjectId, sectionId);
        // A null or empty table gives an empty string, so the browser gets nothing to show rather
        // than a message.
        if (dtData != null)
        {
            if (dtData.Rows.Count > 0)
            {
                sb.Append("<center><div id='tblReport' style='background-color:White'>");
                sb.Append("<table width='95%'  cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='reportHeading2WithBackground'><td colspan='6'  align='left'>TOPICS COVERED</td></tr>");
                sb.Append("<tr align='left' class='reportHeading2WithBackground'>");
                sb.Append("<td class='cellBorder'>Sl.No</td>");
                sb.Append("<td class='cellBorder'>Unit.No</td><td class='cellBorder'>Date</td>");
                sb.Append("<td class='cellBorder'>No.of<br/>Periods</td><td class='cellBorder'>Topics</td></tr>");

                int slNo = 1;
                foreach (DataRow dr in dtData.Rows)
                {
                    sb.Append("<tr align='left'><td align='center' class='cellBorder'>" + slNo + "</td>");
                    sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Unit"].ToString()) + "</td><td class='cellBorder'>" + dr["DateOfTeach"].ToString() + "</td>");

                    sb.Append("<td class='cellBorder' align='center'>" + (dr["NoOfPeriods"]!=DBNull.Value ? dr["NoOfPeriods"].ToString() : "") + "</td>");
                    // The trailing &nbsp; keeps the cell from collapsing when Topics is empty.
                    sb.Append("<td class='cellBorder'>" + HttpUtility.HtmlEncode(dr["Topics"].ToString()) + "&nbsp;</td>");
                    sb.Append("</tr>");
                    slNo++;
                }
                // A blank spacer row goes after the data before the table closes.
                sb.Append("<tr><td colspan='6'>&nbsp;</td></tr>");
                sb.Append("</table>");
                sb.Append("</div></center>");
            }
        }
        return sb.ToString();
    }

    #endregion 
}
