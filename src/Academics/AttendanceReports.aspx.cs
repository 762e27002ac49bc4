/*
 * Builds HTML fragments for attendance reports, which client script fetches through the Ajax
 * library and inserts into the page. Page_Load registers the class for Ajax calls. On first load
 * it also sets the body onload handler and tells the attendance selector control to call
 * RefreshData() when the course, semester, branch or section changes. GetAllAttendence renders a
 * class-wide grid from the two tables the data layer returns: present/absent for a single day, or
 * counts plus a percentage for a date range. GetStudentAttdc renders one student's details block
 * and a day-by-day table, and both methods return error text in place of markup when something
 * throws.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;

public partial class Academics_AttendanceReports : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{

    /// <summary>
    /// Field initialiser, so each page instance gets its own data layer object, which both report
    /// methods use.
    /// </summary>
    NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();       //CAP Admin Data Access Layer object
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs outside the IsPostBack check, so the class is registered for Ajax on every request,
        // postbacks included.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_AttendanceReports));
        if (!IsPostBack)
        {
            // If the master page has no control with this id, the cast yields null and the next
            // line throws a NullReferenceException.
            HtmlGenericControl onfbody = (HtmlGenericControl)Master.FindControl("MasterBody");
            onfbody.Attributes.Add("onload", "onFormload()");
            // Every selector change calls the same client refresh, so changing any filter requests
            // the report again.
            ctlAttendance.CourseMethods = "RefreshData()";
            ctlAttendance.SemesterMethods = "RefreshData()";
            ctlAttendance.BranchMethods = "RefreshData()";
            ctlAttendance.SectionMethods = "RefreshData()";
            ctlAttendance.IsShowSection = true;
        }
    }
    [Ajax.AjaxMethod]
    public string GetAllAttendence(int crseId, int branchId, int semesterId, int sectionId, string fromDate, string toDate,bool isPercRestriction,string CourseName,string BranchCode)
    {
        try
        {
            StringBuilder sb = new StringBuilder();
            // As used below, table 0 has one row per student, with columns 0 to 2 identifying the
            // student and columns 3 onward holding per-class counts; table 1 has one row per such
            // class column.
            DataSet ds = dal.GetAllStudentsAttendance(crseId, branchId, semesterId,  sectionId, General.DateConversion(fromDate), General.DateConversion(toDate),CourseName,BranchCode);
            // Two or more tables means report data, exactly one table is treated as a message from
            // the data layer, and null or no tables is reported as a database error.
            if (ds != null && ds.Tables.Count > 1)
            {
                DataTable resultDT = ds.Tables[1];
                DataTable attendancedata = ds.Tables[0];
                sb.Append("<table border='0' width='100%' id='tblAttendance' cellspacing='2' cellpadding='2' class='gvStyle'>");
                sb.Append("<tr class='gvHeaderStyle'>");
                sb.Append("<th>SNO</th>");
                // The header loop starts at column 1 because the SNO heading stands for column 0,
                // whose values are still written under it in each row.
                for (int j = 1; j < attendancedata.Columns.Count; j++)
                {
                    sb.Append("<th>" + attendancedata.Columns[j].ColumnName + "</th>");
                }
                // Different from and to strings mean a period report, which adds Total and %
                // columns.
                if (fromDate != toDate)//if it is for period
                {
                    sb.Append("<th>Total</th><th>%</th>");
                }
                sb.Append("</tr>");
                if (attendancedata.Rows.Count > 0)
                {
                    // Stays 0 for a single-day report, since the Classes Held row is built only
                    // for a period.
                    float totalClasses = 0;
                    if (fromDate != toDate)
                    {
                        sb.Append("<tr align='left'>");
                        // The colspan of 3 covers SNO and columns 1 and 2, so each table 1 row
                        // lines up with attendance column 3, 4 and so on.
                        sb.Append("<td colspan='3'  class='gvHeaderStyle' >" + "Classes Held" + "</td>");
                        foreach (DataRow dr in resultDT.Rows)
                        {
                            // A held count of zero is shown as '-' but still added to the total.
                            if (dr["ClassesHeld"].ToString() != "0")
                            {
                                sb.Append("<td>" + dr["ClassesHeld"].ToString() + "</td>");
                            }
                            else
                            {
                                sb.Append("<td>" + "-" + "</td>");
                            }
                            // int.Parse throws on non-numeric text; the catch below returns that
                            // message as the response.
                            totalClasses += int.Parse(dr["ClassesHeld"].ToString());
                        }
                        sb.Append("<td>" + totalClasses + "</td>" + "<td>" + "</td>");
                    }
                    sb.Append("</tr>");
                    for (int i = 0; i < attendancedata.Rows.Count; i++)
                    {
                        bool isFiltered = false;
                        sb.Append("<tr align='left'>");
                        int PresentCount = 0;
                        // Sums every class column from index 3; for example, counts 4, 0 and 5
                        // give a PresentCount of 9.
                        for (int mycount = 3; mycount < attendancedata.Columns.Count; mycount++)
                        {
                            PresentCount += int.Parse(attendancedata.Rows[i][mycount].ToString());
                        }
                        // Float division, so 9 present out of 12 held gives 75.0; when
                        // totalClasses is 0 (single day), the result is NaN or infinity rather
                        // than an exception.
                        float percentage = (PresentCount / totalClasses) * 100;
                        // In a period report, anything below 75% marks the row as short of
                        // attendance.
                        if (fromDate != toDate && percentage < 75)
                        {
                            isFiltered = true;
                        }
                        for (int j = 0; j < attendancedata.Columns.Count; j++)
                        {
                            // Columns 0 to 2 identify the student: flagged rows are coloured here,
                            // and unflagged rows fall through to the final else branch.
                            if (j < 3 && isFiltered != false)
                            {
                                // With the restriction on, only rows between 54.99% and 75% are
                                // written, in maroon. For example, 20 of 30 (66.67%) qualifies,
                                // while 15 of 30 (50%) produces an empty row.
                                if (isPercRestriction)
                                {
                                    if (percentage > 54.99 && percentage < 75)
                                    {
                                        sb.Append("<td style='color:maroon'>" + attendancedata.Rows[i][j].ToString() + "</td>");
                                    }
                                }
                                else
                                {
                                     // Without the restriction, the identifying cells of every
                                     // short row are red.
                                     sb.Append("<td style='color:red'>" + attendancedata.Rows[i][j].ToString() + "</td>");
                                }
                            }
                            else if (j > 2)
                            {
                                // Table 1 row j-3 matches attendance column j; a '0' in its second
                                // column marks a class with none held, which is shown as '-'
                                // instead of a count.
                                if (resultDT.Rows[j - 3][1].ToString() == "0")
                                {
                                    if (isPercRestriction == false)
                                    {
                                        sb.Append("<td>-</td>");
                                    }
                                    else if (isPercRestriction && fromDate != toDate && percentage > 54.99 && percentage < 75)
                                    {
                                           sb.Append("<td>-</td>");                                    
                                    }
                                }
                                else
                                {
                                    // A single-day report shows A for a zero count and P for any
                                    // other value.
                                    if (fromDate == toDate)//if it is for only one day
                                    {
                                        if (attendancedata.Rows[i][j].ToString() == "0")
                                        {
                                            sb.Append("<td>A</td>");
                                        }
                                        else
                                        {
                                            sb.Append("<td>P</td>");
                                        }
                                    }
                                    else
                                    {
                                        if (isPercRestriction)
                                        {
                                            if (percentage > 54.99 && percentage < 75)
                                            {
                                                sb.Append("<td style='color:maroon'>" + attendancedata.Rows[i][j].ToString() + "</td>");
                                            }
                                        }
                                        else
                                        {
                                            sb.Append("<td>" + attendancedata.Rows[i][j].ToString() + "</td>");
                                        }
                                    }
                                }
                            }
                            else
                            {
                                if (isPercRestriction)
                                {
                                    if (percentage > 54.99 && percentage < 75)
                                    {
                                        sb.Append("<td style='color:maroon'>" + attendancedata.Rows[i][j].ToString() + "</td>");
                                    }
                                }
                                else
                                {
                                    sb.Append("<td>" + attendancedata.Rows[i][j].ToString() + "</td>");
                                }
                            }
                        }
                        // Total and % cells are appended only for a period.
                        if (fromDate != toDate)
                        {
                            if (isPercRestriction == false)
                            {
                                // Zero present or zero held writes 0 and 0 instead of computing a
                                // ratio.
                                if (PresentCount != 0 && totalClasses != 0)
                                {
                                    // Rounded to two places; for example, 20 of 30 gives 66.67.
                                    sb.Append("<td>" + PresentCount + "</td>" + "<td>" + decimal.Round(Convert.ToDecimal(((PresentCount / totalClasses) * 100)), 2) + "</td>");
                                }
                                else
                                {
                                    sb.Append("<td>" + "0" + "</td>" + "<td>" + "0" + "</td>");
                                }
                            }
                            else if (isPercRestriction && percentage > 54.99 && percentage < 75)
                            {
                                // In restricted mode, totals are appended only for rows in the
                                // 54.99–75 band, matching the cells written above for that row.
                                sb.Append("<td style='color:maroon'>" + PresentCount + "</td>" + "<td>" + decimal.Round(Convert.ToDecimal(((PresentCount / totalClasses) * 100)), 2) + "</td>");
                            }
                        }
                        sb.Append("</tr>");
                    }
                }
                sb.Append("</table>");
                sb.Append("<br />");
            }
            else if (ds != null && ds.Tables.Count == 1)
            {
                // A lone one-column table carries a message in its first cell; any other single
                // table produces an empty response.
                if (ds.Tables[0].Columns.Count == 1)
                {
                    sb.Append("<span class='subMainHead'>" + ds.Tables[0].Rows[0][0].ToString() + "</span>");
                }
            }
            else
            {
                sb.Append("<span class='subMainHead'>" + "Database error..." + "</span>");
            }
            return sb.ToString();
        }
        catch (DivideByZeroException DZex)
        {
            return DZex.Message;
        }
        catch (Exception ex)
        {
            // Any failure, such as a parse error, a missing column or a data layer exception,
            // comes back as plain text in place of markup.
            return ex.Message;
        }
    }

    [Ajax.AjaxMethod]
    public string GetStudentAttdc(string rollno, string frmDate, string toDate)
    {
        try
        {
            string StudentName, Course, Semester, Branch;
            StringBuilder sbrtr = new StringBuilder();
            // The student's details come back through out parameters; a null table is reported as
            // an invalid roll number.
            DataTable dtrslt = dal.GetStudentAttendance(rollno, General.DateConversion(frmDate), General.DateConversion(toDate), out StudentName, out Course, out Semester, out Branch);
            if (dtrslt != null)
            {
                // An empty name produces an empty response with no message.
                if (StudentName != "")
                {
                    sbrtr.Append("<table width='100%' cellspacing='2' cellpadding='2'>");
                    sbrtr.Append("<tr align='left'>");
                    sbrtr.Append("<td style='width:15%' align='right'>Name</td><td style='width:35%'><b>" + StudentName + "</b></td>");
                    sbrtr.Append("<td style='width:15%' align='right'>Course</td><td style='width:35%'><b>" + Course + "</b></td>");
                    sbrtr.Append("<tr align='left'>");
                    sbrtr.Append("<td style='width:15%' align='right'>Branch</td><td style='width:35%'><b>" + Branch + "</b></td>");
                    sbrtr.Append("<td style='width:15%' align='right'>Semester</td><td style='width:35%'><b>" + Semester + "</b></td>");
                    sbrtr.Append("</tr></table>");

                    if (dtrslt.Columns.Count > 0)
                    {
                        sbrtr.Append("<table border='0' width='100%' cellspacing='2' cellpadding='2' class='gvStyle'>");
                        sbrtr.Append("<th class='gvHeaderStyle'>Date of Attendance</th>");
                        // Column 0 is the date, under the fixed heading; the remaining columns use
                        // the data's own column names.
                        for (int i = 1; i < dtrslt.Columns.Count; i++)
                        {
                            sbrtr.Append("<th class='gvHeaderStyle'>" + dtrslt.Columns[i].ColumnName + "</th>");
                        }
                        for (int i = 0; i < dtrslt.Rows.Count; i++)
                        {
                            sbrtr.Append("<tr>");
                            int ctr = dtrslt.Columns.Count;
                            for (int j = 0; j < ctr; j++)
                            {
                                if (j == 0)
                                {
                                    // The date text is parsed with the current culture; text that
                                    // does not parse throws, and the catch returns the message.
                                    DateTime dattr = DateTime.Parse(dtrslt.Rows[i][j].ToString());
                                    if (dattr.Date.DayOfWeek == DayOfWeek.Sunday)
                                    {
                                        // A Sunday row becomes one centred cell spanning every
                                        // column, and break skips the rest of that row's cells.
                                        sbrtr.Append("<td colspan='" + ctr + "' align='center' style='color:red'>" + "--- " + "Sunday" + " ---");
                                        break;
                                    }
                                    // Other dates are rendered in dd-MM-yyyy form.
                                    sbrtr.Append("<td>" + DateTime.Parse(dtrslt.Rows[i][j].ToString()).ToString("dd-MM-yyyy") + "</td>");
                                }
                                else
                                {
                                    sbrtr.Append("<td>" + dtrslt.Rows[i][j].ToString() + "</td>");
                                }
                            }
                            sbrtr.Append("</tr>");
                        }
                        sbrtr.Append("</table>");
                    }
                    else
                    {
                        // Reached only when the table has no columns at all; a table with columns
                        // but no rows produces headers only.
                        sbrtr.Append("<br/><span class='subMainHead'>" + "No data fount" + "</span>");
                    }
                }
            }
            else
            {
                sbrtr.Append("<b class='subMainHead'>Invalid RollNumber</b>");
            }
            return sbrtr.ToString();
        }
        catch (Exception ex)
        {
            // Errors are returned as text in place of markup.
            return ex.Message;
        }
    }
}
