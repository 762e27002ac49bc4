/*
 * Lets a logged-in student list assignments and submit a response to one, with the browser page
 * calling the two methods through the Ajax library. On the first load, the page makes the master
 * page's body run the client function _onBodyLoad. showAssignments reads the student's code from
 * Session["UserCode"], loads the assignments for that code from CAPAdminDAL and returns them as an
 * HTML table string. In that table, each row's radio button passes the row's ID to the client
 * function selectAssignment. submitAssignment sends the chosen assignment number, remarks and file
 * name to SaveStudentsResponse under the same session code.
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

public partial class Academics_StudentAssignments : System.Web.UI.Page
{
    /// <summary>
    /// Holds a CAPAdminDAL that each Ajax method creates anew before using it.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the client proxy script is always written
        // into the page.
        Utility.RegisterTypeForAjax(typeof(Academics_StudentAssignments));

        if (!IsPostBack)
        {
            // If the master page has no MasterBody control, FindControl returns null and no onload
            // handler is attached.
            HtmlGenericControl _hgMenu = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            if (_hgMenu != null)
            {
                _hgMenu.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Read access to the session is needed here; without it the method could not see
    /// Session["UserCode"].
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string showAssignments()
    {
        StringBuilder sb = new StringBuilder();
        if (Session["UserCode"] != null)
        {
            objAdmin = new CAPAdminDAL();
            string roll = Convert.ToString(Session["UserCode"]);
            DataTable dt = objAdmin.showAssignmentsForStudent(roll);
            if (dt != null && dt.Rows.Count > 0)
            {
                int serialNo = 1;
                // DateTime.Today has a midnight time part, and every due date is compared against
                // it.
                DateTime today = DateTime.Today;
                sb.Append("<div style='width:1000px;overflow-x:scroll'>");
                sb.Append("<table width='95%' id = 'tblAssignments' cellpadding='2' cellspacing='0' class='popupTable' >");
                sb.Append("<tr class = 'gvHeaderStyle'>");
                sb.Append("<td></td>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td>Subject</td>");
                sb.Append("<td>Date</td>");
                sb.Append("<td colspan='2'>Assignment</td>");
                sb.Append("<td>Attachments</td>");
                sb.Append("<td>Due Date</td>");
                sb.Append("</tr>");

                DateTime dueDate;
                string color;
                foreach (DataRow dr in dt.Rows)
                {
                    // DueDate is parsed from its string form, so a value that does not parse
                    // throws and no table is returned.
                    dueDate = Convert.ToDateTime(dr["DueDate"].ToString());
                    sb.Append("<tr>");
                    // All radios share the name rdb, so the student can select only one row at a
                    // time.
                    sb.Append("<td align='center'><input type = 'radio' name = 'rdb' onclick = 'selectAssignment(" + dr["ID"].ToString() + ")' /></td>");
                    sb.Append("<td>" + serialNo + "</td>");
                    sb.Append("<td>" + HttpUtility.HtmlEncode(dr["SubjectName"].ToString()) + "</td>");
                    sb.Append("<td>" + Convert.ToDateTime(dr["Date"].ToString()).ToShortDateString() + "</td>");
                    sb.Append("<td colspan = '2'>" + HttpUtility.HtmlEncode(dr["Assignment"].ToString()) + "</td>");
                    // An empty Attachments value shows the text "No Attachments"; otherwise the
                    // file is linked from the Assignments folder.
                    if (!dr["Attachments"].ToString().Equals(""))
                        sb.Append("<td><div class='downloadimage'><a href='Assignments/" + dr["Attachments"].ToString() + "' target='_blank'></a></div></td>");
                    else
                        sb.Append("<td>No Attachments</td>");

                    // Color by due date: a date before today is red, today at midnight is blue,
                    // and a later date is black. A due date today with a nonzero time part
                    // compares as later, so it shows black.
                    if (DateTime.Compare(dueDate, today) < 0)
                        color = "red";
                    else if (DateTime.Compare(dueDate, today) == 0)
                        color = "blue";
                    else
                        color = "black";

                    sb.Append("<td style = 'color:" + color + "' >" + dueDate.ToShortDateString() + "</td>");
                    sb.Append("</tr>");
                    serialNo++;
                }
                sb.Append("</table></div><br/>");
                sb.Append("<center><div>Click &nbsp;<span class = 'spanLink' style = 'color:red' onclick = 'submitAssignment()'>here</span>&nbsp; to submit an assignment</div></center>");
            }
            else
                sb.Append("<span class = 'style24'> No Pending Assignments...</span>");
        }
        else
            sb.Append("<span class = 'style24'> Sorry. Session expired. Please login again.</span>");

        return sb.ToString();
    }

    /// <summary>
    /// Returns SaveStudentsResponse's string unchanged, or a session-expired message when there is
    /// no UserCode.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string submitAssignment(int anumber, string remarks, string filename)
    {
        string result = "";
        if (Session["UserCode"] != null)
        {
            objAdmin = new CAPAdminDAL();
            string roll = Convert.ToString(Session["UserCode"]);
            // The DAL takes the file name before the remarks, which is the reverse of this
            // method's parameter order.
            result = objAdmin.SaveStudentsResponse(anumber, roll, filename, remarks);
        }
        else
            result = "Sorry. Session expired. Please login again.";

        return result;
    }
}
