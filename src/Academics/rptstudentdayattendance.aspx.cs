/*
 * Serves the attendance reports. The course, branch, semester, subject, date and period lists are
 * filled in the browser with option markup returned by the Ajax methods, so the server-side
 * controls never hold those items. For that reason the button handlers read the chosen values
 * straight from the posted form through Posted. Each handler fetches a DataTable, names it and
 * hands it to the Crystal report viewer. StudentDaywiseAttendance instead builds a complete HTML
 * report, walking the semester one day at a time and marking each period present, absent or not
 * applicable.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Security.Cryptography;
using System.Text;
using System.Data;
using System.Data.SqlClient;
using System.Web.Profile;

public partial class Academics_rptstudentdayattendance : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Exposes the Ajax.AjaxMethod members of this page to its script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_rptstudentdayattendance));
        if (!IsPostBack)
        {
            // The month list gets twelve items: the text comes from General.GetMonthName and the
            // value is the month number 1 to 12.
            for (int month = 1; month <= 12; month++)
                ddlMonth.Items.Add(new System.Web.UI.WebControls.ListItem(General.GetMonthName(month, true), month.ToString()));
            // The year list holds exactly two entries, the current year in Indian time first and
            // then the year before it.
            int year = General.ConvertUTCTimeToIndianTime().Year;
            ddlYear.Items.Add(year.ToString());
            ddlYear.Items.Add((year - 1).ToString());
        }
    }

    /// <summary>
    /// The value the user picked in a list that the page's script fills
    /// </summary>
    int Posted(System.Web.UI.WebControls.DropDownList list)
    {
        int value;
        // The raw form value is read by the control's UniqueID because options added by script are
        // not in the control's server-side items. A missing or non-numeric value gives 0, the same
        // as the "-Select-" placeholder.
        return int.TryParse(Request.Form[list.UniqueID], out value) ? value : 0;
    }

    /// <summary>
    /// Builds option markup: first is placed unchanged at the start, then one option per row, with
    /// the row's valueField as value and its HTML-encoded textField as text. For example, first
    /// "&lt;option value='0'&gt;-Select-&lt;/option&gt;" and two course rows give three options.
    /// </summary>
    static string Options(DataTable table, string valueField, string textField, string first)
    {
        StringBuilder sb = new StringBuilder(first);
        foreach (DataRow dr in table.Rows)
            sb.Append("<option value='" + dr[valueField] + "'>" + HttpUtility.HtmlEncode(dr[textField].ToString()) + "</option>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string GetCourse()
    {
        // Course options led by a "-Select-" option with value 0, which Posted also returns when
        // nothing is chosen.
        return Options(new CAPAdminDAL().GetCourses(false).Tables[0], "courseid", "coursename", "<option value='0'>-Select-</option>");
    }

    [Ajax.AjaxMethod]
    public string FillBranch(int courseId)
    {
        // Branches come from the first table of GetBranchesAndSemestersByCourseId. No placeholder
        // is added.
        return Options(new CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId).Tables[0], "branchid", "branchname", "");
    }

    [Ajax.AjaxMethod]
    public string FillSemester(int courseId, int branchId)
    {
        // Semesters come from the second table of the same data set.
        DataView semesters = new CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId).Tables[1].DefaultView;
        // The filter keeps only rows whose batch is not empty, and ToTable copies just those rows
        // into the table passed to Options.
        semesters.RowFilter = "batch<>''";
        return Options(semesters.ToTable(), "semesterid", "semestername", "");
    }

    [Ajax.AjaxMethod]
    public string FillSubjects(int courseId, int branchId, int semesterId)
    {
        // Subject options for the course, branch and semester, led by "-Select-" with value 0.
        return Options(new CAPAdminDAL().GetSubjects(courseId, branchId, semesterId).Tables[0], "subjectid", "subjectname", "<option value='0'>-Select-</option>");
    }

    [Ajax.AjaxMethod]
    public string FillSubject(int courseId, int branchId, int semesterId)
    {
        // Returns the same markup as FillSubjects under a second name the script can call.
        return FillSubjects(courseId, branchId, semesterId);
    }

    /// <summary>
    /// The dates a subject was held on and its periods (with All), for the class-wise report's lists
    /// </summary>
    [Ajax.AjaxMethod]
    public string[] FillPeriod(int courseId, int branchId, int semesterId, int subjectId)
    {
        DataSet ds = new CAPAdminDAL().GetSubjectClassesHeld(courseId, branchId, semesterId, subjectId);
        // Element 0 holds one option per date the subject was held, with doa as both value and
        // text. Element 1 holds the periods, led by "All" with value 0.
        return new string[] { Options(ds.Tables[0], "doa", "doa", ""), Options(ds.Tables[1], "periodno", "periodno", "<option value='0'>All</option>") };
    }

    /// <summary>
    /// Class-wise attendance: the class's students present or absent in the subject's periods of the date
    /// </summary>
    protected void btnGetWeeklyReports_Click1(object sender, EventArgs e)
    {
        // Every cascading value comes through Posted. The date is the posted text converted by
        // General.DateConversion, and a period of 0 is the "All" option.
        DataTable report = new CAPAdminDAL().GetClassWiseAttendance(Posted(ddlCourse), Posted(ddlBranch), Posted(ddlSemester), Posted(ddlSubjects),
            General.DateConversion(Request.Form[ddlDate.UniqueID]), Posted(ddlPeriod));
        // The table name includes the date text exactly as posted.
        report.TableName = "Class Wise Attendance " + Request.Form[ddlDate.UniqueID];
        CrystalReportViewer1.ReportSource = report;
    }

    /// <summary>
    /// Subject attendance: the students' classes held and attended in the subject in the month
    /// </summary>
    protected void btnGetSubAttReport_Click1(object sender, EventArgs e)
    {
        // Month and year are lists filled on the server, so their SelectedValue is available. The
        // other four values come through Posted.
        DataTable report = new CAPAdminDAL().GetSubjectAttendance(Posted(ddlCourse2), Posted(ddlBranch2), Posted(ddlSemester2), Posted(ddlSubject2),
            Convert.ToInt32(ddlMonth.SelectedValue), Convert.ToInt32(ddlYear.SelectedValue));
        report.TableName = "Subject Attendance " + ddlMonth.SelectedItem.Text + " " + ddlYear.SelectedValue;
        CrystalReportViewer1.ReportSource = report;
    }

    /// <summary>
    /// Shortage of attendance: the students of the course and branch below the given percentage
    /// </summary>
    protected void btnshortageofAttendance_Click(object sender, EventArgs e)
    {
        int percentage;
        // If the text does not parse, percentage stays 0.
        int.TryParse(txtdays.Text, out percentage);
        DataTable report = new CAPAdminDAL().GetAttendanceShortage(Posted(ddlCourse3), Posted(ddlBranch3), percentage);
        report.TableName = "Shortage Of Attendance Below " + percentage + "%";
        CrystalReportViewer1.ReportSource = report;
    }
    /// <summary>
    /// Gets Student Day Wise Attendance
    /// </summary>
    /// <param name="rollno"></param>
    /// <returns></returns>
    [Ajax.AjaxMethod]
    public string StudentDaywiseAttendance(string rollno)
    {
        StringBuilder sbReport = new StringBuilder();
        CAPAdminDAL objAdmin = new CAPAdminDAL();
        string message = string.Empty;
        // A non-empty message from the data layer replaces the whole report (see the else branch
        // below).
        DataSet dsAttendance = objAdmin.GetStudentDaywiseAttendance(rollno, out message);
        if (message == string.Empty)
        {
            // Four tables are expected: 0 is the attendance rows, 1 the holidays, 2 the leaves and
            // 3 the student's electives. With fewer tables or a null set, an empty string is
            // returned.
            if (dsAttendance != null && dsAttendance.Tables.Count >= 4)
            {
                DataTable dtAttendance = dsAttendance.Tables[0];
                DataTable dtHolidays = dsAttendance.Tables[1];
                DataTable dtLeaves = dsAttendance.Tables[2];
                DataTable dtElectives = dsAttendance.Tables[3];
                // The student and semester header fields, the period count and the batch are all
                // read from the first attendance row.
                DataRow dr = dtAttendance.Rows[0];
                DateTime startdate = Convert.ToDateTime(dr["semstartdate"]);
                DateTime enddate = Convert.ToDateTime(dr["semenddate"]);
                sbReport.Append("<div id='tblReport' style='background-color:White'>");
                sbReport.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                sbReport.Append("<tr><td align='center'>" + General.ReportHead("Semester Detailed Attendance") + "</td></tr>");
                sbReport.Append("<tr><td valign='top'>");
                sbReport.Append("<table width='100%' cellpadding='2' cellspacing='0' class='reportData2'>");
                sbReport.Append("<tr>");
                sbReport.Append("<td align='left' style='width:50%'>Name of the Student:" + HttpUtility.HtmlEncode(dr["studentname"].ToString()) + "</td>");
                sbReport.Append("<td align='left' >Roll Number:" + HttpUtility.HtmlEncode(rollno) + "</td>");
                sbReport.Append("</tr>");
                sbReport.Append("<tr>");
                sbReport.Append("<td align='left'>Semester Starting Date:" + General.IndianDateFormat(startdate) + "</td>");
                sbReport.Append("<td align='left' >Semester Ending Date:" + General.IndianDateFormat(enddate) + "</td>");
                sbReport.Append("</tr>");
                sbReport.Append("<tr>");
                sbReport.Append("<td align='left'>Course:" + HttpUtility.HtmlEncode(dr["course"].ToString()) + ((dr["branch"].ToString() != string.Empty) ? ", " + HttpUtility.HtmlEncode(dr["branch"].ToString()) : string.Empty) + "</td>");
                sbReport.Append("<td align='left' >Semester:" + HttpUtility.HtmlEncode(dr["semester"].ToString()) + "</td>");
                sbReport.Append("</tr>");
                sbReport.Append("<tr>");
                sbReport.Append("<td align='left'>Acadamic Year:" + General.AcadamicYear + "</td>");
                sbReport.Append("<td align='left' >Report Generated On:" + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()) + "</td>");
                sbReport.Append("</tr>");
                sbReport.Append("</table>");
                sbReport.Append("</td></tr>");
                // noofperiods sets the number of P1..Pn columns. The total rows later span
                // noofperiods + 3 columns (Sl.No, Date, Day and the periods), so their figures sit
                // under Total Present and Total Absent.
                int noofperiods = Convert.ToInt16(dr["noofperiods"]);
                sbReport.Append("<tr><td valign='top'>");
                sbReport.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                sbReport.Append("<tr class='reportHeading2WithBackground'>");
                sbReport.Append("<td align='center'>Sl.No</td>");
                sbReport.Append("<td align='center'>Date</td>");
                sbReport.Append("<td align='center'>Day</td>");
                for (int i = 1; i <= noofperiods; i++)
                {
                    sbReport.Append("<td align='center'>P" + i + "</td>");
                }
                sbReport.Append("<td align='center'>Total<br/>Present</td>");
                sbReport.Append("<td align='center'>Total<br/>Absent</td>");
                sbReport.Append("</tr>");
                // Clipping the end date to the current Indian time keeps future days out of the
                // report.
                if (enddate > General.ConvertUTCTimeToIndianTime())
                {
                    enddate = General.ConvertUTCTimeToIndianTime();
                }
                int sno = 1;
                // The student's batch decides which lab ('L') periods count for them.
                int batchid = Convert.ToInt16(dr["batchid"]);
                int totpresent = 0, totabsent = 0;
                int monpresent = 0, monabsent = 0;
                int curmonth = 0;
                // One pass per calendar day. sno counts only the days that are actually written as
                // rows.
                while (startdate <= enddate)
                {
                    curmonth = startdate.Month;
                    // Holidays are matched on the doa text produced by the same date format. A
                    // holiday of type 'F' skips the day entirely. Other holiday types fall through
                    // and are handled like ordinary days.
                    DataRow[] drs = dtHolidays.Select("doa='" + General.IndianDateFormat(startdate) + "'");
                    if (drs.Length > 0)
                    {
                        DataRow drholiday = drs[0];
                        if (Convert.ToChar(drholiday["holidayType"]) == 'F')
                        {
                            startdate = startdate.AddDays(1);
                            continue;
                        }
                    }
                    // A day gets a row only if some attendance row carries its date.
                    DataRow[] drr = dtAttendance.Select("doa='" + General.IndianDateFormat(startdate) + "'");
                    if (drr.Length > 0)
                    {
                        int present = 0, absent = 0;
                        sbReport.Append("<tr>");
                        DataRow drindispay = drr[0];
                        // When isIndisciplinelog is null, the day is always listed (else branch).
                        // Otherwise it is listed only when that flag reads "False" and ChangedOne
                        // or ChangedTwo reads "True". Any other day is left out of both the rows
                        // and the totals.
                        if (drindispay["isIndisciplinelog"] != DBNull.Value)
                        {
                            if (drindispay["isIndisciplinelog"].ToString() == "False" && (drindispay["ChangedOne"].ToString() == "True" || drindispay["ChangedTwo"].ToString() == "True"))
                            {
                                sbReport.Append("<td class='cellBorder' align='center'>" + sno + "</td>");
                                sbReport.Append("<td class='cellBorder' align='center'>" + General.IndianDateFormat(startdate) + "</td>");
                                sbReport.Append("<td class='cellBorder' align='center'>" + startdate.ToString("ddd") + "</td>");
                                for (int per = 1; per <= noofperiods; per++)
                                {
                                    sbReport.Append("<td class='cellBorder' align='center'>");
                                    // Looks up this date and period. If no row is found, the cell
                                    // shows "-" and nothing is counted.
                                    drs = dtAttendance.Select("doa='" + General.IndianDateFormat(startdate) + "' and periodno=" + per);
                                    if (drs.Length > 0)
                                    {
                                        // The subject type is taken from the first matching row.
                                        // An 'L' period counts if any of its rows has the
                                        // student's batch or batch 0. A 'Z' period counts if any
                                        // of its subject ids appears as an electiveid in the
                                        // student's elective table. Any other type always counts.
                                        char type = Convert.ToChar(drs[0]["subjecttype"]);
                                        bool isvalid = false;
                                        if (type == 'L')
                                        {
                                            foreach (DataRow drsub in drs)
                                            {
                                                int batch = Convert.ToInt16(drsub["batchid"]);
                                                if (batch == batchid || batch == 0)
                                                {
                                                    isvalid = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else if (type == 'Z')
                                        {
                                            foreach (DataRow drsub in drs)
                                            {
                                                DataRow[] drselective = dtElectives.Select("electiveid=" + drsub["subjectid"].ToString());
                                                if (drselective.Length > 0)
                                                {
                                                    isvalid = true;
                                                    break;
                                                }
                                            }
                                        }
                                        else
                                        {
                                            isvalid = true;
                                        }
                                        if (isvalid)
                                        {
                                            // A counted period is absent if a leave row exists for
                                            // this date and period, and present otherwise. For
                                            // example, with six periods, a leave in period 3 and
                                            // period 5 a lab for another batch, the row reads P P
                                            // A P - P: 4 present, 1 absent.
                                            drs = dtLeaves.Select("doa='" + General.IndianDateFormat(startdate) + "' and periodno=" + per);
                                            if (drs.Length == 0)
                                            {
                                                sbReport.Append("P");
                                                present++;
                                            }
                                            else
                                            {
                                                sbReport.Append("A");
                                                absent++;
                                            }
                                        }
                                        else
                                        {
                                            sbReport.Append("-");
                                        }
                                    }
                                    else
                                    {
                                        sbReport.Append("-");
                                    }
                                    sbReport.Append("</td>");
                                }
                                sbReport.Append("<td align='center' class='cellBorder'>" + present + "</td>");
                                sbReport.Append("<td align='center' class='cellBorder'>" + absent + "</td>");
                                // Each day's counts go into both the running month totals and the
                                // semester totals.
                                monpresent += present; monabsent += absent;
                                totpresent += present; totabsent += absent;
                                sbReport.Append("</tr>");
                                sno++;
                            }
                        }
                        else
                        {
                            // Same cells and counting as the branch above, without the change-flag
                            // condition.
                            sbReport.Append("<td class='cellBorder' align='center'>" + sno + "</td>");
                            sbReport.Append("<td class='cellBorder' align='center'>" + General.IndianDateFormat(startdate) + "</td>");
                            sbReport.Append("<td class='cellBorder' align='center'>" + startdate.ToString("ddd") + "</td>");
                            for (int per = 1; per <= noofperiods; per++)
                            {
                                sbReport.Append("<td class='cellBorder' align='center'>");
                                // Same per-period rule as above: the subject type decides whether
                                // the period counts, then the leave table decides between P and A.
                                drs = dtAttendance.Select("doa='" + General.IndianDateFormat(startdate) + "' and periodno=" + per);
                                if (drs.Length > 0)
                                {
                                    char type = Convert.ToChar(drs[0]["subjecttype"]);
                                    bool isvalid = false;
                                    if (type == 'L')
                                    {
                                        foreach (DataRow drsub in drs)
                                        {
                                            int batch = Convert.ToInt16(drsub["batchid"]);
                                            if (batch == batchid || batch == 0)
                                            {
                                                isvalid = true;
                                                break;
                                            }
                                        }
                                    }
                                    else if (type == 'Z')
                                    {
                                        foreach (DataRow drsub in drs)
                                        {
                                            DataRow[] drselective = dtElectives.Select("electiveid=" + drsub["subjectid"].ToString());
                                            if (drselective.Length > 0)
                                            {
                                                isvalid = true;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        isvalid = true;
                                    }
                                    if (isvalid)
                                    {
                                        drs = dtLeaves.Select("doa='" + General.IndianDateFormat(startdate) + "' and periodno=" + per);
                                        if (drs.Length == 0)
                                        {
                                            sbReport.Append("P");
                                            present++;
                                        }
                                        else
                                        {
                                            sbReport.Append("A");
                                            absent++;
                                        }
                                    }
                                    else
                                    {
                                        sbReport.Append("-");
                                    }
                                }
                                else
                                {
                                    sbReport.Append("-");
                                }
                                sbReport.Append("</td>");
                            }
                            sbReport.Append("<td align='center' class='cellBorder'>" + present + "</td>");
                            sbReport.Append("<td align='center' class='cellBorder'>" + absent + "</td>");
                            monpresent += present; monabsent += absent;
                            totpresent += present; totabsent += absent;
                            sbReport.Append("</tr>");
                            sno++;
                        }
                    }
                    // The date is advanced before the check so the month total is written after
                    // the last processed day of a month, or after the final day of the range.
                    startdate = startdate.AddDays(1);
                    if (startdate.Month != curmonth || startdate > enddate)
                    {
                        // A month with no counted periods gets no total row.
                        if (monpresent > 0 || monabsent > 0)
                        {
                            sbReport.Append("<tr>");
                            // With 7 periods the label cell spans 10 columns, leaving the two
                            // totals under the Total Present and Total Absent headings.
                            sbReport.Append("<td align='right' colspan='" + (noofperiods + 3) + "' class='cellBorder'><b>" + General.GetMonthName(curmonth, true) + " Total</b></td>");
                            sbReport.Append("<td align='center' class='cellBorder'><b>" + monpresent + "</b></td>");
                            sbReport.Append("<td align='center' class='cellBorder'><b>" + monabsent + "</b></td>");
                            sbReport.Append("</tr>");
                            monpresent = 0; monabsent = 0;
                        }
                    }
                }
                // The semester total row is always written, even when both totals are 0.
                sbReport.Append("<tr>");
                sbReport.Append("<td align='right' colspan='" + (noofperiods + 3) + "' class='cellBorder'><b>Semester Total</b></td>");
                sbReport.Append("<td align='center' class='cellBorder'><b>" + totpresent + "</b></td>");
                sbReport.Append("<td align='center' class='cellBorder'><b>" + totabsent + "</b></td>");
                sbReport.Append("</tr>");
                sbReport.Append("</table>");
                sbReport.Append("</td></tr>");
                sbReport.Append("</table>");
                sbReport.Append("</div><br/>");
                // The script passed here empties #divreport and calls ResizeIFrame.
                sbReport.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
            }
        }
        else
        {
            // The data layer's message is placed in the span as it was returned.
            sbReport.Append("<span class='style24'>" + message + "</span>");
        }
        return sbReport.ToString();
    }
}
