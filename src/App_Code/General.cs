using System;
using System.Data;
using System.Text;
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
        sb.Append("<tr class='gvHeaderStyle'><td colspan='4' align='left'>" + ds.Tables[0].Rows[0]["SemesterName"] + "</td></tr>");
        foreach (DataRow dr in ds.Tables[1].Rows)
            sb.Append("<tr><td>" + dr["StartDate"] + "</td><td>To</td><td>" + dr["EndDate"] + "</td><td align='left'>" + dr["InstructionDescription"] + "</td></tr>");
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
}
