/*
 * Builds the screen where the logged-in employee picks classes on a date and proposes a substitute
 * faculty for each. Page_Load registers the page with the Ajax library so client script can call
 * the three AjaxMethod members directly. showClasses returns a ready-made HTML table of the
 * session user's classes, with department and staff dropdowns rendered to strings. showStaff
 * returns a staff table for one department. saveSubstitutes joins the selected periods, employees
 * and subjects into comma lists for the data layer. showClasses and saveSubstitutes both depend on
 * Session["UserId"] and return a message instead of working when it is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using System.Web.Configuration;
using System.Data;
using Ajax;
using System.IO;
using System.Text;
using NsCAPDAL;

public partial class Employee_applyLeave : System.Web.UI.Page
{
    /// <summary>
    /// Each Ajax method assigns a new instance here before using it, so no data-layer state carries
    /// over from one call to the next.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the client proxies for the AjaxMethod
        // members are always registered.
        Utility.RegisterTypeForAjax(typeof(Employee_applyLeave));
        if (!(IsPostBack))
        {
            // The master page may not expose MasterBody, hence the null check before wiring the
            // body onload handler.
            HtmlGenericControl objBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    /// <summary>
    /// Read access is what lets this method see Session["UserId"]; without it the session would not
    /// be available.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string showClasses(string date)
    {
        StringBuilder strbldr = new StringBuilder();
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        if (Session["UserId"] != null)
        {
            int empId = Convert.ToInt32(Session["UserId"]);
            // The three trailing empty strings leave the data layer's extra filters blank, so only
            // employee and date select the classes.
            DataTable dtClasses = objAdmin.getClasses(empId, date, "", "", "");
            if (dtClasses != null && dtClasses.Rows.Count > 0)
            {
                strbldr.Append("<div id = 'divClasses' style='background-color:White;overflow-x:scroll;'>");
                strbldr.Append("<table id = 'tblClasses' cellpadding='2' style='background-color:White;'>");
                // The date comes from the client and is echoed into HTML, so it is encoded here.
                strbldr.Append("<tr><td class = 'style24' colspan = '10'>Details of Class work on &nbsp;" + HttpUtility.HtmlEncode(date) + "</td></tr>");
                strbldr.Append("<tr><td>&nbsp;</td></tr>");
                strbldr.Append("<tr class = 'gvHeaderStyle'><td class = 'cellBorder'>Select</td><td class = 'cellBorder'>SlNo</td><td class = 'cellBorder'>Period</td><td class = 'cellBorder'>Class</td><td class = 'cellBorder'>Section</td><td class = 'cellBorder'>Subject</td><td class = 'cellBorder' colspan = '2'>Propose(d) Faculty</td><td class = 'cellBorder'>Acceptance By Substitute</td><td class = 'cellBorder'>Approval by HOD</td><td class = 'cellBorder'>Approval by Principal</td></tr>");
                // This second header row splits the two-column "Propose(d) Faculty" heading into
                // Department and Faculty.
                strbldr.Append("<tr class = 'gvHeaderStyle'><td class = 'cellBorder' colspan = '6'>&nbsp;</td><td class = 'cellBorder'>Department</td><td class = 'cellBorder'>Faculty</td><td class = 'cellBorder' colspan = '3'>&nbsp;</td></tr>");
                // One-based row number used in every generated ID (chb_i, ddldept_i, ddlstaff_i)
                // and in the fillstaff(i) and enableSubstitute(i) calls, which is how client
                // script pairs a checkbox with its dropdowns.
                int i = 1;
                String course_sem;
                // The department list is bound once and reused for every row; its ID, onchange and
                // selection are reset for each row before it is rendered.
                DropDownList ddlDept = new DropDownList();
                ddlDept.DataTextField = "DepartmentName";
                ddlDept.DataValueField = "DepartmentId";
                ddlDept.DataSource = objAdmin.showDepartments();
                ddlDept.DataBind();
                ddlDept.Style.Value = "width:auto";
                ListItem lst = new ListItem();
                lst.Value = "0";
                lst.Text = "Select";
                ddlDept.Items.Insert(0, lst);
                // Both dropdowns are rendered disabled.
                ddlDept.Enabled = false;
                String faculty_hod, faculty_principal,accept_faculty;
                foreach (DataRow dr in dtClasses.Rows)
                {
                    DropDownList ddlStaff = new DropDownList();
                    ddlStaff.Style.Value = "width:auto";
                    // The same "Select"/0 item instance is placed at the top of every row's staff
                    // list.
                    ddlStaff.Items.Insert(0, lst);
                    ddlStaff.Enabled = false;
                    StringWriter sw = new StringWriter();
                    StringWriter sw1 = new StringWriter();
                    HtmlTextWriter tw = new HtmlTextWriter(sw);
                    HtmlTextWriter tw1 = new HtmlTextWriter(sw1);
                    ddlDept.Attributes.Add("onchange", "fillstaff(" + i + ")");
                    // For example, Course "BCA" and Semester "3" give "BCA_3" in the Class column.
                    course_sem = dr["Course"].ToString() + "_" + dr["Semester"].ToString();
                    ddlStaff.ID = "ddlstaff_" + i;
                    ddlDept.ID = "ddldept_" + i;
                    // A blank DepartmentId leaves the department on "Select" and the staff list
                    // unbound; otherwise the staff list is filled from that department's staff.
                    if (!(dr["DepartmentId"].ToString().Equals("")))
                    {
                        ddlDept.SelectedValue = dr["DepartmentId"].ToString();
                        ddlStaff.DataSource = objAdmin.showDeptStaff(Convert.ToInt16(dr["DepartmentId"]));
                        ddlStaff.DataTextField = "EmployeeName";
                        ddlStaff.DataValueField = "EID";
                        ddlStaff.DataBind();
                    }
                    else
                    {
                        ddlDept.SelectedIndex = 0;
                    }
                    // Preselects the substitute already proposed for this class, if any.
                    if(!(dr["EID"].ToString().Equals("")))
                    {
                        ddlStaff.SelectedValue = dr["EID"].ToString();
                    }
                    // Blank approval values are shown as "--" in the three status columns.
                    if (!(dr["ApprovalByFaculty"].ToString().Equals("")))
                    {
                        accept_faculty = dr["ApprovalByFaculty"].ToString();
                    }
                    else
                    {
                        accept_faculty = "--";
                    }
                    if (!(dr["ApprovalByHOD"].ToString().Equals("")))
                    {
                        faculty_hod = dr["ApprovalByHOD"].ToString();
                    }
                    else
                    {
                        faculty_hod = "--";
                    }
                    if (!(dr["ApprovalByPrincipal"].ToString().Equals("")))
                    {
                        faculty_principal = dr["ApprovalByPrincipal"].ToString();
                    }
                    else
                    {
                        faculty_principal = "--";
                    }
                    // Renders each dropdown into its own StringWriter so its markup can be pasted
                    // into the row string through InnerWriter.
                    ddlDept.RenderControl(tw);
                    ddlStaff.RenderControl(tw1);
                    strbldr.Append("<tr>");
                    // A row is locked only when the HOD or principal value is exactly "Yes": its
                    // checkbox is disabled and has no click handler.
                    if (dr["ApprovalByHOD"].ToString().Equals("Yes") || dr["ApprovalByPrincipal"].ToString().Equals("Yes"))
                    {
                        strbldr.Append("<td class = 'cellBorder'><input type = 'checkbox' id = 'chb_" + i + "' disabled = 'true'  /></td>");
                    }
                    else
                    {
                        // The checkbox title carries the SubjectId, which client script can read
                        // back when building the save request.
                        strbldr.Append("<td class = 'cellBorder'><input type = 'checkbox' id = 'chb_" + i + "' title = " + dr["SubjectId"].ToString() + " onclick = 'enableSubstitute(" + i + ", this)' /></td>");
                    }
                    // The cell order matches the first header row: number, period, class, section,
                    // subject, department, faculty, then the three statuses.
                    strbldr.Append("<td class = 'cellBorder'>" + i + "</td>" + "<td class = 'cellBorder'>"
                                   + dr["Period"].ToString() + "</td>" + "<td class = 'cellBorder'> " + course_sem + "</td>"
                                   + "<td class = 'cellBorder'>" + dr["Section"].ToString() + "</td>" + "<td class = 'cellBorder'>"
                                   + dr["Subject"].ToString() + "</td>" + "<td class = 'cellBorder'>" + tw.InnerWriter.ToString() + "</td>" + "<td class = 'cellBorder'>"
                                   + tw1.InnerWriter.ToString() + "</td>"
                                   + "<td class = 'cellBorder'>" +accept_faculty + "</td>"
                                   + "<td class = 'cellBorder'>" + faculty_hod + "</td>"
                                   + "<td class = 'cellBorder'>" + faculty_principal + "</td>" + "</tr>");
                    i++;
                }
                strbldr.Append("<tr><td >&nbsp;</td></tr>");
                strbldr.Append("<tr><td colspan = '9'><input type = 'button' id = 'btnSave' class = 'buttonStyle' value = 'Save' onclick = 'saveRequest()' /></td></tr>");
                strbldr.Append("</table></div>");
            }
            else
            {
                // Also reached when the data layer returns null.
                strbldr.Append("<span class = 'style24'>No Class work on >&nbsp;" + HttpUtility.HtmlEncode(date) + "</span>");
            }
        }
        else
        {
            // Returned as HTML in place of the table, so the client displays it as-is.
            strbldr.Append("<span class = 'style24'>Sorry. Session timed out. Please login again.</span>");
        }
        return strbldr.ToString();      
    }

    /// <summary>
    /// Needs no session, unlike the other Ajax methods.
    /// </summary>
    [AjaxMethod()]
    public string showStaff(int deptid)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        StringBuilder strbldr = new StringBuilder();
        DataTable dtStaff = objAdmin.showDeptStaff(deptid);
        // Returns an empty string when the department has no staff or the result is null.
        if (dtStaff != null && dtStaff.Rows.Count > 0)
        {
            strbldr.Append("<table id = 'tblstaff' cellpadding='2' style='background-color:White;'>");
            strbldr.Append("<tr class = 'gvHeaderStyle'><td class = 'cellBorder'>EID</td><td class = 'cellBorder'>EmployeeName</td></tr>");
            foreach (DataRow dr in dtStaff.Rows)
            {
                strbldr.Append("<tr>");
                strbldr.Append("<td class = 'cellBorder'>" + dr["EID"].ToString() + "</td><td class = 'cellBorder'>"
                               + dr["EmployeeName"].ToString() + "</td>");
                strbldr.Append("</tr>");
            }
            strbldr.Append("</table>");
        }
        return strbldr.ToString();
    }

    /// <summary>
    /// Session read access is needed for the UserId check below.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string saveSubstitutes(int[] periods, int[] employees, int[] subjects, string date, string sections)
    {
        string msg = "";
        if (Session["UserId"] != null)
        {
            int empId = Convert.ToInt32(Session["UserId"]);
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            string perList, empList,subjList;
            string section;
            subjList = "";
            perList = "";
            empList = "";
            // Each array is joined with a trailing comma, for example periods {2, 5} gives "2,5,"
            // and then "2,5" after the Remove below; the order received is kept.
            int length = periods.Length;
            for (int i = 0; i < length; i++)
            {
                perList += periods[i] + ",";
            }
            length = employees.Length;
            for (int i = 0; i < length; i++)
            {
                empList += employees[i] + ",";
            }
            length = subjects.Length;
            for (int i = 0; i < length; i++)
            {
                subjList += subjects[i] + ",";
            }
            // Strips the last trailing comma; an empty array leaves "" and Remove(-1) throws
            // ArgumentOutOfRangeException.
            perList = perList.Remove(perList.Length - 1);
            empList = empList.Remove(empList.Length - 1);
            subjList = subjList.Remove(subjList.Length - 1);
            // sections arrives already comma-joined from the client; TrimEnd drops every trailing
            // comma, for example "A,B,," becomes "A,B".
            section = sections;
            section =section.TrimEnd(',');
            // The string the data layer returns is passed straight back to the client as the
            // result message.
            msg = objAdmin.saveSubstitureRequest(empList, perList, subjList, date, null, empId,section);
        }
        else
        {
            msg = "Session Expired";
        }
        return msg;
    }
}
