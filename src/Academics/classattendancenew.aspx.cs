/*
 * Serves an attendance page: methods marked AjaxMethod return HTML option lists, a fingerprint
 * calendar and student-by-period attendance tables built from CAPAdminDAL data, and postback
 * handlers bind a GridView of one period's attendance and give DataTables to a Crystal report
 * viewer. Page_Load registers the class on every request so the page's script can call those
 * methods. btnRefresh_clicked stores the date, subject, section and period in ViewState, and the
 * unplanned-period, save and grid methods read them back, so a refresh must come first. The
 * ShowClassAttendance methods put batch ids in cell names and periods in titles. Those attributes
 * match the parallel arrays that SaveAttendanceByFaculty turns into the tables it saves.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;

public partial class Academics_classattendancenew : System.Web.UI.Page
{
    /// <summary>
    /// Data-access object used by the Ajax methods below. Each of them assigns a new CAPAdminDAL to
    /// it before use, so no call depends on a value left by an earlier one. The other methods
    /// create local instances instead.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration runs on every request, postbacks included, so the page's script can call
        // the AjaxMethod members of this class and of AjaxGeneral.
        Utility.RegisterTypeForAjax(typeof(Academics_classattendancenew));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        ((HtmlGenericControl)Master.FindControl("MasterBody")).Attributes["onload"] = "_onBodyLoad()";
        // Turns on the section list of the course, branch and semester control on every load.
        CourseBranchSemester1.IsShowSection = true;
        // Convert.ToString turns a missing RoleId into an empty string, so sessions without a role
        // skip this branch. For role "1" the course, branch and semester lists all call the script
        // function _getList() when they change. The same role check picks ddlSubjects over
        // ddlSubjectsY in btnRefresh_clicked and btnreport_Click.
        if (Convert.ToString(Session["RoleId"]) == "1")
            CourseBranchSemester1.CourseMethods = CourseBranchSemester1.BranchMethods = CourseBranchSemester1.SemesterMethods = "_getList()";
    }

    #region Lists, strength, fingerprints and the attendance grid of the markup

    /// <summary>
    /// The value picked in a list that the page's script fills
    /// </summary>
    int Posted(DropDownList list)
    {
        // Reads the raw posted value by UniqueID rather than SelectedValue, because options added
        // in the browser are not in the list's server-side Items. A missing or non-numeric value
        // gives 0, which callers pass on as "none chosen". The -Select- option of GetCourse also
        // posts 0.
        int value;
        return int.TryParse(Request.Form[list.UniqueID], out value) ? value : 0;
    }

    /// <summary>
    /// Builds one option tag per row. The value field goes in as it is and the text is
    /// HTML-encoded. An empty table gives an empty string, so the list gets no options. Example:
    /// courseid 4 with coursename "A&amp;B" gives &lt;option
    /// value='4'&gt;A&amp;amp;B&lt;/option&gt;.
    /// </summary>
    static string Options(DataTable table, string valueField, string textField)
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in table.Rows)
            sb.Append("<option value='" + dr[valueField] + "'>" + HttpUtility.HtmlEncode(dr[textField].ToString()) + "</option>");
        return sb.ToString();
    }

    /// <summary>
    /// The year, month and day lists, and the index of this month in the month list
    /// </summary>
    [AjaxMethod]
    public string[] GetYearDate()
    {
        // All three lists and the month index come from the time converted by
        // General.ConvertUTCTimeToIndianTime, not from the server's local clock.
        DateTime today = General.ConvertUTCTimeToIndianTime();
        StringBuilder years = new StringBuilder(), months = new StringBuilder(), days = new StringBuilder();
        // Only two years are offered, the current one first and then the previous one.
        for (int year = today.Year; year >= today.Year - 1; year--)
            years.Append("<option value='" + year + "'>" + year + "</option>");
        for (int month = 1; month <= 12; month++)
            months.Append("<option value='" + month + "'>" + General.GetMonthName(month, true) + "</option>");
        // Days always run from 1 to 31 whatever the month, and today's day is preselected. A day
        // the chosen month lacks, such as 31 in a 30-day month, later makes the DateTime
        // constructor in btnRefresh_clicked throw.
        for (int day = 1; day <= 31; day++)
            days.Append("<option value='" + day + "'" + (day == today.Day ? " selected='selected'" : "") + ">" + day + "</option>");
        // The fourth element is a zero-based index into the month list, so in March it is "2".
        return new string[] { years.ToString(), months.ToString(), days.ToString(), (today.Month - 1).ToString() };
    }

    [AjaxMethod]
    public string GetCourse()
    {
        // The -Select- entry has value 0, the same value Posted returns when nothing was posted.
        return "<option value='0'>-Select-</option>" + Options(new NsCAPDAL.CAPAdminDAL().GetCourses(false).Tables[0], "courseid", "coursename");
    }

    [AjaxMethod]
    public string GetSections(int courseId, int branchId, int semesterId)
    {
        StringBuilder sb = new StringBuilder();
        // Section names come from General.GetSectionName, so each id must fit in an Int16 or
        // Convert.ToInt16 throws.
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetSections(courseId, branchId, semesterId).Tables[0].Rows)
            sb.Append("<option value='" + dr["sectionid"] + "'>" + General.GetSectionName(Convert.ToInt16(dr["sectionid"])) + "</option>");
        return sb.ToString();
    }

    /// <summary>
    /// The subjects of a semester the signed-in faculty member teaches
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string FillSubjectsY(int semesterId)
    {
        // Convert.ToInt32 turns a missing UserId into 0, so the DAL is asked for the subjects of
        // user 0 instead of failing. The Read session requirement is what gives this method access
        // to Session.
        return Options(new NsCAPDAL.CAPAdminDAL().GetFacultySubjects(Convert.ToInt32(HttpContext.Current.Session["UserId"]), semesterId).Tables[0], "subjectid", "subjectname");
    }

    /// <summary>
    /// The subjects of a class
    /// </summary>
    [AjaxMethod]
    public string FillSubject(int courseId, int branchId, int semesterId)
    {
        return Options(new NsCAPDAL.CAPAdminDAL().GetSubjects(courseId, branchId, semesterId).Tables[0], "subjectid", "subjectname");
    }

    [AjaxMethod]
    public string FillPeriod(int branchId)
    {
        // The period number serves as both the value and the text of each option.
        return Options(new NsCAPDAL.CAPAdminDAL().GetPeriods(branchId).Tables[0], "periodno", "periodno");
    }

    /// <summary>
    /// Today's strength of a section: present of all students
    /// </summary>
    [AjaxMethod]
    public string CalculateStrength(object objImg, int sectionId)
    {
        // Sums over all rows the DAL returns for today and the section. Example: rows with
        // Strength 30, Present 28 and Strength 25, Present 20 give "Present 48 of 55". No rows
        // give "Present 0 of 0".
        int strength = 0, present = 0;
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetStrength(General.ConvertUTCTimeToIndianTime(), sectionId).Rows)
        {
            strength += Convert.ToInt32(dr["Strength"]);
            present += Convert.ToInt32(dr["Present"]);
        }
        return "Present " + present + " of " + strength;
    }

    /// <summary>
    /// Today's strength of each class of the chosen section (all when none is chosen)
    /// </summary>
    protected void btnGetStrength_Click(object sender, EventArgs e)
    {
        // Posted(ddlSections) is 0 when no section was posted. The date is always today's
        // converted time, so this button reports only the current day.
        DataTable report = new NsCAPDAL.CAPAdminDAL().GetStrength(General.ConvertUTCTimeToIndianTime(), Posted(ddlSections));
        // The table name carries today's date in General.IndianDateFormat, and the table itself
        // becomes the viewer's report source.
        report.TableName = "Strength On " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime());
        CrystalReportViewer1.ReportSource = report;
    }

    /// <summary>
    /// The month's calendar with the fingerprint records of each day of the subject's class and section; a day's
    /// check box syncs its records into the period's attendance
    /// </summary>
    [AjaxMethod]
    public string ShowCalendar(object e, int year, int month, int secs, int sub, int period)
    {
        // One row per day of the month that has records, with day, punched and strength columns
        // that are looked up per date below.
        DataTable days = new NsCAPDAL.CAPAdminDAL().GetFingerprintDays(year, month, secs, sub);
        StringBuilder sb = new StringBuilder("<table class='popupTable' id='tblFingerprints'><tr class='gvHeaderStyle'>");
        foreach (string dayName in new string[] { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" })
            sb.Append("<td>" + dayName + "</td>");
        sb.Append("</tr><tr>");
        // The number of leading blank cells equals the weekday number of the 1st, with Sunday as
        // 0. A month starting on a Wednesday gets three empty cells before day 1.
        DateTime first = new DateTime(year, month, 1);
        for (int i = 0; i < (int)first.DayOfWeek; i++)
            sb.Append("<td></td>");
        // Walks every date of the month. The loop stops when AddDays crosses into the next month,
        // so 28 to 31 cells are written.
        for (DateTime day = first; day.Month == month; day = day.AddDays(1))
        {
            // Each Sunday starts a new row. The 1st is the exception when it is a Sunday, because
            // the first week's row was already opened after the header.
            if (day.DayOfWeek == DayOfWeek.Sunday && day.Day > 1)
                sb.Append("</tr><tr>");
            // Only the first matching row is shown. A day without a row gets just its number and
            // no check box.
            DataRow[] punched = days.Select("day=" + day.Day);
            sb.Append("<td align='center'>" + day.Day);
            // The arguments of fnSyncCheck follow InsertSyncAll's parameter order: day, month,
            // section, subject, period, year, then the box's checked state.
            if (punched.Length > 0)
                sb.Append("<br/><span title='students with fingerprints'>" + punched[0]["punched"] + "/" + punched[0]["strength"] + "</span><br/><input type='checkbox' " +
                    "onclick='_getsync(" + day.Day + ");fnSyncCheck(" + day.Day + "," + month + "," + secs + "," + sub + "," + period + "," + year + ",this.checked)'/>");
            sb.Append("</td>");
        }
        return sb.Append("</tr></table>").ToString();
    }

    /// <summary>
    /// Syncs a day's fingerprint records into the attendance of the subject's period (when val is set)
    /// </summary>
    [AjaxMethod]
    public string InsertSyncAll(int dy, int mnth, int sectionId, int subjectId, int periodId, int year, bool val)
    {
        // Unchecking a day does nothing on the server. Only val true reaches the DAL, and false
        // returns an empty string.
        if (!val)
            return string.Empty;
        // An impossible date, such as day 30 of February, makes the DateTime constructor throw
        // before the DAL is called. The DAL's result string goes back to the script unchanged.
        return new NsCAPDAL.CAPAdminDAL().SyncFingerprintAttendance(new DateTime(year, mnth, dy), sectionId, subjectId, periodId);
    }

    /// <summary>
    /// Shows the attendance grid of the chosen subject, section, period and day
    /// </summary>
    protected void btnRefresh_clicked(object sender, EventArgs e)
    {
        // Role "1" reads ddlSubjects and every other role reads ddlSubjectsY.
        DropDownList subjects = Convert.ToString(Session["RoleId"]) == "1" ? ddlSubjects : ddlSubjectsY;
        // These four ViewState values are the state the later handlers read, so this button must
        // run before a save or an unplanned-period change can work. Math.Max raises a missing
        // month or day from 0 to 1 so the date can be built. A missing year stays 0 and makes the
        // constructor throw.
        ViewState["doa"] = new DateTime(Posted(ddlYear), Math.Max(Posted(ddlMonth), 1), Math.Max(Posted(ddlDate), 1));
        ViewState["subject"] = Posted(subjects);
        ViewState["section"] = Posted(ddlSections);
        ViewState["period"] = Posted(ddlPeriod);
        // Passing true rebuilds the unplanned-period list for the new day and section.
        ShowAttendanceGrid(true);
    }

    /// <summary>
    /// Shows the grid of an unplanned period of the same day
    /// </summary>
    protected void ddlUnPlannedSubs_SelectedIndexChanged(object sender, EventArgs e)
    {
        // Values have the form period_subject written by ShowAttendanceGrid, so "4_17" gives
        // period 4 and subject 17. The -Select- value "0" splits into one part and returns without
        // changes.
        string[] periodSubject = ddlUnPlannedSubs.SelectedValue.Split('_');
        if (periodSubject.Length < 2)
            return;
        // Only the period and subject are replaced. The date and section stay from the last
        // refresh, so a following save writes to this unplanned period.
        ViewState["period"] = int.Parse(periodSubject[0]);
        ViewState["subject"] = int.Parse(periodSubject[1]);
        // false keeps the list as it is, so the user's selection survives the rebind.
        ShowAttendanceGrid(false);
    }

    /// <summary>
    /// Saves the status and remarks of each student of the grid
    /// </summary>
    protected void btnManageAttendance_Click(object sender, EventArgs e)
    {
        // Without a refresh there is no date in ViewState, so the save does nothing.
        if (ViewState["doa"] == null)
            return;
        NsCAPDAL.CAPAdminDAL dal = new NsCAPDAL.CAPAdminDAL();
        // One DAL call per grid row, each passing the ViewState date, period, subject and section,
        // the row's StudentId from DataKeys, the P or A status from its list and the trimmed
        // remarks.
        foreach (GridViewRow row in gvStudentAttnedance.Rows)
        {
            dal.SavePeriodAttendance((DateTime)ViewState["doa"], (int)ViewState["period"], (int)ViewState["subject"], (int)ViewState["section"],
                Convert.ToInt32(gvStudentAttnedance.DataKeys[row.RowIndex].Value), ((DropDownList)row.FindControl("ddlAttendanceStatus")).SelectedValue,
                ((TextBox)row.FindControl("txtRemarks")).Text.Trim());
        }
        // Rebinding reloads what was stored, and false leaves the unplanned list and its selection
        // untouched.
        ShowAttendanceGrid(false);
    }

    /// <summary>
    /// Reads the date, subject, section and period from ViewState, and the unboxing casts throw if
    /// btnRefresh_clicked has not stored them yet. The DAL's first table feeds the grid, and its
    /// second table lists the day's other periods.
    /// </summary>
    void ShowAttendanceGrid(bool fillUnplanned)
    {
        DataSet ds = new NsCAPDAL.CAPAdminDAL().GetPeriodAttendance((DateTime)ViewState["doa"], (int)ViewState["subject"], (int)ViewState["section"], (int)ViewState["period"]);
        // Set before DataBind so that DataKeys holds each row's StudentId for
        // btnManageAttendance_Click.
        gvStudentAttnedance.DataKeyNames = new string[] { "StudentId" };
        gvStudentAttnedance.DataSource = ds.Tables[0];
        gvStudentAttnedance.DataBind();
        if (fillUnplanned)
        {
            // Cleared before refilling so repeated refreshes don't pile up items. -Select- comes
            // first with value 0.
            ddlUnPlannedSubs.Items.Clear();
            ddlUnPlannedSubs.Items.Add(new ListItem("-Select-", "0"));
            // The text is the period column. The value joins periodno and subjectid with an
            // underscore, which is the format ddlUnPlannedSubs_SelectedIndexChanged splits.
            foreach (DataRow dr in ds.Tables[1].Rows)
                ddlUnPlannedSubs.Items.Add(new ListItem(dr["period"].ToString(), dr["periodno"] + "_" + dr["subjectid"]));
        }
    }

    protected void gvStudentAttnedance_OnRowDataBound(object sender, GridViewRowEventArgs e)
    {
        // Header, footer and pager rows have no status list.
        if (e.Row.RowType != DataControlRowType.DataRow)
            return;
        DropDownList status = (DropDownList)e.Row.FindControl("ddlAttendanceStatus");
        // The two options are added on each bind, and then the stored status from the label is
        // selected. Label text other than "P" or "A" makes the SelectedValue assignment throw.
        status.Items.Add(new ListItem("Present", "P"));
        status.Items.Add(new ListItem("Absent", "A"));
        status.SelectedValue = ((Label)e.Row.FindControl("lblAttendanceStatus")).Text;
    }

    /// <summary>
    /// The grid's save buttons show with its students
    /// </summary>
    protected void gvStudentAttnedance_PreRender(object sender, EventArgs e)
    {
        // PreRender runs after the click handlers, so the buttons follow the latest binding. An
        // empty or unbound grid hides them.
        btnviewY.Visible = btnViewReportY.Visible = gvStudentAttnedance.Rows.Count > 0;
    }

    /// <summary>
    /// The attendance report of the chosen subject and section in the chosen month
    /// </summary>
    protected void btnreport_Click(object sender, EventArgs e)
    {
        DropDownList subjects = Convert.ToString(Session["RoleId"]) == "1" ? ddlSubjects : ddlSubjectsY;
        // Subject, section, month and year come from the lists as posted, and each is 0 when
        // missing.
        DataTable report = new NsCAPDAL.CAPAdminDAL().GetSubjectMonthAttendance(Posted(subjects), Posted(ddlSections), Posted(ddlMonth), Posted(ddlYear));
        // Math.Max keeps GetMonthName from receiving month 0 when no month was posted. The year is
        // printed as posted.
        report.TableName = "Attendance " + General.GetMonthName(Math.Max(Posted(ddlMonth), 1), true) + " " + Posted(ddlYear);
        CrystalReportViewer1.ReportSource = report;
    }

    #endregion

    /// <summary>
    /// Builds, for the signed-in faculty member, one HTML table of students against the day's
    /// period-subject columns and extra classes, then a topics table and Save and Cancel buttons.
    /// Each column first gets a taken flag in isSubjectToBeDisabled. The header boxes, student
    /// cells and topics rows then walk the columns in the same order, so the array index lines up
    /// across passes. A span with a message is returned instead when the DAL reports one or finds
    /// nothing.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowClassAttendance(int branchId, int semesterId, int section, string doa)
    {
        StringBuilder sbData = new StringBuilder();
        int userid = 0;

        // Without a UserId in session, 0 is passed to the DAL as the user.
        if (HttpContext.Current.Session["UserId"] != null)
        {
            userid = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
        }

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The posted date string is converted by General.DateConversion before it reaches the DAL.
        doa = General.DateConversion(doa);

        string strMessage = string.Empty;
        string strVirtualId = string.Empty;
        // A non-empty message from the DAL replaces the whole output. strVirtualId is used later
        // to name the student table.
        DataSet ds = objAdmin.ShowFacultySubjectsOnDay(branchId, semesterId, section, doa, userid, out strMessage, out strVirtualId);

        if (strMessage == string.Empty)
        {
            // Tables are read by position: subjects, students and absentees at 0 to 2, then extra
            // classes, plan, electives and elective absentees at 4 to 7.
            DataTable dtSubjects = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataTable dtAbsentees = ds.Tables[2];
            DataTable dtExtraClass = ds.Tables[4];
            DataTable dtPlan = ds.Tables[5];
            DataTable dtElectives = ds.Tables[6];
            DataTable dtElectivesAbsentees = ds.Tables[7];

            // Scheduled subjects or extra classes alone are enough to draw the table.
            if (dtSubjects.Rows.Count > 0 || dtExtraClass.Rows.Count > 0)
            {
                // ToTable with distinct true collapses rows that share a period and subject, so a
                // subject split into batches gets one column. Example: rows (period 1, subject 5,
                // batch 1), (1, 5, 2) and (2, 7, 0) give two columns, (1, 5) and (2, 7). The
                // Select then sorts them by period.
                DataTable dtOrderbyPeriod = dtSubjects.DefaultView.ToTable(true, "Period", "SubjectId");
                DataRow[] rowsOrderByPeriod = dtOrderbyPeriod.Select(string.Empty, "Period");

                // Sized by all subject rows plus the extra classes. That is at least the number of
                // distinct columns plus the extras, so every index used below stays in range.
                // Period columns take the first slots and extras follow them.
                bool[] isSubjectToBeDisabled = new bool[dtSubjects.Rows.Count + dtExtraClass.Rows.Count];

                int index = 0;
                DataRow[] dr = null;
                // A column is marked taken when dtAbsentees already holds a matching row. A taken
                // column is drawn with every box disabled.
                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    if (dr.Length > 0)
                    {
                        // Type L columns match by period and the first row's batch. Other types
                        // match by period and subject, and type T falls back to any row for the
                        // period when that finds nothing.
                        char subjectType = Convert.ToChar(dr[0]["subjecttype"]);
                        if (subjectType == 'L')
                        {
                            dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString() + " And BatchId=" + dr[0]["BatchId"].ToString());
                        }
                        else
                        {
                            dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString() + " And SubjectId=" + dr[0]["SubjectId"].ToString());

                            if (dr.Length == 0 && subjectType == 'T')
                            {
                                dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString());
                            }
                        }
                    }
                    else
                    {
                        dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString());
                    }

                    // Example: an absentee row for period 3 and subject 5 sets the flag of column
                    // (3, 5) to true.
                    if (dr.Length == 0)
                    {
                        isSubjectToBeDisabled[index] = false;
                    }
                    else
                    {
                        isSubjectToBeDisabled[index] = true;
                    }
                    index++;
                }

                // Extra classes match absentee rows whose PeriodNo equals the row's noofperiods,
                // with the same subject and batch. Their flags fill the slots after the period
                // columns.
                foreach (DataRow row in dtExtraClass.Rows)
                {
                    dr = dtAbsentees.Select("PeriodNo=" + row["noofperiods"].ToString() + " And SubjectId=" + row["SubjectId"].ToString() + " And BatchId=" + row["BatchId"].ToString());
                    if (dr.Length == 0)
                    {
                        isSubjectToBeDisabled[index] = false;
                    }
                    else
                    {
                        isSubjectToBeDisabled[index] = true;
                    }
                    index++;
                }

                // The DAL's virtual id plus this suffix becomes the name attribute of the student
                // table.
                strVirtualId = strVirtualId + "_AttendancePeriods";
                sbData.Append("<table width='95%' cellpadding='2' cellspacing='0' class='popupTable' id='tblStudents'" + " name='" + strVirtualId + "'>");
                sbData.Append("<tr class='gvHeaderStyle'><td>Sl.No</td><td align='left'>Student Name</td><td align='left'>Roll.No</td>");

                // The first header row shows "Period" with the number and short form for each
                // column, then one "Extra Class" cell per extra class.
                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    if (dr.Length > 0)
                    {
                        sbData.Append("<td>Period" + dr[0]["Period"] + "<br/>" + dr[0]["ShortForm"] + "</td>");
                    }
                    else
                    {
                        sbData.Append("<td>&nbsp;</td>");
                    }
                }

                foreach (DataRow row in dtExtraClass.Rows)
                {
                    sbData.Append("<td>Extra Class<br/>" + row["ShortForm"] + "</td>");
                }

                sbData.Append("</tr>");
                // index restarts at 0 because each pass walks the same columns in the same order.
                index = 0;
                sbData.Append("<tr class='gvHeaderStyle'><td></td><td></td><td></td>");
                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    // A single subject row puts its batch id in the cell's name. Several rows give
                    // a comma list with a trailing comma, such as "1,2,", which
                    // SaveAttendanceByFaculty trims and splits into one row per batch. The title
                    // holds the period number.
                    if (dr.Length == 1)
                    {
                        sbData.Append("<td name='" + dr[0]["BatchId"] + "' title='" + row["Period"] + "'>");
                    }
                    else
                    {
                        string batchids = string.Empty;
                        foreach (DataRow batchRow in dr)
                        {
                            batchids += batchRow["batchid"] + ",";
                        }
                        sbData.Append("<td name='" + batchids + "' title='" + row["Period"] + "'>");
                    }

                    // A taken column gets a disabled box, so that period can't be chosen again.
                    if (isSubjectToBeDisabled[index])
                    {
                        sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' disabled='disabled'/>");
                    }
                    else
                    {
                        // Types other than L get class dummy and call enableUnitsCovered with the
                        // period, except type O, which gets no click handler. Type L calls
                        // enableUnitsCovered with the box alone.
                        if (dr[0]["SubjectType"].ToString() != "L")
                        {
                            sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' class='dummy' " +
                                (dr[0]["subjecttype"].ToString() != "O" ? " onclick='enableUnitsCovered(this,null," + row["period"].ToString() + ")'" : string.Empty) + "/>");
                        }
                        else
                        {
                            sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' class='dummy' onclick='enableUnitsCovered(this)'/>");
                        }
                    }
                    sbData.Append("</td>");
                    index++;
                }

                // Extra-class header cells carry the batch id in name and noofperiods in title,
                // and call enableUnitsCovered(this,1).
                foreach (DataRow row in dtExtraClass.Rows)
                {
                    sbData.Append("<td name='" + row["BatchId"] + "' title='" + row["noofperiods"] + "'><input type='checkbox' name='" + row["SubjectId"] + "' value='1' " +
                        (isSubjectToBeDisabled[index] ? "disabled='disabled'" : "") + " onclick='enableUnitsCovered(this,1)'/></td>");
                    index++;
                }
                sbData.Append("</tr>");

                // Serial number for the first column, counting from 1 in the DAL's student order.
                int studentNo = 1;

                foreach (DataRow row in dtStudents.Rows)
                {
                    // The row's name holds the StudentId, which ties each row of boxes to its
                    // student.
                    sbData.Append("<tr name='" + row["StudentId"] + "'>");
                    sbData.Append("<td>" + studentNo + "</td>");
                    sbData.Append("<td align='left'>" + row["StudentName"] + "</td>");
                    sbData.Append("<td align='left'>" + row["RollNo"] + "</td>");

                    index = 0;
                    foreach (DataRow periodRow in rowsOrderByPeriod)
                    {
                        // A match here, for this student and this column's subject, disables the
                        // student's cell even when the column is free.
                        DataRow[] electiveAbsentees = dtElectivesAbsentees.Select("studentid=" + row["studentid"] + " and regulationsubject=" + periodRow["subjectid"]);

                        // Keeps only subject rows of the student's batch or batch 0. A column for
                        // a batch the student is not in leaves dr empty, and the cell disabled.
                        dr = dtSubjects.Select("SubjectId=" + periodRow["SubjectId"].ToString() + " And Period=" + periodRow["Period"].ToString() + " and (batchid=" + row["batchid"] + " or batchid=0)");

                        sbData.Append("<td title='" + periodRow["period"] + "'>");

                        if (isSubjectToBeDisabled[index] || electiveAbsentees.Length > 0)
                        {
                            sbData.Append("<input type='checkbox' disabled='disabled'/>");
                        }
                        else
                        {
                            if (dr.Length > 0)
                            {
                                // Opens the cell when the first match is batch 0 or the student's
                                // batch, or when more than one row matched.
                                if (dr[0]["BatchId"].ToString() == "0" || row["BatchId"].ToString() == dr[0]["BatchId"].ToString() || dr.Length > 1)
                                {
                                    // Type Z cells are enabled only for students that dtElectives
                                    // lists with this column's subject as elective id.
                                    if (dr[0]["subjecttype"].ToString() != "Z")
                                    {
                                        if (dr[0]["SubjectType"].ToString() != "L")
                                        {
                                            // Enabled boxes carry class dummy_ plus the StudentId,
                                            // the subject id as name and an onStudentLabClick
                                            // handler. The L branch takes the name from the
                                            // column's subject, which the filter above makes equal
                                            // to dr[0]'s subject.
                                            sbData.Append("<input type='checkbox' class='dummy_" + row["studentid"] + "' name='" + dr[0]["subjectid"] + "' onclick='onStudentLabClick(this)'/>");
                                        }
                                        else
                                        {
                                            sbData.Append("<input type='checkbox' class='dummy_" + row["studentid"] + "' name='" + periodRow["SubjectId"] + "' onclick='onStudentLabClick(this)'/>");
                                        }

                                    }
                                    else
                                    {
                                        DataRow[] electiveRows = dtElectives.Select("studentid=" + row["studentid"] + " and electiveid=" + periodRow["subjectid"]);
                                        if (electiveRows.Length > 0)
                                        {
                                            sbData.Append("<input type='checkbox'  class='dummy_" + row["studentid"] + "' name='" + dr[0]["subjectid"] + "' onclick='onStudentLabClick(this)'/>");
                                        }
                                        else
                                        {
                                            sbData.Append("<input type='checkbox' disabled='disabled'/>");
                                        }
                                    }
                                }
                                else
                                {
                                    sbData.Append("<input type='checkbox' disabled='disabled'/>");
                                }
                            }
                            else
                            {
                                sbData.Append("<input type='checkbox' disabled='disabled'/>");
                            }
                        }
                        sbData.Append("</td>");
                        index++;
                    }

                    foreach (DataRow extraClassRow in dtExtraClass.Rows)
                    {
                        sbData.Append("<td>");

                        // An extra-class cell is disabled when its column is taken, or when its
                        // batch is not 0, not 100 and not the student's batch. Example: extra
                        // batch 2 with student batch 1 gives a disabled box, while batch 0 or 100
                        // leaves it open for every student.
                        sbData.Append("<input type='checkbox' " + ((isSubjectToBeDisabled[index] || extraClassRow["batchid"].ToString() != "0" && extraClassRow["batchid"].ToString() != "100" && extraClassRow["batchid"].ToString() != row["batchid"].ToString()) ? "disabled='disabled'" : "") + "/>");
                        sbData.Append("</td>");
                        index++;
                    }
                    sbData.Append("</tr>");
                    studentNo++;
                }

                sbData.Append("</table>");

                sbData.Append("<br/>");
                // The second table has one row per column whose subject type is neither O nor L,
                // for the topics taught.
                sbData.Append("<table width='95%' cellpadding='2' cellspacing='0' id='tbltopics' class='popupTable'>");
                sbData.Append("<tr class='gvHeaderStyle'><td align='left' colspan='4'>Topics Convered</td></tr>");

                sbData.Append("<tr class='gvHeaderStyle'>");
                sbData.Append("<td align='center'>Period</td>");
                sbData.Append("<td align='left'>Subject</td>");
                sbData.Append("<td align='left'>Session & Topic</td>");
                sbData.Append("<td align='left'>Remarks</td>");
                sbData.Append("</tr>");

                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("period=" + row["period"] + " and subjectid=" + row["subjectid"]);

                    if (dr.Length > 0)
                    {
                        if (dr[0]["subjecttype"].ToString() != "O" && dr[0]["subjecttype"].ToString() != "L")
                        {
                            // The subject's plan rows, sorted by session number, become the
                            // options: the value is sessionno, the name is unit and the text is
                            // topics. The list is named ddlplan plus the period and starts
                            // disabled.
                            DataRow[] rows = dtPlan.Select("subjectid=" + dr[0]["subjectid"], "sessionno");
                            StringBuilder sbSubject = new StringBuilder();
                            sbSubject.Append("<select name='ddlplan" + row["period"].ToString() + "' disabled='disabled' onchange='onPlanchange(this)'>");
                            sbSubject.Append("<option value='0'>Select</option>");
                            foreach (DataRow planRow in rows)
                            {
                                sbSubject.Append("<option value='"
                                    + planRow["sessionno"]
                                    + "' name='" + planRow["unit"] + "'>"
                                    + planRow["topics"] + "</option>");
                            }
                            sbSubject.Append("</select>");

                            // The row name holds the subject id. The remarks box, limited to 100
                            // characters, also starts disabled.
                            sbData.Append("<tr name='" + dr[0]["subjectid"] + "'>");
                            sbData.Append("<td align='center'>" + row["period"] + "</td>");
                            sbData.Append("<td align='center'>" + dr[0]["shortform"] + "</td>");
                            sbData.Append("<td align='left'>" + sbSubject.ToString() + "</td>");
                            sbData.Append("<td align='left'><input type='text' name='remarks' maxlength='100' disabled='disabled'/></td>");
                            sbData.Append("<td></td>");
                            sbData.Append("</tr>");
                        }
                    }
                }
                sbData.Append("</table>");

                // Save and Cancel only call the script functions onAttendanceSaveClick and
                // onAttendanceCancelClick, and this method itself stores nothing.
                sbData.Append("<div style='float:left'><input type='button' value='Save' class='buttonStyle' onclick='onAttendanceSaveClick()'/></div>");
                sbData.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' onclick='onAttendanceCancelClick()'/></div>");
            }
            else
            {
                sbData.Append("<span class='style24'>No attendance subjects on selected date</span>");
            }
        }
        else
        {
            // The DAL's message text is inserted as given.
            sbData.Append("<span class='style24'>" + strMessage + "</span>");
        }

        return sbData.ToString();
    }

    /// <summary>
    /// Builds the same student table, topics table and buttons as ShowClassAttendance, but from
    /// ShowFacultySubstituteSubjectsOnDay and without electives. The differences are in how columns
    /// are marked taken and in which boxes get names and click handlers.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowSubstituteSubjectsOnDay(int branchId, int semesterId, int section, string doa)
    {
        StringBuilder sbData = new StringBuilder();
        int userid = 0;

        if (HttpContext.Current.Session["UserId"] != null)
        {
            userid = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
        }

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        doa = General.DateConversion(doa);

        string strMessage = string.Empty;
        string strVirtualId = string.Empty;
        // Returns a message, a virtual id and tables that are read by position, as in
        // ShowClassAttendance.
        DataSet ds = objAdmin.ShowFacultySubstituteSubjectsOnDay(branchId, semesterId, section, doa, userid, out strMessage, out strVirtualId);

        if (strMessage == string.Empty)
        {
            DataTable dtSubjects = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataTable dtAbsentees = ds.Tables[2];
            // Only tables 0, 1, 2, 4 and 5 are read here, so electives play no part in this
            // output.
            DataTable dtExtraClass = ds.Tables[4];
            DataTable dtPlan = ds.Tables[5];

            if (dtSubjects.Rows.Count > 0 || dtExtraClass.Rows.Count > 0)
            {
                DataTable dtOrderbyPeriod = dtSubjects.DefaultView.ToTable(true, "Period", "SubjectId");
                DataRow[] rowsOrderByPeriod = dtOrderbyPeriod.Select(string.Empty, "Period");

                bool[] isSubjectToBeDisabled = new bool[dtSubjects.Rows.Count + dtExtraClass.Rows.Count];

                int index = 0;
                DataRow[] dr = null;

                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    if (dr.Length > 0)
                    {
                        // Unlike ShowClassAttendance, there is no period-only fallback for type T:
                        // columns other than L match by period and subject alone.
                        if (dr[0]["subjecttype"].ToString() == "L")
                        {
                            dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString() + " And BatchId=" + dr[0]["BatchId"].ToString());
                        }
                        else
                        {
                            dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString() + " And SubjectId=" + dr[0]["SubjectId"].ToString());
                        }
                    }
                    else
                    {
                        dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString());
                    }

                    if (dr.Length == 0)
                    {
                        isSubjectToBeDisabled[index] = false;
                    }
                    else
                    {
                        isSubjectToBeDisabled[index] = true;
                    }
                    index++;
                }

                foreach (DataRow row in dtExtraClass.Rows)
                {
                    // An extra class counts as taken when any absentee row with PeriodNo 200 or
                    // more has the same subject and batch.
                    dr = dtAbsentees.Select("PeriodNo>=200 And SubjectId=" + row["SubjectId"].ToString() + " And BatchId=" + row["BatchId"].ToString());
                    if (dr.Length == 0)
                    {
                        isSubjectToBeDisabled[index] = false;
                    }
                    else
                    {
                        isSubjectToBeDisabled[index] = true;
                    }
                    index++;
                }

                strVirtualId = strVirtualId + "_AttendancePeriods";
                // Same table id and name as in ShowClassAttendance, at 90% width.
                sbData.Append("<table width='90%' cellpadding='2' cellspacing='0' class='popupTable' id='tblStudents'" + " name='" + strVirtualId + "'>");
                sbData.Append("<tr class='gvHeaderStyle'><td>Sl.No</td><td align='left'>Student Name</td><td align='left'>Roll.No</td>");

                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    if (dr.Length > 0)
                    {
                        sbData.Append("<td>Period" + dr[0]["Period"] + "<br/>" + dr[0]["ShortForm"] + "</td>");
                    }
                    else
                    {
                        sbData.Append("<td>&nbsp;</td>");
                    }
                }

                foreach (DataRow row in dtExtraClass.Rows)
                {
                    sbData.Append("<td>Extra Class<br/>" + row["ShortForm"] + "</td>");
                }

                sbData.Append("</tr>");

                index = 0;

                sbData.Append("<tr class='gvHeaderStyle'><td></td><td></td><td></td>");
                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    if (dr.Length == 1)
                    {
                        sbData.Append("<td name='" + dr[0]["BatchId"] + "' title='" + row["Period"] + "'>");
                    }
                    else
                    {
                        string batchids = string.Empty;
                        foreach (DataRow batchRow in dr)
                        {
                            batchids += batchRow["batchid"] + ",";
                        }
                        sbData.Append("<td name='" + batchids + "' title='" + row["Period"] + "'>");
                    }

                    if (isSubjectToBeDisabled[index])
                    {
                        sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' disabled='disabled'/>");
                    }
                    else
                    {
                        // Header boxes of types other than O and L call enableUnitsCovered with
                        // the box only, without a period, and carry no dummy class.
                        if (dr[0]["SubjectType"].ToString() != "L")
                        {
                            sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' " + (dr[0]["subjecttype"].ToString() != "O" ? " onclick='enableUnitsCovered(this)'" : string.Empty) + "/>");
                        }
                        else
                        {
                            sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' class='dummy' onclick='enableUnitsCovered(this)'/>");
                        }
                    }
                    sbData.Append("</td>");
                    index++;
                }

                // Extra-class header boxes have no click handler here.
                foreach (DataRow row in dtExtraClass.Rows)
                {
                    sbData.Append("<td name='" + row["BatchId"] + "' title='" + row["noofperiods"] + "'><input type='checkbox' name='" + row["SubjectId"] + "' value='1' " +
                        (isSubjectToBeDisabled[index] ? "disabled='disabled'" : "") + "/></td>");
                    index++;
                }

                sbData.Append("</tr>");

                int studentNo = 1;

                foreach (DataRow row in dtStudents.Rows)
                {
                    sbData.Append("<tr name='" + row["StudentId"] + "'>");
                    sbData.Append("<td>" + studentNo + "</td>");
                    sbData.Append("<td align='left'>" + row["StudentName"] + "</td>");
                    sbData.Append("<td align='left'>" + row["RollNo"] + "</td>");

                    index = 0;
                    foreach (DataRow periodRow in rowsOrderByPeriod)
                    {
                        // Same batch filter as in ShowClassAttendance: only rows of the student's
                        // batch or batch 0 are kept.
                        dr = dtSubjects.Select("SubjectId=" + periodRow["SubjectId"].ToString() + " And Period=" + periodRow["Period"].ToString() + " and (batchid=" + row["batchid"] + " or batchid=0)");
                        sbData.Append("<td>");
                        // There is no elective-absentee check, so only a taken column disables a
                        // student's cell.
                        if (isSubjectToBeDisabled[index])
                        {
                            sbData.Append("<input type='checkbox' disabled='disabled'/>");
                        }
                        else
                        {
                            if (dr.Length > 0)
                            {
                                if (dr[0]["BatchId"].ToString() == "0" || row["BatchId"].ToString() == dr[0]["BatchId"].ToString() || dr.Length > 1)
                                {
                                    // Enabled cells of types other than L are plain unnamed boxes.
                                    // Type L cells are named chk_ plus the subject and the
                                    // StudentId and call onStudentLabClick. A type Z column writes
                                    // no box for the student, so the cell stays empty.
                                    if (dr[0]["subjecttype"].ToString() != "Z")
                                    {
                                        if (dr[0]["SubjectType"].ToString() != "L")
                                        {
                                            sbData.Append("<input type='checkbox'/>");
                                        }
                                        else
                                        {
                                            sbData.Append("<input type='checkbox' name='chk_" + periodRow["SubjectId"] + "_" + row["StudentId"] + "' onclick='onStudentLabClick(this)'/>");
                                        }
                                    }
                                }
                                else
                                {
                                    sbData.Append("<input type='checkbox' disabled='disabled'/>");
                                }
                            }
                            else
                            {
                                sbData.Append("<input type='checkbox' disabled='disabled'/>");
                            }
                        }
                        sbData.Append("</td>");
                        index++;
                    }

                    foreach (DataRow extraClassRow in dtExtraClass.Rows)
                    {
                        sbData.Append("<td>");
                        // Extra-class cells ignore the student's batch and are disabled only when
                        // the column is taken.
                        sbData.Append("<input type='checkbox' " + (isSubjectToBeDisabled[index] ? "disabled='disabled'" : "") + " />");
                        sbData.Append("</td>");
                        index++;
                    }
                    sbData.Append("</tr>");
                    studentNo++;
                }

                sbData.Append("</table>");

                sbData.Append("<br/>");
                sbData.Append("<table width='95%' cellpadding='2' cellspacing='0' id='tbltopics' class='popupTable'>");
                sbData.Append("<tr class='gvHeaderStyle'><td align='left' colspan='4'>Topics Convered</td></tr>");

                sbData.Append("<tr class='gvHeaderStyle'>");
                sbData.Append("<td align='center'>Period</td>");
                sbData.Append("<td align='left'>Subject</td>");
                sbData.Append("<td align='left'>Session & Topic</td>");
                sbData.Append("<td align='left'>Remarks</td>");
                sbData.Append("</tr>");

                // Topics rows are built exactly as in ShowClassAttendance.
                foreach (DataRow row in rowsOrderByPeriod)
                {
                    dr = dtSubjects.Select("period=" + row["period"] + " and subjectid=" + row["subjectid"]);

                    if (dr.Length > 0)
                    {
                        if (dr[0]["subjecttype"].ToString() != "O" && dr[0]["subjecttype"].ToString() != "L")
                        {
                            DataRow[] rows = dtPlan.Select("subjectid=" + dr[0]["subjectid"], "sessionno");
                            StringBuilder sbSubject = new StringBuilder();
                            sbSubject.Append("<select name='ddlplan" + row["period"].ToString() + "' disabled='disabled' onchange='onPlanchange(this)'>");
                            sbSubject.Append("<option value='0'>Select</option>");
                            foreach (DataRow planRow in rows)
                            {
                                sbSubject.Append("<option value='"
                                    + planRow["sessionno"]
                                    + "' name='" + planRow["unit"] + "'>"
                                    + planRow["topics"] + "</option>");
                            }
                            sbSubject.Append("</select>");

                            sbData.Append("<tr name='" + dr[0]["subjectid"] + "'>");
                            sbData.Append("<td align='center'>" + row["period"] + "</td>");
                            sbData.Append("<td align='center'>" + dr[0]["shortform"] + "</td>");
                            sbData.Append("<td align='left'>" + sbSubject.ToString() + "</td>");
                            sbData.Append("<td align='left'><input type='text' name='remarks' maxlength='100' disabled='disabled'/></td>");
                            sbData.Append("<td></td>");
                            sbData.Append("</tr>");
                        }
                    }
                }
                sbData.Append("</table>");

                sbData.Append("<div style='float:left'><input type='button' value='Save' class='buttonStyle' onclick='onAttendanceSaveClick()'/></div>");
                sbData.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' onclick='onAttendanceCancelClick()'/></div>");
            }
            else
            {
                sbData.Append("<span class='style24'>No attendance subjects on selected date</span>");
            }
        }
        else
        {
            sbData.Append("<span class='style24'>" + strMessage + "</span>");
        }

        return sbData.ToString();
    }

    /// <summary>
    /// Turns the parallel arrays posted by the page's script into three DataTables, one for period
    /// rows, one for absentee rows and one for plan rows, and passes them to
    /// CAPAdminDAL.SaveAttendance in one call. arrPeriod sets the row count: arrSubjectId, arrBatch
    /// and arrNoOfPeriods are read at the same positions, and each arrAbsentees entry holds one
    /// mark per period. Returns the DAL's result, a session message, or the message of any
    /// exception thrown while building or saving.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string SaveAttendanceByFaculty(string doa, int[] arrPeriod, int[] arrSubjectId, string[] arrBatch, int[] arrNoOfPeriods,
        int[] arrStudentId, string[] arrAbsentees, string tableName, int sectionid, int[] arrunitsubjectid, string[] arrunitperiod, string[] arrunitno, string[] arrtopics, int[] arrsessionno, string[] arrremarks)
    {
        string strResult = string.Empty;

        try
        {
            // The ReadWrite session requirement lets UserId be read here. Without a UserId the
            // method returns the expiry message and saves nothing.
            if (Session["UserId"] != null)
            {
                int userId = Convert.ToInt32(Session["UserId"]);

                doa = General.DateConversion(doa);

                // The Int16 columns convert the values assigned to them, so a non-numeric or
                // out-of-range id throws and is reported through the catch.
                DataTable dtSubject = new DataTable();
                dtSubject.Columns.Add("DOAttendance", typeof(DateTime));
                dtSubject.Columns.Add("PeriodNo", typeof(Int16));
                dtSubject.Columns.Add("SubjectId", typeof(Int16));
                dtSubject.Columns.Add("BatchId", typeof(Int16));
                dtSubject.Columns.Add("ShortForm", typeof(string));
                dtSubject.Columns.Add("NoOfPeriods", typeof(Int16));

                // Batch "100" is stored as "0". Only that exact string is changed, and the change
                // happens before any rows are built.
                for (int i = 0; i < arrBatch.Length; i++)
                {
                    arrBatch[i] = (arrBatch[i] == "100" ? "0" : arrBatch[i]);
                }

                // Example: period 2, subject 5 and batch "1,2," trim to "1,2" and add rows for
                // batches 1 and 2. The same period, subject and batch posted twice is added once,
                // because of the Select check.
                for (int i = 0; i < arrPeriod.Length; i++)
                {
                    DataRow dr = null;
                    string[] strBatchArray = arrBatch[i].TrimEnd(',').Split(',');
                    if (strBatchArray.Length > 1)
                    {
                        for (int k = 0; k < strBatchArray.Length; k++)
                        {
                            DataRow[] rows = dtSubject.Select("periodno=" + arrPeriod[i] + " and subjectid=" + arrSubjectId[i] + " and batchid=" + strBatchArray[k]);
                            if (rows.Length == 0)
                            {
                                dr = dtSubject.NewRow();
                                dr["DOAttendance"] = doa;
                                dr["PeriodNo"] = arrPeriod[i];
                                dr["SubjectId"] = arrSubjectId[i];
                                dr["BatchId"] = strBatchArray[k];
                                dr["NoOfPeriods"] = arrNoOfPeriods[i];
                                dtSubject.Rows.Add(dr);
                            }
                        }
                    }
                    else
                    {
                        // A single batch uses the posted string as it is.
                        DataRow[] rows = dtSubject.Select("periodno=" + arrPeriod[i] + " and subjectid=" + arrSubjectId[i] + " and batchid=" + arrBatch[i]);
                        if (rows.Length == 0)
                        {
                            dr = dtSubject.NewRow();
                            dr["DOAttendance"] = doa;
                            dr["PeriodNo"] = arrPeriod[i];
                            dr["SubjectId"] = arrSubjectId[i];
                            dr["BatchId"] = arrBatch[i];
                            dr["NoOfPeriods"] = arrNoOfPeriods[i];
                            dtSubject.Rows.Add(dr);
                        }
                    }
                }

                DataTable dtAbsentees = new DataTable();
                dtAbsentees.Columns.Add("DOAttendance", typeof(DateTime));
                dtAbsentees.Columns.Add("PeriodNo", typeof(Int16));
                dtAbsentees.Columns.Add("SubjectId", typeof(Int16));
                dtAbsentees.Columns.Add("StudentId", typeof(Int32));

                // Students with id 0 or less are skipped. Example: periods [1,2,3], subjects
                // [5,6,7] and marks "P,A,P" add one row, for period 2 and subject 6. Only marks
                // equal to "A" produce rows. An entry with fewer marks than periods throws
                // IndexOutOfRangeException, which the catch reports.
                for (int i = 0; i < arrStudentId.Length; i++)
                {
                    if (arrStudentId[i] > 0)
                    {
                        string[] strabsentees = arrAbsentees[i].Split(',');
                        for (int k = 0; k < arrPeriod.Length; k++)
                        {
                            if (strabsentees[k] == "A")
                            {
                                DataRow dr = dtAbsentees.NewRow();
                                dr["DOAttendance"] = doa;
                                dr["PeriodNo"] = arrPeriod[k];
                                dr["SubjectId"] = arrSubjectId[k];
                                dr["StudentId"] = arrStudentId[i];
                                dtAbsentees.Rows.Add(dr);
                            }
                        }
                    }
                }

                DataTable dtPlan = new DataTable();
                dtPlan.Columns.Add("SerialNo", typeof(Int32));
                dtPlan.Columns.Add("EmployeeId", typeof(Int16));
                dtPlan.Columns.Add("SubjectId", typeof(Int16));
                dtPlan.Columns.Add("DateOfTeach", typeof(DateTime));
                dtPlan.Columns.Add("Unit", typeof(string));
                dtPlan.Columns.Add("NoOfPeriods", typeof(string));
                dtPlan.Columns.Add("Topics", typeof(string));
                dtPlan.Columns.Add("SectionId", typeof(byte));
                dtPlan.Columns.Add("Remarks", typeof(string));
                dtPlan.Columns.Add("sessionno", typeof(byte));

                // DateTime.Parse reads the converted date with the server's culture, and
                // General.IndianDateFormat then formats it for the plan lookup.
                string sdoa = General.IndianDateFormat(DateTime.Parse(doa));

                for (int i = 0; i < arrunitsubjectid.Length; i++)
                {
                    // Entries with subject id 0 are skipped. The other unit arrays are read at the
                    // same index.
                    if (arrunitsubjectid[i] > 0)
                    {
                        NsCAPDAL.CAPEmpDAL emp = new NsCAPDAL.CAPEmpDAL();
                        // The serial number of an entry found for this user, subject, section,
                        // date and session is reused. 0 is stored when nothing is found.
                        DataTable dt = emp.GetUnitsCoveredForRemarksEntry(userId, arrunitsubjectid[i], sectionid, sdoa, true, arrsessionno[i]);
                        DataRow dr = null;
                        dr = dtPlan.NewRow();
                        if (dt.Rows.Count == 0)
                        {
                            dr["SerialNo"] = 0;
                        }
                        else
                        {
                            dr["serialno"] = dt.Rows[0]["serialno"];
                        }

                        dr["EmployeeId"] = userId;
                        dr["SubjectId"] = arrunitsubjectid[i];
                        dr["DateOfTeach"] = doa;
                        dr["SectionId"] = sectionid;
                        dr["Unit"] = arrunitno[i];
                        dr["NoOfPeriods"] = arrunitperiod[i];
                        dr["Topics"] = arrtopics[i];
                        dr["Remarks"] = arrremarks[i];
                        dr["sessionno"] = arrsessionno[i];
                        dtPlan.Rows.Add(dr);
                    }
                }

                objAdmin = new NsCAPDAL.CAPAdminDAL();
                // All three tables go to SaveAttendance in one call, together with the posted
                // table name, mode "S" and the user id. The returned string becomes the method's
                // result.
                strResult = objAdmin.SaveAttendance(dtSubject, dtAbsentees, tableName, string.Empty, dtPlan, "S", userId);
            }
            else
            {
                strResult = "Sorry, session has expired, please log out";
            }
        }
        catch (Exception ex)
        {
            // Any exception, including one from short arrays or a failed conversion, is returned
            // as its message instead of reaching the script as an error.
            strResult = ex.Message;
        }
        return strResult;
    }

    /// <summary>
    /// Works like ShowClassAttendance but builds no topics table. Columns keep the distinct
    /// period-subject pairs in the order they first appear, without the sort by period. Taken
    /// columns are found by other rules, and extra classes are matched by PeriodNo -1. Columns with
    /// several batch rows put 100 plus the number of those rows in their name instead of a batch
    /// list.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowClassAttendance_Elladex(int branchId, int semesterId, int section, string doa)
    {
        StringBuilder sbData = new StringBuilder();
        int userid = 0;

        if (HttpContext.Current.Session["UserId"] != null)
        {
            userid = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
        }

        objAdmin = new NsCAPDAL.CAPAdminDAL();
        doa = General.DateConversion(doa);
        string strMessage = string.Empty;
        string strVirtualId = string.Empty;
        DataSet ds = objAdmin.ShowFacultySubjectsOnDay(branchId, semesterId, section, doa, userid, out strMessage, out strVirtualId);

        if (strMessage == string.Empty)
        {
            DataTable dtSubjects = ds.Tables[0];
            DataTable dtStudents = ds.Tables[1];
            DataTable dtAbsentees = ds.Tables[2];
            DataTable dtExtraClass = ds.Tables[4];
            DataTable dtPlan = ds.Tables[5];

            if (dtSubjects.Rows.Count > 0 || dtExtraClass.Rows.Count > 0)
            {
                DataTable dtOrderByPeriod = dtSubjects.DefaultView.ToTable(true, "Period", "SubjectId");

                bool[] subjectToBeDisabled = new bool[dtSubjects.Rows.Count + dtExtraClass.Rows.Count];

                int index = 0;
                DataRow[] dr = null;

                foreach (DataRow row in dtOrderByPeriod.Rows)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    // A column with one row of a type other than Z is matched by period and batch,
                    // and type Z by period and subject. A column with several batch rows is taken
                    // when any absentee row has its period.
                    if (dr.Length == 1)
                    {
                        if (dr[0]["subjecttype"].ToString() != "Z")
                        {
                            dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString() + " And BatchId=" + dr[0]["BatchId"].ToString());
                        }
                        else
                        {
                            dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString() + " And subjectid=" + row["subjectid"].ToString());
                        }
                    }
                    else
                    {
                        dr = dtAbsentees.Select("PeriodNo=" + row["Period"].ToString());
                    }

                    if (dr.Length == 0)
                    {
                        subjectToBeDisabled[index] = false;
                    }
                    else
                    {
                        subjectToBeDisabled[index] = true;
                    }
                    index++;
                }

                foreach (DataRow row in dtExtraClass.Rows)
                {
                    // An extra class is taken when an absentee row with PeriodNo -1 has the same
                    // subject and batch.
                    dr = dtAbsentees.Select("PeriodNo=-1 And SubjectId=" + row["SubjectId"].ToString() + " And BatchId=" + row["BatchId"].ToString());
                    if (dr.Length == 0)
                    {
                        subjectToBeDisabled[index] = false;
                    }
                    else
                    {
                        subjectToBeDisabled[index] = true;
                    }
                    index++;
                }

                strVirtualId = strVirtualId + "_AttendancePeriods";
                sbData.Append("<table width='90%' cellpadding='2' cellspacing='0' class='popupTable' id='tblStudents'" + " name='" + strVirtualId + "'>");
                sbData.Append("<tr class='gvHeaderStyle'><td>Sl.No</td><td align='left'>Student Name</td><td align='left'>Roll.No</td>");

                foreach (DataRow row in dtOrderByPeriod.Rows)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());
                    if (dr.Length > 0)
                    {
                        sbData.Append("<td>Period" + dr[0]["Period"] + "<br/>" + dr[0]["ShortForm"] + "</td>");
                    }
                    else
                    {
                        sbData.Append("<td>&nbsp;</td>");
                    }
                }

                foreach (DataRow row in dtExtraClass.Rows)
                {
                    sbData.Append("<td>Extra Class<br/>" + row["ShortForm"] + "</td>");
                }

                sbData.Append("</tr>");

                index = 0;
                sbData.Append("<tr class='gvHeaderStyle'><td></td><td></td><td></td>");
                foreach (DataRow row in dtOrderByPeriod.Rows)
                {
                    dr = dtSubjects.Select("SubjectId=" + row["SubjectId"].ToString() + " And Period=" + row["Period"].ToString());

                    if (dr.Length == 1)
                    {
                        sbData.Append("<td name='" + dr[0]["BatchId"] + "' title='" + row["Period"] + "'>");
                    }
                    else
                    {
                        // Example: a column with two batch rows gets the name "102".
                        sbData.Append("<td name='" + (100 + dr.Length) + "' title='" + row["Period"] + "'>");
                    }

                    if (subjectToBeDisabled[index])
                    {
                        sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' disabled='disabled'/>");
                    }
                    else
                    {
                        // Header boxes here have no click handlers, and type L adds class dummy.
                        if (dr[0]["SubjectType"].ToString() != "L")
                        {
                            sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1'/>");
                        }
                        else
                        {
                            sbData.Append("<input type='checkbox' name='" + row["SubjectId"] + "' value='1' class='dummy'/>");
                        }
                    }
                    sbData.Append("</td>");
                    index++;
                }

                // Extra-class header cells use title -1 and put NoOfPeriods in the box's value.
                foreach (DataRow extraClassRow in dtExtraClass.Rows)
                {
                    sbData.Append("<td name='" + extraClassRow["BatchId"] + "' title='-1'><input type='checkbox' name='" + extraClassRow["SubjectId"] + "' value='" + extraClassRow["NoOfPeriods"] + "' " +
                        (subjectToBeDisabled[index] ? "disabled='disabled'" : "") + "/></td>");
                    index++;
                }

                sbData.Append("</tr>");

                int studentNo = 1;
                foreach (DataRow row in dtStudents.Rows)
                {
                    sbData.Append("<tr name='" + row["StudentId"] + "'>");
                    sbData.Append("<td>" + studentNo + "</td>");
                    sbData.Append("<td align='left'>" + row["StudentName"] + "</td>");
                    sbData.Append("<td align='left'>" + row["RollNo"] + "</td>");

                    index = 0;
                    foreach (DataRow periodRow in dtOrderByPeriod.Rows)
                    {
                        // There is no batch filter here, so dr[0] is the column's first subject
                        // row, and the branch below compares its batch with the student's.
                        dr = dtSubjects.Select("SubjectId=" + periodRow["SubjectId"].ToString() + " And Period=" + periodRow["Period"].ToString());

                        sbData.Append("<td>");
                        // A cell opens when the column is free and the first row is batch 0 or the
                        // student's batch, or when the column has several batch rows.
                        if (subjectToBeDisabled[index])
                        {
                            sbData.Append("<input type='checkbox' disabled='disabled'/>");
                        }
                        else if (dr[0]["BatchId"].ToString() == "0" || row["BatchId"].ToString() == dr[0]["BatchId"].ToString() || dr.Length > 1)
                        {
                            if (dr[0]["subjecttype"].ToString() != "Z")
                            {
                                if (dr[0]["SubjectType"].ToString() != "L")
                                {
                                    sbData.Append("<input type='checkbox'/>");
                                }
                                else
                                {
                                    sbData.Append("<input type='checkbox' name='chk_" + dr[0]["SubjectId"] + "_" + row["StudentId"] + "' onclick='onStudentLabClick(this)'/>");
                                }
                            }
                            else
                            {
                                // Type Z cells read table 6 by position for the student's elective
                                // and stay disabled without a match.
                                dr = ds.Tables[6].Select("studentid=" + row["studentid"] + " and electiveid=" + periodRow["subjectid"]);
                                if (dr.Length > 0)
                                {
                                    sbData.Append("<input type='checkbox'/>");
                                }
                                else
                                {
                                    sbData.Append("<input type='checkbox' disabled='disabled'/>");
                                }
                            }
                        }
                        else
                        {
                            sbData.Append("<input type='checkbox' disabled='disabled'/>");
                        }

                        sbData.Append("</td>");
                        index++;
                    }

                    foreach (DataRow extraClassRow in dtExtraClass.Rows)
                    {
                        sbData.Append("<td>");
                        // Extra-class cells are disabled only when the column is taken.
                        sbData.Append("<input type='checkbox' " + (subjectToBeDisabled[index] ? "disabled='disabled'" : "") + " />");
                        sbData.Append("</td>");
                        index++;
                    }
                    sbData.Append("</tr>");
                    studentNo++;
                }

                sbData.Append("</table>");

                sbData.Append("<br/>");
                // Only the student table and the two buttons are returned, with no topics rows.
                sbData.Append("<div style='float:left'><input type='button' value='Save' class='buttonStyle' onclick='onAttendanceSaveClick()'/></div>");
                sbData.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' onclick='onAttendanceCancelClick()'/></div>");
            }
            else
            {
                sbData.Append("<span class='style24'>No attendance subjects on selected date</span>");
            }
        }
        else
        {
            sbData.Append("<span class='style24'>" + strMessage + "</span>");
        }

        return sbData.ToString();
    }
}
