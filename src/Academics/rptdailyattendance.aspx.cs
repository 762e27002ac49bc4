/*
 * Serves a daily attendance-percentage report whose drop-down choices and report body are built as
 * HTML strings for client script through Ajax methods. On first load the course list is filled
 * with an '-All-' entry, and its change handler calls LoadBranchesAndSemesters, which returns a
 * semester select and a branch select joined by '~'. ShowDailyAttendance converts the date range
 * and fetches six tables from CAPAdminDAL.GetDailyAttendance. For each course it writes a table
 * with one row per date and year, latest date first. Courses with branch classes get a percentage
 * column per branch and section plus a weighted total; other courses get a single percentage
 * column.
 */
using System;
using System.Data;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;

using NsCAPDAL;
public partial class Academics_rptdailyattendance : System.Web.UI.Page
{
    #region Variables

    /// <summary>
    /// Each Ajax method creates its own instance here rather than relying on the one Page_Load
    /// makes on first load.
    /// </summary>
    CAPAdminDAL objadmin;
    #endregion Variables
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_rptdailyattendance));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        if (!IsPostBack)
        {
            objadmin = new CAPAdminDAL();

            ddlcourse.DataTextField = "coursename";
            ddlcourse.DataValueField = "courseid";
            ddlcourse.DataSource = objadmin.GetCourses(false).Tables[0];
            ddlcourse.DataBind();

            // The '-All-' entry is inserted after DataBind so it stays first, with value 0.
            ddlcourse.Items.Insert(0, new ListItem("-All-", "0"));
            
            // Changing the course runs the client function loadBranchSemesters with the list
            // element.
            ddlcourse.Attributes.Add("onchange", "loadBranchSemesters(this)");
        }
    }

    [AjaxMethod]
    public string LoadBranchesAndSemesters(int courseid)
    {
        StringBuilder sb = new StringBuilder();
        objadmin = new CAPAdminDAL();

        DataSet ds = objadmin.GetBranchesAndSemestersByCourseId(courseid);

        // A null result or fewer than two tables returns an empty string in place of the two
        // selects.
        if (ds != null && ds.Tables.Count >= 2)
        {
            #region For Year-Semester
            // Table 1 holds the semesters: each option's value is semesterid and its title shows
            // the batch, and semesters with a blank batch are left out.
            sb.Append("<select id='ddlsemester'><option value='-1'>-All-</option>");
            foreach (DataRow dr in ds.Tables[1].Rows)
            {
                if (dr["batch"].ToString() != string.Empty)
                {
                    sb.Append("<option value='" + dr["semesterid"].ToString() + "' title='" + dr["batch"].ToString() + "'>" + dr["semestername"].ToString() + "</option>");
                }
            }
            // The '~' separates the two parts of the reply, as in "<select
            // id='ddlsemester'>...</select>~<select id='ddlbranch'>...</select>"; both selects use
            // -1 for all.
            sb.Append("</select>~");
            #endregion For Year-Semester

            #region For Branch
            if (ds.Tables[0].Rows.Count > 0)
            {
                sb.Append("<select id='ddlbranch'>");
                sb.Append("<option value='-1'>-All-</option>");

                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    sb.Append("<option value='" + dr["branchid"].ToString() + "'>" + dr["branchname"].ToString() + "</option>");
                }
                sb.Append("</select>");
            }
            else
            {
                // With no branch rows, the branch select is disabled and holds only the -1 option.
                sb.Append("<select id='ddlbranch' disabled='disabled'>");
                sb.Append("<option value='-1'>-No Branches-</option>");
                sb.Append("</select>");
            }
            #endregion For Branch
        }

        return sb.ToString();
    }

    [AjaxMethod]
    public string ShowDailyAttendance(int courseid, int branchid, int semesterid, string fromdate, string todate)
    {
        StringBuilder sb = new StringBuilder();
        objadmin = new CAPAdminDAL();

        // Both dates pass through General.DateConversion before the query, and the report heading
        // shows these converted forms.
        fromdate = General.DateConversion(fromdate);
        todate = General.DateConversion(todate);

        #region Get Attendance Details From DataBase
        string errmsg = string.Empty;
        // GetDailyAttendance hands back an empty DataSet unless the procedure returns at least six
        // tables. errmsg takes its output parameter, where a database null reads as an empty
        // string.
        DataSet dsDailyAttendance = objadmin.GetDailyAttendance(courseid, branchid, semesterid, fromdate, todate, ref errmsg);

        if (errmsg == string.Empty)
        {
            if (dsDailyAttendance.Tables.Count >= 6)
            {
                #region Retrieve datasets from dataset
                // The tables by position are: 0 student counts per class and year, 1 the dates
                // each class was marked, 2 absentee counts by date, 3 courses, 4 branch names, 5
                // each course's years.
                DataTable dtableAttendance = dsDailyAttendance.Tables[0];
                DataTable dtableAttendanceDates = dsDailyAttendance.Tables[1];
                DataTable dtableAbsentCounts = dsDailyAttendance.Tables[2];
                DataTable dtableCourses = dsDailyAttendance.Tables[3];
                DataTable dtableBranches = dsDailyAttendance.Tables[4];
                DataTable dTableCourseYears = dsDailyAttendance.Tables[5];

                #region Attendance By Course and Branches
                /* Get Course,Branch and section */
                DataTable dtableClasses = dtableAttendance.DefaultView.ToTable(true, "cid", "branchid", "sectionid");
                // rowSelected is reused: it holds the branch-and-section classes of a course in
                // the branch layout, and single lookups in the no-branch layout.
                DataRow[] rowSelected;
                
                #endregion

                #region Common Table
                DataRow[] drow;
                /* Get distinct dates, latest first */
                DataTable dtableDatas = new DataTable();

                // Distinct (doa, dtdoa) pairs give one block of rows per date. doa is the text
                // used in the filters and shown in cells, and dtdoa is the value sorted on.
                dtableDatas = dtableAttendanceDates.DefaultView.ToTable(true, "doa", "dtdoa");
                DataRow[] drowDatas = dtableDatas.Select("", "dtdoa desc");
                #endregion

                #region Report
                /* Report Generation */
                sb.Append("<div style='width:1000px;overflow-x:scroll'>");
                sb.Append("<div id='tblReport' style='background-color:White;'>");

                sb.Append("<table width='95%' cellpadding='2' cellspacing='0' class='reportTable'>");
                sb.Append("<tr><td align='center'>" + General.ReportHead("DAILY STUDENTS ATTENDANCE % FOR DATE RANGE " + fromdate + " To " + todate) + "</td></tr>");
                sb.Append("<tr><td valign='top' align='center'>");

                sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                foreach (DataRow course in dtableCourses.Rows)
                {
                    sb.Append("<tr class='reportHeading2WithBackground'><td align='center'>" + course["coursename"].ToString() + "</td></tr>");
                    // Only classes with branchid above 0 get their own columns; a course with none
                    // goes to the single-percentage layout below.
                    rowSelected = dtableClasses.Select("cid=" + course["courseid"].ToString() + " and branchid>0");

                    DataRow[] drowYears = null;

                    #region If Branches Are Exist
                    if (rowSelected.Length > 0)
                    {
                        sb.Append("<tr ><td valign='top'>");

                        sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                        /* Append Header Labels */
                        sb.Append("<tr class='reportHeading2WithBackground'>");
                        sb.Append("<td class='headcellBorder' align='center'>Date</td>");
                        sb.Append("<td class='headcellBorder' align='center'>Year</td>");

                        foreach (DataRow rw in rowSelected)
                        {
                            // Each column header needs the class's branch in dtableBranches. The
                            // data loop writes a cell for every selected class, so headers and
                            // cells line up only when every branch is found.
                            drow = dtableBranches.Select("branchid=" + rw["branchid"].ToString());

                            if (drow.Length > 0)
                            {
                                //Branch Name - Section
                                sb.Append("<td class='headcellBorder' align='center' >" + drow[0]["branch"].ToString() + " - " + General.GetSectionName(Convert.ToInt16(rw["sectionid"])) + "</td>");
                            }
                        }
                        sb.Append("<td class='headcellBorder' align='center' >Total</td>");
                        sb.Append("</tr>");
                        #region Show Daily Attendance
                        /* Get Years By Course */
                        drowYears = dTableCourseYears.Select("courseid=" + course["courseid"].ToString()); 
                        // Rows go date by date, then year by year within a date, so each date
                        // forms a block as tall as the course's year count.
                        foreach (DataRow values in drowDatas)
                        {
                            // showDate puts the date cell, with a rowspan equal to the number of
                            // years, only on the block's first row; later rows start at the year
                            // cell.
                            bool showDate = true;                            
                            foreach (DataRow yearRow in drowYears)
                            {
                                // Totals start at zero for each date-and-year row. dblPercentage
                                // stays 0 when no class has a student count, so the Total cell
                                // then shows 0.00.
                                double dblTotalStudents = 0;
                                double dblPresentStudents = 0;
                                double dblPercentage = 0;
                                #region Attendance By Course and Branches

                                sb.Append("<tr>");
                                if (showDate)
                                {
                                    sb.Append("<td align='center' class='cellBorder' rowspan='" + drowYears.Length.ToString() + "'>" + values["doa"].ToString() + "</td>");
                                }
                                sb.Append("<td align='center' class='cellBorder'>" + yearRow["yearname"].ToString() + "</td>");

                                foreach (DataRow sbRow in rowSelected)
                                {
                                    // A cell needs a marked date for that class, year and date in
                                    // dtableAttendanceDates; otherwise it shows '-'.
                                    drow = dtableAttendanceDates.Select("cid=" + course["courseid"].ToString() + " and branchid=" + sbRow["branchid"].ToString() + " and yearid=" + yearRow["yearid"].ToString() + " and sectionid=" + sbRow["sectionid"].ToString() + " and doa='" + values["doa"].ToString() + "'");
                                    if (drow.Length>0)
                                    {
                                        // The student count comes from the first matching row of
                                        // dtableAttendance, which is not filtered by date.
                                        drow = dtableAttendance.Select("cid=" + course["courseid"].ToString() + " and branchid=" + sbRow["branchid"].ToString() + " and yearid=" + yearRow["yearid"].ToString() + " and sectionid=" + sbRow["sectionid"].ToString());

                                        if (drow.Length > 0)
                                        {
                                            #region Attendance Percentage
                                            double dblTotalStuds = Convert.ToDouble(drow[0]["noofstudents"]);

                                            // A missing absentee row for the date counts as zero
                                            // absent, so the cell shows 100.00 when the class has
                                            // students.
                                            drow = dtableAbsentCounts.Select("cid=" + course["courseid"].ToString() + " and branchid=" + sbRow["branchid"].ToString() + " and yearid=" + yearRow["yearid"].ToString() + " and sectionid=" + sbRow["sectionid"].ToString() + " and doa='" + values["doa"].ToString() + "'");
                                            int intAbsentStud = 0;
                                            if (drow.Length > 0)
                                            {
                                                intAbsentStud = Convert.ToInt16(drow[0]["noofabsentees"]);
                                            }
                                            dblPercentage = 0;
                                            if (dblTotalStuds > 0)
                                            {
                                                // For example, 60 students with 6 absent give (60 -
                                                // 6) / 60 * 100 = 90.00; a count of 0 leaves the
                                                // cell at 0.00.
                                                dblPercentage = ((dblTotalStuds - intAbsentStud) / dblTotalStuds) * 100;
                                            }
                                            #endregion
                                            
                                            //Grand Total Percentage
                                            dblTotalStudents += dblTotalStuds;
                                            // The Total sums students and presents across the row
                                            // instead of averaging the cells. For example, 60 with
                                            // 6 absent and 40 with 10 absent give 84 of 100, which
                                            // is 84.00, not the 82.50 mean of 90 and 75.
                                            dblPresentStudents += dblTotalStuds - intAbsentStud;
                                            
                                            sb.Append("<td class='cellBorder' align='center'>" + string.Format("{0:0.00}", dblPercentage) + "</td>");
                                        }
                                        else
                                        {
                                            sb.Append("<td class='cellBorder'>-</td>");
                                        }
                                    }
                                    else
                                    {
                                        sb.Append("<td class='cellBorder'>-</td>");
                                    }
                                }

                                //Grand Total Percentage
                                if (dblTotalStudents > 0)
                                {
                                    dblPercentage = (dblPresentStudents / dblTotalStudents) * 100;
                                }
                                // The format string writes two decimal places.
                                sb.Append("<td class='cellBorder' align='center'>" + string.Format("{0:0.00}", dblPercentage) + "</td>");
                                #endregion

                                sb.Append("</tr>");
                                showDate = false;
                            }
                        }
                        #endregion

                        sb.Append("</table>");
                        sb.Append("</td></tr>");
                    }
                    #endregion

                    #region If Branches Are Not Exist at Tha Course
                    else
                    {
                        sb.Append("<tr><td valign='top'>");

                        sb.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
                        /* Append Header Labels */
                        sb.Append("<tr class='reportHeading2WithBackground'>");
                        sb.Append("<td class='headcellBorder' align='center'>Date</td>");
                        sb.Append("<td class='headcellBorder' align='center'>Year</td>");
                        sb.Append("<td class='headcellBorder' align='center'>%</td>");
                        sb.Append("</tr>");

                        // The years come from the same course-year table, but the counts below
                        // ignore branch and section.
                        drowYears = dTableCourseYears.Select("courseid=" + course["courseid"].ToString());

                        foreach (DataRow values in drowDatas)
                        {
                            bool showDate = true;

                            foreach (DataRow yearRow in drowYears)
                            {
                                double dblTotalStuds=0;

                                // The student count is the first dtableAttendance row for the
                                // course and year, not limited to a date. With no row it stays 0,
                                // and the cell shows 0.00.
                                rowSelected = dtableAttendance.Select("cid=" + course["courseid"].ToString() + " and yearid=" + yearRow["yearid"].ToString());
                                if (rowSelected.Length > 0)
                                {
                                    dblTotalStuds = Convert.ToDouble(rowSelected[0]["noofstudents"]);
                                }

                                int intAbsentStud = 0;
                                // Absentees come from the first absentee row for the course, year
                                // and date, and the percentage uses the same formula as the branch
                                // layout.
                                rowSelected = dtableAbsentCounts.Select("cid=" + course["courseid"].ToString() + " and yearid=" + yearRow["yearid"].ToString() + " and doa='" + values["doa"].ToString() + "'");
                                if (rowSelected.Length > 0)
                                {
                                    intAbsentStud = Convert.ToInt16(rowSelected[0]["noofabsentees"]);
                                }
                                double dblPercentage = 0;
                                if (dblTotalStuds > 0)
                                {
                                    dblPercentage = ((dblTotalStuds - intAbsentStud) / dblTotalStuds) * 100;
                                }

                                sb.Append("<tr>");
                                if (showDate)
                                {
                                    // The date cell spans all of the course's year rows, as in the
                                    // branch layout.
                                    sb.Append("<td align='center' class='cellBorder' rowspan='" + drowYears.Length.ToString() + "'>" + values["doa"].ToString() + "</td>");
                                }
                                sb.Append("<td align='center' class='cellBorder'>" + yearRow["yearname"].ToString() + "</td>");
                                sb.Append("<td align='center' class='cellBorder'>" + string.Format("{0:0.00}", dblPercentage) + "</td>");

                                sb.Append("</tr>");
                                showDate = false;
                            }
                        }
                        sb.Append("</table>");
                        sb.Append("</td></tr>");
                    }
                    #endregion
                }
                sb.Append("</table>");
                sb.Append("</td></tr>");
                sb.Append("</table>");
                sb.Append("</div>");
                sb.Append("</div>");

                // General.AppendUtilityButtons is passed a script string that clears #divProcess
                // and calls ResizeIFrame.
                sb.Append("</br><center>" + General.AppendUtilityButtons(true, "$('#divProcess').html('');ResizeIFrame();") + "</center>");
                #endregion
            }
            else
            {
                // This span is returned when fewer than six tables came back without an error
                // message.
                sb.Append("<span class='style24'>Error when getting data !</span>");
            }
            #endregion
        }
        else
        {
            // A non-empty message from the procedure is shown in place of the report.
            sb.Append("<span class='style24'>Error:" + errmsg + "</span>");
        }

        #endregion

        // Every path above appends something, so the reply is never empty.
        return sb.ToString();
    }

}
