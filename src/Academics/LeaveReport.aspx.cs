/*
 * Builds the staff leave report as HTML strings returned to client script through Ajax calls.
 * Page_Load only registers the Ajax types and binds the department list. showReport reads
 * Session["UserId"] and asks showStaffLeaves for a DataSet whose first table gives the user's
 * level and whose second holds leave rows. From that level it returns either the user's own leave
 * table (faculty) or filter drop-downs (hod, and every other level). showReportDetails builds the
 * full leave table from the same call. fillStaff rebuilds the staff list and showsubstitutes
 * builds the substitution popup for one leave row.
 */
using System;
using System.Text;
using System.Data;
using NsCAPDAL;
using System.IO;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;


public partial class Academics_LeaveReport : System.Web.UI.Page
{
    /// <summary>
    /// Data access helper; the load handler does nothing with it.
    /// </summary>
    db_operations dataaccess = new db_operations();

    /// <summary>
    /// Each method that uses this field assigns a new instance before use, so nothing is carried
    /// from one call to the next.
    /// </summary>
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering both types lets client script call the [Ajax.AjaxMethod] members of this
        // page and of AjaxGeneral.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_LeaveReport));
        Ajax.Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        // The body handler and the department list are set up once, on the first request only.
        if (!IsPostBack)
        {
            // The null check means a master page without a "MasterBody" control just skips the
            // onload hook.
            HtmlGenericControl objHtmlGenericControl = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (objHtmlGenericControl != null)
            {
                objHtmlGenericControl.Attributes.Add("onload", "_onBodyLoad()");
            }
            objAdmin = new CAPAdminDAL();
            ddldept.DataTextField = "departmentname";
            ddldept.DataValueField = "departmentid";
            ddldept.DataSource = objAdmin.GetDepartments(0);
            ddldept.DataBind();
            // "All" is inserted after DataBind so the bind does not drop it; its value -1 is the
            // "no department chosen" value that showReport tests for.
            ddldept.Items.Insert(0, new ListItem("All", "-1"));
            // Changing the department runs the client fillstaff function, which can fetch a new
            // staff list from fillStaff below.
            ddldept.Attributes.Add("onchange", "fillstaff()");
            General.SetStaffDepartment(ddldept);

        }
    }
    /// <summary>
    /// ReadWrite session access is requested because the method reads Session["UserId"].
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string showReport(string fdate,string tdate, int deptid, int staffid,int statusid)
    {
        StringBuilder strHTML = new StringBuilder();
        // The table opened here is closed at the end whatever branch runs, so the caller always
        // gets one table element, empty if the DataSet has no tables.
        strHTML.Append("<table id = 'tblReport_1' cellpadding='2' style='background-color:White;'>");
        if (Session["UserId"] != null)
        {
            int userId = Convert.ToInt32(Session["UserId"]);
            objAdmin = new CAPAdminDAL();
            // Table 0 supplies LevelName (and DepartmentId for the hod branch) from its first row;
            // table 1 holds one row per leave request.
            DataSet dsResults = objAdmin.showStaffLeaves(userId, fdate, tdate, deptid, staffid, statusid);
            if (dsResults != null && dsResults.Tables.Count > 0)
            {

                DataTable dtUserLevel = dsResults.Tables[0];
                DataTable dtLeaveReport = dsResults.Tables[1];

                // Serial numbers start at 1 and rise by one for each rendered row.
                int sino = 1;
                // ToLower makes the test case-insensitive, so "Faculty" or "FACULTY" both take
                // this branch.
                if (dtUserLevel.Rows[0]["LevelName"].ToString().ToLower().Equals("faculty"))
                {
                    if (dtLeaveReport != null && dtLeaveReport.Rows.Count > 0)
                    {
                        // colspan 7 matches the seven header cells on the next line.
                        strHTML.Append("<tr><td class = 'style24' colspan = '7' align = 'center'> Report on Leaves during the period from &nbsp; " + fdate + " &nbsp; to  &nbsp;" + tdate + "</td></tr>");
                        strHTML.Append("<tr class = 'gvHeaderStyle'><td class = 'cellBorder'>Sl.No</td><td class = 'cellBorder'>LeaveType</td><td class = 'cellBorder'>From Date</td><td class = 'cellBorder'>To Date</td><td class = 'cellBorder'>No of Days</td><td class = 'cellBorder'>Substitutes Acceptance</td><td class = 'cellBorder'>Status</td></tr>");
                        foreach (DataRow dr in dtLeaveReport.Rows)
                        {
                            strHTML.Append("<tr>");
                            strHTML.Append("<td class = 'cellBorder'>" + sino + "</td>");
                            strHTML.Append("<td class = 'cellBorder'>" + dr["LeaveType"].ToString() + "</td>");
                            strHTML.Append("<td class = 'cellBorder'>" + dr["FromDate"].ToString() + "</td>");
                            strHTML.Append("<td class = 'cellBorder'> " + dr["ToDate"].ToString() + "</td>");
                            strHTML.Append("<td class = 'cellBorder'>" + dr["NoofDays"].ToString() + "</td>");
                            // Accepted and Pending become clickable links that pass the row's Slno
                            // to the client showsubstitutes function; any other value is printed
                            // as plain text.
                            if (dr["SubstitutesStatus"].ToString().Equals("Accepted"))
                            {
                                strHTML.Append("<td class = 'cellBorder'><span class = 'spanLink' style = 'color:green' onclick = 'showsubstitutes(" + dr["Slno"].ToString() + ")'>Accepted</span></td>");
                            }
                            else if (dr["SubstitutesStatus"].ToString().Equals("Pending"))
                            {
                                strHTML.Append("<td class = 'cellBorder'><span class = 'spanLink' style = 'color:red' onclick = 'showsubstitutes(" + dr["Slno"].ToString() + ")'>Pending</span></td>");
                            }
                            else
                            {
                                strHTML.Append("<td class = 'cellBorder'>" + dr["SubstitutesStatus"].ToString() + "</td>");
                            }
                            // Approved is green, Pending and Cancelled blue; any other Status
                            // value, for example an empty one, is shown as "Declined" in red.
                            if (dr["Status"].ToString().Equals("Approved"))
                            {
                                strHTML.Append("<td class = 'cellBorder' style = 'color:green'>Approved</td>");
                            }
                            else if (dr["Status"].ToString().Equals("Pending"))
                            {
                                strHTML.Append("<td class = 'cellBorder' style = 'color:blue'>Pending</td>");
                            }
                            else if (dr["Status"].ToString().Equals("Cancelled"))
                            {
                                strHTML.Append("<td class = 'cellBorder' style = 'color:blue'>Cancelled</td>");
                            }
                            else
                            {
                                strHTML.Append("<td class = 'cellBorder' style = 'color:red'>Declined </td>");
                            }
                            strHTML.Append("</tr>");
                            sino++;
                        }
                    }
                    else
                    {
                        strHTML.Append("<tr><td class = 'style24' align = 'center'> No Leave requests during the period from &nbsp; " + fdate + " &nbsp; to  &nbsp;" + tdate + "</td></tr>");
                    }

                }
                else if (dtUserLevel.Rows[0]["LevelName"].ToString().ToLower().Equals("hod"))
                {
                    
                        // Status values go to the server as statusid: 0 All, 1 Pending, 2
                        // Approved, 3 Declined, 4 Cancelled.
                        DropDownList ddl_Status = new DropDownList();
                        ddl_Status.Items.Insert(0, new ListItem("All", "0"));
                        ddl_Status.Items.Insert(1, new ListItem("Pending", "1"));
                        ddl_Status.Items.Insert(2, new ListItem("Approved", "2"));
                        ddl_Status.Items.Insert(3, new ListItem("Declined", "3"));
                        ddl_Status.Items.Insert(4, new ListItem("Cancelled", "4"));
                        ddl_Status.Style.Value = "width:auto";
                        ddl_Status.ID = "ddlStatus";
                        ddl_Status.Attributes.Add("onchange", "showReportDetails()");
                        // The drop-down is not in the page's control tree, so it is rendered
                        // straight into a StringWriter to get its markup as text.
                        StringWriter sw1 = new StringWriter();
                        HtmlTextWriter hwr = new HtmlTextWriter(sw1);
                        ddl_Status.RenderControl(hwr);

                        DropDownList ddlstaff = new DropDownList();
                        ddlstaff.DataTextField = "EmployeeName";
                        ddlstaff.DataValueField = "EID";
                        // The staff list is limited to the hod's own department, taken from the
                        // level row and narrowed with Convert.ToInt16.
                        ddlstaff.DataSource = objAdmin.showDeptStaff(Convert.ToInt16(dtUserLevel.Rows[0]["DepartmentId"].ToString()));
                        ddlstaff.DataBind();
                        ddlstaff.ID = "ddlstaff";
                        ddlstaff.Style.Value = "width:auto";
                        ListItem li = new ListItem();
                        li.Text = "All";
                        li.Value = "0";
                        // "All" is inserted after DataBind so the bind does not erase it; its
                        // value is "0".
                        ddlstaff.Items.Insert(0, li);
                        // A staffid of -1 selects "All"; any other value must match an item, and 0
                        // matches "All". Setting SelectedValue to a value missing from a non-empty
                        // list throws ArgumentOutOfRangeException.
                        if (staffid == -1)
                        {
                            ddlstaff.SelectedIndex = 0;
                        }
                        else
                        {
                            // The fixed IDs "ddlstaff" and "ddlStatus" match the select id that
                            // fillStaff emits, so a rebuilt staff list keeps the same element id.
                            ddlstaff.SelectedValue = staffid.ToString();
                        }
                        ddlstaff.Attributes.Add("onchange", "showReportDetails()");
                        StringWriter sw = new StringWriter();
                        HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);
                        ddlstaff.RenderControl(htmlWriter);
                        // These header rows use colspan 8.
                        strHTML.Append("<tr><td class = 'style24' align = 'center' colspan = '8'> Leave Requests during the period from &nbsp;" + fdate + " &nbsp;to&nbsp;" + tdate + "</td></tr>");
                        strHTML.Append("<tr><td>&nbsp;</td></tr>");
                        // InnerWriter is the StringWriter passed to the HtmlTextWriter, so
                        // ToString returns the rendered select markup.
                        strHTML.Append("<tr><td align = 'center' class = 'style24' colspan = '8'>Employee:&nbsp;" + htmlWriter.InnerWriter.ToString()  + "</td></tr>");
                        strHTML.Append("<tr><td align = 'center' class = 'style24' colspan = '8'>Status:&nbsp;" + hwr.InnerWriter.ToString() + "</td></tr>");
                        strHTML.Append("<tr><td>&nbsp;</td></tr>");
                    
                }
                else
                {
                    #region Principal
                    // Any LevelName other than faculty or hod reaches this branch and gets
                    // Department, Employee and Status selectors.
                    DropDownList ddl_Status = new DropDownList();
                    ddl_Status.Items.Insert(0, new ListItem("All", "0"));
                    ddl_Status.Items.Insert(1, new ListItem("Pending", "1"));
                    ddl_Status.Items.Insert(2, new ListItem("Approved", "2"));
                    ddl_Status.Items.Insert(3, new ListItem("Declined", "3"));
                    ddl_Status.Items.Insert(4, new ListItem("Cancelled", "4"));
                    ddl_Status.Style.Value = "width:auto";
                    ddl_Status.ID = "ddlStatus";
                    ddl_Status.Attributes.Add("onchange", "showReportDetails()");

                    // This department list uses "0" for "All", while the page's own list uses
                    // "-1".
                    DropDownList ddlDept = new DropDownList();
                    ddlDept.DataTextField = "DepartmentName";
                    ddlDept.DataValueField = "DepartmentId";
                    ddlDept.DataSource = objAdmin.showDepartments();
                    ddlDept.DataBind();
                    ddlDept.Style.Value = "width:auto";
                    ListItem li1 = new ListItem();
                    li1.Value = "0";
                    li1.Text = "All";
                    ddlDept.Items.Insert(0, li1);
                    ddlDept.ID = "ddldept";
                    // deptid -1 selects "All"; 0 also matches the "All" item; other values must
                    // exist in the bound list.
                    if (deptid == -1)
                    {
                        ddlDept.SelectedIndex = 0;
                    }
                    else
                    {
                        ddlDept.SelectedValue = deptid.ToString();
                    }
                    // As with the page list, a department change calls the client fillstaff
                    // function rather than refreshing the report.
                    ddlDept.Attributes.Add("onchange", "fillstaff()");

                    DropDownList ddlstaff = new DropDownList();
                    ddlstaff.DataTextField = "EmployeeName";
                    ddlstaff.DataValueField = "EID";
                    // Staff come from showAllStaff with the requested deptid, which can be -1 when
                    // no department is chosen.
                    ddlstaff.DataSource = objAdmin.showAllStaff(deptid);
                    ddlstaff.DataBind();
                    ddlstaff.Style.Value = "width:auto";
                    // A new ListItem is created instead of reusing li1, because one instance
                    // placed in two lists would share its Selected state between them.
                    ddlstaff.Items.Insert(0, new ListItem(li1.Text, li1.Value));
                    ddlstaff.ID = "ddlstaff";
                    if (staffid == -1)
                    {
                        ddlstaff.SelectedIndex = 0;
                    }
                    else
                    {
                        ddlstaff.SelectedValue = staffid.ToString();
                    }
                    ddlstaff.Attributes.Add("onchange", "showReportDetails()");

                    // Each control gets its own writer so each rendered select can be placed in
                    // its own table row.
                    StringWriter sw = new StringWriter();
                    HtmlTextWriter htmlWriter = new HtmlTextWriter(sw);
                    ddlDept.RenderControl(htmlWriter);
                    StringWriter sw1 = new StringWriter();
                    HtmlTextWriter htmlWriter1 = new HtmlTextWriter(sw1);
                    ddlstaff.RenderControl(htmlWriter1);
                    StringWriter sw2 = new StringWriter();
                    HtmlTextWriter hwr = new HtmlTextWriter(sw2);
                    ddl_Status.RenderControl(hwr);
                    strHTML.Append("<tr><td>&nbsp;</td></tr>");
                    // Rows in this branch use colspan 11.
                    strHTML.Append("<tr><td align = 'center' colspan = '11' class = 'style24'>Department:&nbsp;" + htmlWriter.InnerWriter.ToString() + "</td></tr>");
                    strHTML.Append("<tr><td>&nbsp;</td></tr>");
                    strHTML.Append("<tr><td align = 'center' colspan='11' class = 'style24'>Employee:&nbsp;" + htmlWriter1.InnerWriter.ToString() + "</td></tr>");
                    strHTML.Append("<tr><td>&nbsp;</td></tr>");
                    strHTML.Append("<tr><td align = 'center' colspan='11' class = 'style24'>Status:&nbsp;" + hwr.InnerWriter.ToString() + "</td></tr>");
                    strHTML.Append("<tr><td>&nbsp;</td></tr>");
                    #endregion
                }

            }
        }
        else
        {
            // Without a session user id the table holds only this message.
            strHTML.Append("<tr><td class = 'style24' align = 'center'> Session expired. Please login again.</td></tr>");
        }
        strHTML.Append("</table>");
        return strHTML.ToString();
    }
    /// <summary>
    /// Unlike the other methods this one does not touch Session, so the attribute asks for no
    /// session access.
    /// </summary>
    [Ajax.AjaxMethod]
    public string fillStaff(int deptid)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder strHTML = new StringBuilder();
        strHTML.Append("<select id='ddlstaff'>");
        // The "All" option uses -1, the same "no employee" value that showReport checks for
        // staffid.
        strHTML.Append("<option value='-1'>All</option>");
        // A deptid of 0 or below returns only the "All" option; for example -1 yields a select
        // holding just "All".
        if (deptid > 0)
        {
            DataTable dtDept = objAdmin.showDeptStaff(deptid);
            if (dtDept != null && dtDept.Rows.Count > 0)
            {
                foreach (DataRow dr in dtDept.Rows)
                {
                    // The lower-case names still find the columns, because DataRow lookup by
                    // column name is case-insensitive.
                    strHTML.Append("<option value='" + dr["eid"].ToString() + "'>" + dr["employeename"].ToString() + "</option>");
                }
            }
        }
        strHTML.Append("</select>");
        return strHTML.ToString();
    }
    /// <summary>
    /// Unlike showReport, this builds the same full table for every user level and skips the level
    /// table entirely.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string showReportDetails(string fdate, string tdate, int deptid, int staffid, int statusid)
    {
        StringBuilder strHTML1 = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        // Without a session user id, or with a null or empty DataSet, the method returns an empty
        // string.
        if (Session["UserId"] != null)
        {
            int userid = Convert.ToInt32(Session["UserId"]);
            DataSet dsResults = objAdmin.showStaffLeaves(userid, fdate, tdate, deptid, staffid, statusid);
            
            if (dsResults != null && dsResults.Tables.Count > 0)
            {
                DataTable dtLeaveReport = dsResults.Tables[1];
                if (dtLeaveReport != null && dtLeaveReport.Rows.Count > 0)
                {
                    #region
                    strHTML1.Append("<div id = 'tblReport' style='background-color:White;'>");
                    strHTML1.Append("<table  cellpadding='2' cellspacing='0' width='95%' >");
                    // The title passed to General.ReportHead carries the requested date range as
                    // given, for example "STAFF LEAVES REPORT(fdate-tdate)".
                    strHTML1.Append("<tr><td align='center'>" + General.ReportHead("STAFF LEAVES REPORT("+fdate+"-"+tdate+")") + "</td></tr>");
                    strHTML1.Append("<tr><td valign='top'><table width='100%' cellpadding='2' cellspacing='0'>");
                    int sino = 1;
                    strHTML1.Append("<tr class = 'reportHeading2WithBackground'>");
                    strHTML1.Append("<td class = 'headcellBorder'>Sl.No</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>Leave Type</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>Employee Name</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>Department</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>From Date</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>To date</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>No of Days</td>");
                    strHTML1.Append("<td class = 'headcellBorder'>Substitutes Acceptance</td>");
                    strHTML1.Append("<td class = 'cellBorder'>Status</td>");
                    strHTML1.Append("</tr>");
                    foreach (DataRow dr in dtLeaveReport.Rows)
                    {
                        strHTML1.Append("<tr>");
                        strHTML1.Append("<td class = 'cellBorder'>" + sino + "</td>");
                        strHTML1.Append("<td class = 'cellBorder'>" + dr["LeaveType"].ToString() + "</td>");
                        strHTML1.Append("<td class = 'cellBorder'>" + dr["EmployeeName"].ToString() + "</td>");
                        strHTML1.Append("<td class = 'cellBorder'>" + dr["DepartmentName"].ToString() + "</td>");
                        strHTML1.Append("<td class = 'cellBorder'>" + dr["FromDate"].ToString() + "</td>");
                        strHTML1.Append("<td class = 'cellBorder'>" + dr["ToDate"].ToString() + "</td>");
                        strHTML1.Append("<td class = 'cellBorder'>" + dr["NoofDays"].ToString() + "</td>");
                        // Accepted and Pending link to the client showsubstitutes with the row's
                        // Slno; any other value shows "-".
                        if (dr["SubstitutesStatus"].ToString().Equals("Accepted"))
                        {
                            strHTML1.Append("<td class = 'cellBorder'><span class = 'spanLink' style = 'color:green' onclick = 'showsubstitutes(" + dr["Slno"].ToString() + ")'>Accepted</span></td>");
                        }
                        else if (dr["SubstitutesStatus"].ToString().Equals("Pending"))
                        {
                            strHTML1.Append("<td class = 'cellBorder'><span class = 'spanLink' style = 'color:red' onclick = 'showsubstitutes(" + dr["Slno"].ToString() + ")'>Pending</span></td>");
                        }
                        else
                        {
                            strHTML1.Append("<td class = 'cellBorder'>-</td>");
                        }
                        string Status = dr["Status"].ToString();
                        // Approved gets "(Online)" appended when substitutecount is above 0, so a
                        // count of 2 shows "Approved(Online)" in green; Declined is red and every
                        // other status blue with its own text.
                        if (Status == "Approved")
                        {
                            strHTML1.Append("<td class = 'cellBorder' style = 'color:green'>Approved" + (Convert.ToInt16(dr["substitutecount"]) > 0 ? "(Online)" : "") + "</td>");
                        }
                        else strHTML1.Append("<td class = 'cellBorder' style = 'color:" + (Status == "Declined" ? "red" : "blue") + "'>" + Status + "</td>");
                        strHTML1.Append("</tr>");
                        sino++;
                    }
                    strHTML1.Append("</table></td></tr>");
                    strHTML1.Append("</table>");
                    strHTML1.Append("</div><br/>");
                    // The script string passed to General.AppendUtilityButtons empties #divReport
                    // and calls ResizeIFrame on the client.
                    strHTML1.Append(General.AppendUtilityButtons(true, "$('#divReport').html('');ResizeIFrame();"));
                    #endregion
                }
                else
                {
                    // This message replaces the table when the leave table has no rows.
                    strHTML1.Append("<span class='style24'>No Staff Leave requests during the period from &nbsp; " + fdate + " &nbsp; to  &nbsp;" + tdate + "</span>");
                }
            }
        }
        return strHTML1.ToString();
    }
    /// <summary>
    /// Reads Session["UserId"], so ReadWrite session access is requested.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string showsubstitutes(int slno)
    {
        StringBuilder strHTML = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        if (Session["UserId"] == null)
            return "<span class='style24'>Session expired. Please login again.</span>";
        // Details are returned only when slno appears in the caller's own leave list, fetched with
        // the widest date range, -1 for department and staff, and status 0 (All).
        if (objAdmin.showStaffLeaves(Convert.ToInt32(Session["UserId"]), "01/01/1900", "31/12/9999", -1, -1, 0).Tables[1].Select("Slno=" + slno).Length == 0)
            return "<span class='style24'>No data found</span>";
        // Table 0 gives the employee name and leave dates from its first row; table 1 holds one
        // row per adjusted class period.
        DataSet ds = objAdmin.showClassAdjustments(slno);
        DataTable dtdetails = ds.Tables[0];
        DataTable dtdata = ds.Tables[1];
        if (dtdata != null)
        {
            if (dtdata.Rows.Count > 0)
            {
                int sino = 1;
                string course;
                // The heading text is kept in a hidden span, separate from the table.
                strHTML.Append("<span id='spnempname' style='display:none'>Details of class work adjusted by " + dtdetails.Rows[0]["EmployeeName"].ToString() + " &nbsp; between dates &nbsp" + dtdetails.Rows[0]["FromDate"].ToString()+" and "+ dtdetails.Rows[0]["ToDate"].ToString()+"</span>");
                strHTML.Append("<table id = 'tblDetails' cellpadding='2' cellspacing='0' class='popupTable'>");
                strHTML.Append("<tr class='gvHeaderStyle'>");
                strHTML.Append("<td>Sl.No</td>");
                strHTML.Append("<td>Date</td>");
                strHTML.Append("<td>Class</td>");
                strHTML.Append("<td>Period</td>");
                strHTML.Append("<td>Subject</td>");
                strHTML.Append("<td>Substituted Faculty</td>");
                strHTML.Append("<td>Department</td>");
                strHTML.Append("<td>Status</td>");
                strHTML.Append("</tr>");
                foreach (DataRow dr1 in dtdata.Rows)
                {
                    strHTML.Append("<tr>");
                    strHTML.Append("<td>" +sino+ "</td>");
                    strHTML.Append("<td>" + dr1["Date"].ToString() + "</td>");
                    // A Branch of "0" builds Course_Semester_Section from the raw section value,
                    // so Course "C", Semester "3", Section "2" gives "C_3_2"; otherwise the branch
                    // is added and the section number goes through General.GetSectionName.
                    if (dr1["Branch"].ToString().Equals("0"))
                        course = dr1["Course"].ToString() + "_" + dr1["Semester"].ToString() + "_" + dr1["Section"].ToString();
                    else
                        course = dr1["Course"].ToString() + "_" + dr1["Branch"].ToString() + "_" + dr1["Semester"].ToString() + "_" + General.GetSectionName(Convert.ToInt16(dr1["Section"]));
                    strHTML.Append("<td>" + course + " </td>");
                    strHTML.Append("<td>" + dr1["Period"].ToString() + "</td>");
                    strHTML.Append("<td>" + dr1["Subject"].ToString() + "</td>");
                    strHTML.Append("<td>" + dr1["Faculty"].ToString() + "</td>");
                    strHTML.Append("<td>" + dr1["Department"].ToString() + "</td>");
                    strHTML.Append("<td>" + dr1["Status"].ToString() + "</td>");
                    strHTML.Append("</tr>");
                    sino++;
                }
                strHTML.Append("</table>");
            }
            else
            {
                strHTML.Append("<span class='style24'>No data found</span>");
            }
        }
        else
        {
            // A null adjustment table shows this error, while an empty one shows "No data found".
            strHTML.Append("<span class='style24'>Error while getting data</span>");
        }
        return strHTML.ToString();
    }
}
