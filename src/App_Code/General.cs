using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.UI.WebControls;
using System.Globalization;

/// <summary>
/// Common functions shared by the pages and the data layer
/// </summary>
public class General
{
    /// <summary>
    /// The time now in India (UTC+05:30)
    /// </summary>
    public static DateTime ConvertUTCTimeToIndianTime()
    {
        return DateTime.UtcNow.AddMinutes(330);
    }

    /// <summary>
    /// The academic year now, as 2026-2027 (a year starts in June)
    /// </summary>
    public static string AcadamicYear
    {
        get
        {
            DateTime now = ConvertUTCTimeToIndianTime();
            int start = now.Month >= 6 ? now.Year : now.Year - 1;
            return start + "-" + (start + 1);
        }
    }

    /// <summary>
    /// A date as dd/MM/yyyy
    /// </summary>
    public static string IndianDateFormat(DateTime date)
    {
        return date.ToString("dd/MM/yyyy", CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// A month's name, in full or abbreviated
    /// </summary>
    public static string GetMonthName(int month, bool fullName)
    {
        DateTimeFormatInfo names = CultureInfo.InvariantCulture.DateTimeFormat;
        return fullName ? names.GetMonthName(month) : names.GetAbbreviatedMonthName(month);
    }

    /// <summary>
    /// Turns a date typed as dd/MM/yyyy into yyyy-MM-dd for the data layer; "" when it is not a date
    /// </summary>
    public static string DateConversion(string uiDate)
    {
        DateTime date;
        if (uiDate == null || !DateTime.TryParseExact(uiDate.Trim(), "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            return "";
        return date.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// The heading of a report
    /// </summary>
    public static string ReportHead(string title)
    {
        return "<div class='reportHead' style='font-weight:bold;text-align:center;'>" + title + "</div>";
    }

    /// <summary>
    /// The heading of a report with a block of captions and their values
    /// </summary>
    public static string ReportHead(string title, string[] captions, string[] values)
    {
        StringBuilder sb = new StringBuilder(ReportHead(title) + "<table width='100%' cellpadding='2' cellspacing='0' class='reportData2'>");
        for (int i = 0; i < captions.Length; i += 2)
        {
            sb.Append("<tr><td align='left' style='width:50%'>" + captions[i] + ": " + values[i] + "</td>");
            sb.Append(i + 1 < captions.Length ? "<td align='left'>" + captions[i + 1] + ": " + values[i + 1] + "</td></tr>" : "<td></td></tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// A section's letter: 1 is A, 2 is B, ...
    /// </summary>
    public static string GetSectionCharacter(int sectionId)
    {
        return GetSectionName((short)sectionId);
    }

    /// <summary>
    /// A section's name: 1 is A, 2 is B, ...; none for 0
    /// </summary>
    public static string GetSectionName(short sectionId)
    {
        return sectionId > 0 ? ((char)('A' + sectionId - 1)).ToString() : "";
    }

    /// <summary>
    /// The buttons under a report: Print (when asked) and one that runs the given script
    /// </summary>
    public static string AppendUtilityButtons(bool showPrint, string jsOnClick)
    {
        string buttons = showPrint ? "<input type='button' class='btnStyle' value='Print' onclick='window.print();' /> " : "";
        return buttons + "<input type='button' class='btnStyle' value='Close' onclick=\"" + jsOnClick + "\" />";
    }

    /// <summary>
    /// Reads a date typed as dd/MM/yyyy, or given as yyyy-MM-dd
    /// </summary>
    public static DateTime GetDateTimeFromText(string text)
    {
        return DateTime.ParseExact(text.Trim(), new string[] { "dd/MM/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
    }

    /// <summary>
    /// The academic calendar of the semester the student (by roll number) is in, as an HTML table
    /// </summary>
    public string ShowStudentAcadamicCalender(string userCode)
    {
        DataSet ds = new NsCAPDAL.CAPAdminDAL().GetStudentAcademicCalender(userCode);
        if (ds.Tables.Count < 2 || ds.Tables[1].Rows.Count == 0)
            return "<span class='subMainHead'>No academic calendar found</span>";
        StringBuilder sb = new StringBuilder("<table width='100%' class='popupTable' id='tblStudentCalendar'>");
        sb.Append("<tr class='gvHeaderStyle'><td colspan='4' align='left'>" + HttpUtility.HtmlEncode(ds.Tables[0].Rows[0]["SemesterName"].ToString()) + "</td></tr>");
        foreach (DataRow dr in ds.Tables[1].Rows)
            sb.Append("<tr><td>" + dr["StartDate"] + "</td><td>To</td><td>" + dr["EndDate"] + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["InstructionDescription"].ToString()) + "</td></tr>");
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// A class's subjects as a list (ddlSubjects) that runs the given script on change
    /// </summary>
    public string ShowSubjects(int courseId, int branchId, int semesterId, bool showSelect, string onChange, bool isEnabled)
    {
        StringBuilder sb = new StringBuilder("<select id='ddlSubjects' onchange=\"" + onChange + "\"" + (isEnabled ? "" : " disabled='disabled'") + ">");
        if (showSelect)
            sb.Append("<option value='0'>-Select-</option>");
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetSubjects(courseId, branchId, semesterId).Tables[0].Rows)
            sb.Append("<option value='" + dr["subjectid"] + "' title='" + dr["subjecttype"] + "'>" + dr["subjectname"] + "</option>");
        return sb.Append("</select>").ToString();
    }

    /// <summary>
    /// A class section's lab batches as a list (ddlBatches), the whole class first under the given text
    /// </summary>
    public string ShowBatches(int courseId, int branchId, int semesterId, int section, string firstText)
    {
        StringBuilder sb = new StringBuilder("<select id='ddlBatches'><option value='0'>" + firstText + "</option>");
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetBatches(courseId, branchId, semesterId, section).Tables[0].Rows)
            sb.Append("<option value='" + dr["batchid"] + "'>Batch-" + dr["batchid"] + "</option>");
        return sb.Append("</select>").ToString();
    }

    /// <summary>
    /// A subject's planned sessions, each with a link (_onViewClick) to its report
    /// </summary>
    public string ShowLessonPlans(int subjectId, string subjectName)
    {
        DataTable plans = new NsCAPDAL.CAPAdminDAL().GetLessonPlans(subjectId, 0);
        if (plans.Rows.Count == 0)
            return "<span class='style24'>No lesson plan for " + HttpUtility.HtmlEncode(subjectName) + "</span>";
        StringBuilder sb = new StringBuilder("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2' id='tblPlans'>");
        sb.Append("<tr class='gvHeaderStyle' align='left'><td>Session</td><td>Section</td><td>Unit</td><td>Topics</td><td>Planned On</td><td>Covered On</td><td></td></tr>");
        foreach (DataRow dr in plans.Rows)
        {
            sb.Append("<tr align='left'><td>" + dr["sessionno"] + "</td><td>" + GetSectionCharacter(Convert.ToInt32(dr["sectionid"])) + "</td><td>" + HttpUtility.HtmlEncode(dr["unit"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["topics"].ToString()) + "</td><td>" + dr["planneddate"] + "</td><td>" + dr["coveredon"] + "</td>");
            sb.Append("<td><span class='spanLink' onclick=\"_onViewClick(" + subjectId + "," + dr["sessionno"] + ",'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(subjectName)) + "')\">View</span></td></tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// The report of one session of a subject's plan (in each section); with the utility buttons in mode 1
    /// </summary>
    public string ShowLessonPlanReport(int subjectId, int sessionId, string subjectName, int mode)
    {
        DataTable plans = new NsCAPDAL.CAPAdminDAL().GetLessonPlans(subjectId, sessionId);
        if (plans.Rows.Count == 0)
            return "<span class='style24'>No lesson plan for session " + sessionId + "</span>";
        StringBuilder sb = new StringBuilder("<div id='divLessonPlanReport'><div id='tblReport' style='background-color:White'>");
        sb.Append(ReportHead("LESSON PLAN: " + HttpUtility.HtmlEncode(subjectName) + ", SESSION " + sessionId));
        sb.Append("<table width='95%' class='reportTable' cellspacing='0' cellpadding='2'><tr class='reportHeading2WithBackground'>");
        sb.Append("<td>Section</td><td>Unit</td><td>Topics</td><td>Planned On</td><td>Faculty</td><td>Covered On</td></tr>");
        foreach (DataRow dr in plans.Rows)
        {
            sb.Append("<tr><td>" + GetSectionCharacter(Convert.ToInt32(dr["sectionid"])) + "</td><td>" + HttpUtility.HtmlEncode(dr["unit"].ToString()) + "</td>");
            sb.Append("<td>" + HttpUtility.HtmlEncode(dr["topics"].ToString()) + "</td><td>" + dr["planneddate"] + "</td><td>" + HttpUtility.HtmlEncode(dr["faculty"].ToString()) + "</td><td>" + dr["coveredon"] + "</td></tr>");
        }
        sb.Append("</table></div>");
        if (mode == 1)
            sb.Append(AppendUtilityButtons(true, "$('#divLessonPlanReport').remove();"));
        return sb.Append("</div>").ToString();
    }

    /// <summary>
    /// A course's branch list and year-semester list (title: the batch) for one side of a page (controlType), separated by ~
    /// </summary>
    public string ShowBranchAndYear(int courseId, string controlType, string onBranchChange, string onYearChange)
    {
        DataSet ds = new NsCAPDAL.CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId);
        StringBuilder sb = new StringBuilder("<select id='ddlBranch_" + controlType + "' onchange=\"" + onBranchChange + "\">");
        foreach (DataRow dr in ds.Tables[0].Rows)
            sb.Append("<option value='" + dr["branchid"] + "'>" + HttpUtility.HtmlEncode(dr["branchname"].ToString()) + "</option>");
        sb.Append("</select>~<select id='ddlYear_" + controlType + "' onchange=\"" + onYearChange + "\"><option value='0'>-Select-</option>");
        foreach (DataRow dr in ds.Tables[1].Rows)
            if (dr["batch"].ToString() != string.Empty)
                sb.Append("<option value='" + dr["semesterid"] + "' title='" + dr["batch"] + "'>" + HttpUtility.HtmlEncode(dr["semestername"].ToString()) + "</option>");
        return sb.Append("</select>").ToString();
    }

    /// <summary>
    /// Fills a list with the departments, the given text first, and runs the given script on change
    /// </summary>
    public void FillDepartmentDropDown(DropDownList list, string firstText, string onChange)
    {
        list.DataTextField = "DepartmentName";
        list.DataValueField = "DepartmentId";
        list.DataSource = new NsCAPDAL.CAPAdminDAL().GetDepartments(0);
        list.DataBind();
        list.Items.Insert(0, new ListItem(firstText, "0"));
        list.Attributes.Add("onchange", onChange);
    }

    /// <summary>
    /// A department's teaching staff as a list box (lstEmployees; title: the employee code) of the given width in percent
    /// </summary>
    public string EmployeesListBox(int departmentId, int width, string onChange)
    {
        StringBuilder sb = new StringBuilder("<select id='lstEmployees' size='10' style='width:" + width + "%'" + (onChange == "" ? "" : " onchange=\"" + onChange + "\"") + ">");
        foreach (DataRow dr in new NsCAPDAL.CAPEmpDAL().GetEmployeeList(departmentId, 'T').Rows)
            sb.Append("<option value='" + dr["EmployeeId"] + "' title='" + HttpUtility.HtmlAttributeEncode(dr["EmployeeCode"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</option>");
        return sb.Append("</select>").ToString();
    }

    /// <summary>
    /// A faculty member's (by code) weekly time table: days against periods
    /// </summary>
    public string FillEmployeeWorkOrder(string empCode)
    {
        DataTable periods = new NsCAPDAL.CAPAdminDAL().GetEmployeeTimeTable(empCode);
        if (periods.Rows.Count == 0)
            return "No time table";
        int lastPeriod = 0;
        foreach (DataRow dr in periods.Rows)
            lastPeriod = Math.Max(lastPeriod, Convert.ToInt32(dr["periodno"]));
        StringBuilder sb = new StringBuilder("<table width='100%' border='1' cellspacing='0' cellpadding='2'><tr class='reportHeading2'><td>Day</td>");
        for (int period = 1; period <= lastPeriod; period++)
            sb.Append("<td align='center'>" + period + "</td>");
        sb.Append("</tr>");
        for (int day = 2; day <= 7; day++)
        {
            sb.Append("<tr class='reportData1'><td>" + CultureInfo.InvariantCulture.DateTimeFormat.GetAbbreviatedDayName((DayOfWeek)(day - 1)) + "</td>");
            for (int period = 1; period <= lastPeriod; period++)
            {
                DataRow[] classes = periods.Select("dayofweek=" + day + " and periodno=" + period);
                sb.Append("<td align='center'>" + (classes.Length > 0 ? HttpUtility.HtmlEncode(classes[0]["class"].ToString()) : "-") + "</td>");
            }
            sb.Append("</tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// A faculty member's responsibilities besides teaching
    /// </summary>
    public string FillEmployeeAdditionalWork(int empId)
    {
        DataTable work = new NsCAPDAL.CAPAdminDAL().GetAdditionalWork(empId);
        StringBuilder sb = new StringBuilder("<table width='100%' border='1' cellspacing='0' cellpadding='2'><tr class='reportHeading2' align='left'><td>Sl.No.</td><td>Responsibility</td><td>From</td><td>To</td></tr>");
        for (int i = 0; i < work.Rows.Count; i++)
            sb.Append("<tr class='reportData1'><td>" + (i + 1) + "</td><td>" + HttpUtility.HtmlEncode(work.Rows[i]["responsibility"].ToString()) + "</td><td>" + work.Rows[i]["fromdate"] + "</td><td>" + work.Rows[i]["todate"] + "</td></tr>");
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// Deletes the files of a folder of the site whose names start with the prefix; "" when done
    /// </summary>
    public static string DeleteFilesInFolder(string folder, string fileNamePrefix)
    {
        try
        {
            string path = HttpContext.Current.Server.MapPath("~/" + folder);
            if (System.IO.Directory.Exists(path))
                foreach (string file in System.IO.Directory.GetFiles(path, fileNamePrefix + "*"))
                    System.IO.File.Delete(file);
            return "";
        }
        catch (Exception ex)
        {
            return ex.Message;
        }
    }

    /// <summary>
    /// The attendance of a subject's class section: each student's classes held and attended; noOfStudents gets
    /// their number. The other arguments are the report's options as the dashboard passes them (none set).
    /// </summary>
    public string ShowClassSubjectAtendance(int courseId, int branchId, int semesterId, short section, short subjectId, string fromDate, string toDate,
        bool showPercentage, bool showPrint, string courseName, string branchName, string semesterName, string subjectName, bool showHead, out int noOfStudents)
    {
        DataTable students = new NsCAPDAL.CAPAdminDAL().GetSubjectAttendanceSummary(subjectId, section);
        noOfStudents = students.Rows.Count;
        StringBuilder sb = new StringBuilder("<table class='reportTable' cellspacing='0' cellpadding='2'><tr class='reportHeading2'><td>Roll No</td><td>Name</td><td>Held</td><td>Attended</td></tr>");
        foreach (DataRow dr in students.Rows)
            sb.Append("<tr><td>" + dr["RollNo"] + "</td><td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td><td>" + dr["ClassesHeld"] + "</td><td>" + dr["ClassesAttended"] + "</td></tr>");
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// A faculty member's classes on a date (dd-MMM-yyyy) as a table
    /// </summary>
    public string GenerateEmployeeSchedule(int empId, string date, bool showHead)
    {
        DataTable classes = new NsCAPDAL.CAPAdminDAL().GetEmployeeSchedule(empId, date);
        if (classes.Rows.Count == 0)
            return "<span class='style24'>No classes on " + date + "</span>";
        StringBuilder sb = new StringBuilder((showHead ? ReportHead("CLASSES ON " + date) : "") + "<table class='popupTable' id='tblSchedule' cellspacing='0' cellpadding='2'><tr class='gvHeaderStyle'><td>Period</td><td>Subject</td><td>Class</td></tr>");
        foreach (DataRow dr in classes.Rows)
            sb.Append("<tr><td>" + dr["periodno"] + "</td><td>" + HttpUtility.HtmlEncode(dr["subjectname"].ToString()) + "</td><td>" + dr["coursename"] + " " + dr["semestername"] + " " + dr["branch"] + " " + dr["section"] + "</td></tr>");
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// Selects the signed-in employee's department in a department list
    /// </summary>
    public static void SetStaffDepartment(DropDownList departments)
    {
        object department = HttpContext.Current.Session["DepartmentId"];
        if (department != null && departments.Items.FindByValue(department.ToString()) != null)
            departments.SelectedValue = department.ToString();
    }

    /// <summary>
    /// The member of an enumeration named by the text
    /// </summary>
    public static object GetEnum(Type type, string name)
    {
        return Enum.Parse(type, name, true);
    }

    /// <summary>
    /// A line under a report, thick when asked
    /// </summary>
    public static string Underline(bool thick)
    {
        return "<hr" + (thick ? " style='border-width:2px'" : "") + " />";
    }

    /// <summary>
    /// A date (dd/MM/yyyy) in words: 15/03/2008 is Fifteen March Two Thousand Eight
    /// </summary>
    public static string ConvertDateToWords(string date)
    {
        DateTime day = GetDateTimeFromText(date);
        return AmountInWords.AmountInWords.Words(day.Day) + " " + GetMonthName(day.Month, true) + " " + AmountInWords.AmountInWords.Words(day.Year);
    }

    /// <summary>
    /// An amount grouped the Indian way (35,00,000), with paise when asked
    /// </summary>
    public static string IndianCultureAmount(double amount, bool showPaise)
    {
        NumberFormatInfo format = (NumberFormatInfo)CultureInfo.InvariantCulture.NumberFormat.Clone();
        format.NumberGroupSizes = new int[] { 3, 2 };
        return amount.ToString(showPaise ? "N2" : "N0", format);
    }

    int curYear, curSemester;
    System.Collections.Generic.List<string> narrations = new System.Collections.Generic.List<string>();

    /// <summary>
    /// Whether today is in a semester's academic calendar
    /// </summary>
    public bool IsActivePeriod()
    {
        return IsActivePeriod(ConvertUTCTimeToIndianTime().Date);
    }

    /// <summary>
    /// Whether a day is in a semester's academic calendar
    /// </summary>
    public bool IsActivePeriod(DateTime day)
    {
        return Convert.ToBoolean(new NsCAPDAL.CAPAdminDAL().CheckDate(day)["active"]);
    }

    /// <summary>
    /// The holiday a day is; null on a working day
    /// </summary>
    public string IsVacationDate(DateTime day)
    {
        object vacation = new NsCAPDAL.CAPAdminDAL().CheckDate(day)["vacation"];
        return vacation == DBNull.Value ? null : vacation.ToString();
    }

    /// <summary>
    /// The names of a class (branch id * 1000 + semester id); showCbs: the class exists; showBatch: a batch studies it
    /// </summary>
    public void GetCourseBranchYearSemester(int cbsId, out string course, out string sem, out string abbr, out string semType, out bool showCbs, out bool showBatch)
    {
        DataTable dt = new NsCAPDAL.CAPAdminDAL().GetCourseBranchSemester(cbsId);
        showCbs = dt.Rows.Count > 0;
        course = showCbs ? dt.Rows[0]["coursename"].ToString() : "";
        sem = showCbs ? dt.Rows[0]["semestername"].ToString() : "";
        abbr = showCbs ? dt.Rows[0]["branchcode"].ToString() : "";
        semType = showCbs ? dt.Rows[0]["yearname"].ToString() : "";
        showBatch = showCbs && dt.Rows[0]["batch"] != DBNull.Value;
    }

    /// <summary>
    /// The students of a class (branch id * 1000 + semester id) of a batch (0: any) with their records
    /// </summary>
    public DataSet ReadActiveStudents(int cbsId, int batchId)
    {
        return new NsCAPDAL.CAPAdminDAL().ReadActiveStudents(cbsId, batchId);
    }

    /// <summary>
    /// The header cell of the narration column, before the given header cell
    /// </summary>
    public string GetReportNarration(string headerCell)
    {
        return "<td class='reportHeading2'>Note</td>" + headerCell;
    }

    /// <summary>
    /// A student's narration cell: the number of the student's narration in the list GetReportNarrations gives, if any
    /// </summary>
    public string GetNarration(string rollNo)
    {
        DataTable dt = new NsCAPDAL.CAPAdminDAL().GetStudentNotes(rollNo);
        if (dt.Rows.Count == 0 || dt.Rows[0]["narration"] == DBNull.Value)
            return "<td class='cellBorder'></td>";
        narrations.Add(rollNo + ": " + dt.Rows[0]["narration"]);
        return "<td class='cellBorder'>" + narrations.Count + "</td>";
    }

    /// <summary>
    /// The narrations of the students GetNarration numbered
    /// </summary>
    public string[] GetReportNarrations()
    {
        return narrations.ToArray();
    }

    /// <summary>
    /// The signed-in user's name; "" without a session
    /// </summary>
    public string GetLoginName()
    {
        HttpContext context = HttpContext.Current;
        return context == null || context.Session == null ? "" : Convert.ToString(context.Session["username"]);
    }

    /// <summary>
    /// Checks that every element of the name in the XML holds the roll number (rollNo) of a student, and keeps the year
    /// and semester (its place in the course) of the last one for GetCurYear and GetCurSemester
    /// </summary>
    public void validateRollNumbers(string xml, string elementName)
    {
        System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
        doc.LoadXml("<ROOT>" + xml + "</ROOT>");
        foreach (System.Xml.XmlElement element in doc.DocumentElement.ChildNodes)
        {
            if (string.Compare(element.Name, elementName, true) != 0)
                continue;
            string message = "";
            DataSet ds = new NsCAPDAL.CAPAdminDAL().GetParentsCorrespondenceDetails(element.GetAttribute("rollNo"), ref message);
            if (message != "" || ds.Tables[0].Rows.Count == 0)
                throw new Exception("Invalid roll number " + element.GetAttribute("rollNo"));
            curYear = Convert.ToInt32(ds.Tables[0].Rows[0]["YearId"]);
            curSemester = Convert.ToInt32(ds.Tables[0].Rows[0]["SemesterNo"]);
        }
    }

    /// <summary>
    /// The year of the student validateRollNumbers checked last
    /// </summary>
    public int GetCurYear()
    {
        return curYear;
    }

    /// <summary>
    /// The semester (its place in the course) of the student validateRollNumbers checked last
    /// </summary>
    public int GetCurSemester()
    {
        return curSemester;
    }

    /// <summary>
    /// A number in Roman numerals; "" for none
    /// </summary>
    public string ConvertToRoman(int number)
    {
        string[] numerals = { "M", "CM", "D", "CD", "C", "XC", "L", "XL", "X", "IX", "V", "IV", "I" };
        int[] values = { 1000, 900, 500, 400, 100, 90, 50, 40, 10, 9, 5, 4, 1 };
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < values.Length; i++)
            for (; number >= values[i]; number -= values[i])
                sb.Append(numerals[i]);
        return sb.ToString();
    }

    /// <summary>
    /// A number written as text in Roman numerals; other text as it is
    /// </summary>
    public string ConvertToRoman(string number)
    {
        int value;
        return int.TryParse(number, out value) ? ConvertToRoman(value) : number;
    }

    /// <summary>
    /// A student's results in the exams before the course as a table, under a heading and with the class column when asked;
    /// boysGirlsStatus gets B or G from the student's gender
    /// </summary>
    public string StudentPastPerformance(string rollNo, bool showName, bool showPrint, bool showHead, bool showClass, ref char boysGirlsStatus)
    {
        DataSet ds = new NsCAPDAL.CAPAdminDAL().GetStudentPastPerformance(rollNo);
        if (ds.Tables[1].Rows.Count > 0)
            boysGirlsStatus = ds.Tables[1].Rows[0]["gender"].ToString() == "F" ? 'G' : 'B';
        StringBuilder sb = new StringBuilder(showHead ? "<div class='reportHeading2WithBackground'>Past Performance</div>" : "");
        if (showName)
            sb.Append("<div>" + rollNo + "</div>");
        sb.Append("<table width='100%' cellspacing='0' cellpadding='2'><tr class='reportHeading2WithBackground'><td>Exam</td><td>Max. Marks</td><td>Marks</td><td>Result</td>" + (showClass ? "<td>Class</td>" : "") + "</tr>");
        foreach (DataRow dr in ds.Tables[0].Rows)
            sb.Append("<tr><td class='headcellBorder'>" + dr["examname"] + "</td><td class='cellBorder'>" + dr["maxmarks"] + "</td><td class='cellBorder'>" + dr["marks"] + "</td><td class='cellBorder'>" + dr["result"] + "</td>" + (showClass ? "<td class='cellBorder'>" + dr["class"] + "</td>" : "") + "</tr>");
        sb.Append("</table>");
        if (showPrint)
            sb.Append(AppendUtilityButtons(true, ""));
        return sb.ToString();
    }

    /// <summary>
    /// The feedback forms of a class (questions, forms, ratings, scale) as a table: a row a student, a column a question
    /// </summary>
    public string GenerateDetailedFeedbackReport(DataSet ds, string head)
    {
        StringBuilder sb = new StringBuilder(head + "<table class='reportTable' cellspacing='0' cellpadding='2'><tr class='reportHeading2'><td>Roll No</td><td>Name</td>");
        foreach (DataRow question in ds.Tables[0].Rows)
            sb.Append("<td>" + HttpUtility.HtmlEncode(question["question"].ToString()) + "</td>");
        sb.Append("</tr>");
        foreach (DataRow form in ds.Tables[1].Rows)
        {
            sb.Append("<tr><td>" + form["rollno"] + "</td><td>" + HttpUtility.HtmlEncode(form["studentname"].ToString()) + "</td>");
            foreach (DataRow question in ds.Tables[0].Rows)
            {
                DataRow[] answer = ds.Tables[2].Select("feedbackid=" + form["feedbackid"] + " and questionid=" + question["questionid"]);
                sb.Append("<td>" + (answer.Length > 0 ? answer[0]["rating"].ToString() : "-") + "</td>");
            }
            sb.Append("</tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// The feedback forms of a class as a table: a row a question with the number of students who gave each rating and the average
    /// </summary>
    public string GenerateGroupFeedbackReport(DataSet ds, string head)
    {
        StringBuilder sb = new StringBuilder(head + "<table class='reportTable' cellspacing='0' cellpadding='2'><tr class='reportHeading2'><td>Question</td>");
        foreach (DataRow rating in ds.Tables[3].Rows)
            sb.Append("<td>" + rating["description"] + "</td>");
        sb.Append("<td>Average</td></tr>");
        foreach (DataRow question in ds.Tables[0].Rows)
        {
            sb.Append("<tr><td>" + HttpUtility.HtmlEncode(question["question"].ToString()) + "</td>");
            DataRow[] answers = ds.Tables[2].Select("questionid=" + question["questionid"]);
            double total = 0;
            foreach (DataRow rating in ds.Tables[3].Rows)
            {
                int count = ds.Tables[2].Select("questionid=" + question["questionid"] + " and rating=" + rating["rating"]).Length;
                total += count * Convert.ToDouble(rating["rating"]);
                sb.Append("<td>" + count + "</td>");
            }
            sb.Append("<td>" + (answers.Length > 0 ? total / answers.Length : 0).ToString("0.00") + "</td></tr>");
        }
        return sb.Append("</table>").ToString();
    }

    /// <summary>
    /// Fills a list with the resource types under a first item, running the script on change
    /// </summary>
    public void FillResourceTypes(DropDownList list, string firstValue, string firstText, string onChange)
    {
        list.DataSource = new NsCAPDAL.CAPAdminDAL().GetResourceTypes();
        list.DataTextField = "resourcetype";
        list.DataValueField = "resourcetypeid";
        list.DataBind();
        list.Items.Insert(0, new ListItem(firstText, firstValue));
        if (onChange != "")
            list.Attributes.Add("onchange", onChange);
    }
}
