/*
 * Checks the daily attendance report. It covers the course list rendered into the page, the Ajax
 * method that returns semester and branch selects for a course, and percentages over a date range.
 * It also covers the error text for bad dates. Each test opens the page before calling Page's Ajax
 * methods. Range results are reduced to spaced text with two regex passes before comparing.
 */
using System.Text.RegularExpressions;
using Xunit;

public class DailyAttendanceTests
{
    const string Page = "Academics_rptdailyattendance";
    readonly Site site = Site.SignedIn();

    public DailyAttendanceTests() => Db.Load("attendance.sql");

    [Fact]
    public void CourseListComesFromTheDatabaseWithoutPostGraduateCourses()
    {
        string page = site.Get("Academics/rptdailyattendance.aspx").Body;
        Assert.Contains("onchange=\"loadBranchSemesters(this)\"", page);
        Assert.Contains("<option value=\"0\">-All-</option>", page);
        Assert.Contains("<option value=\"1\">B.Tech</option>", page);
        // MBA is not offered in the course list.
        Assert.DoesNotContain(">MBA<", page);
    }

    [Fact]
    public void BranchesAndYearsOfACourseComeBackAsTwoSelects()
    {
        site.Get("Academics/rptdailyattendance.aspx");
        // Unlike CourseBranchSemester, this method returns the semester select first and the
        // branch select second, joined by '~'.
        string[] lists = site.Ajax(Page, "LoadBranchesAndSemesters", new { courseid = 1 }).GetProperty("value").GetString().Split('~');
        Assert.StartsWith("<select id='ddlsemester'>", lists[0]);
        Assert.Contains("<option value='100' title='2026'>I Year I Sem</option>", lists[0]);
        Assert.DoesNotContain("II Year II Sem", lists[0]);
        Assert.Contains("<option value='11'>Electronics</option>", lists[1]);

        // Course 3 has no branches, so the branch select comes back disabled with a -1 placeholder
        // option.
        string noBranches = site.Ajax(Page, "LoadBranchesAndSemesters", new { courseid = 3 }).GetProperty("value").GetString();
        Assert.EndsWith("<select id='ddlbranch' disabled='disabled'><option value='-1'>-No Branches-</option></select>", noBranches);
    }

    [Fact]
    public void PercentagesOfADateRangeMatchTheAttendanceRows()
    {
        site.Get("Academics/rptdailyattendance.aspx");
        string html = site.Ajax(Page, "ShowDailyAttendance", new { courseid = 1, branchid = -1, semesterid = -1, fromdate = "01/12/2026", todate = "03/12/2026" })
            .GetProperty("value").GetString();
        // The inner pass turns each tag into a space, and the outer pass collapses whitespace runs
        // into one space.
        string text = Regex.Replace(Regex.Replace(html, "<[^>]+>", " "), @"\s+", " ");
        Assert.Contains("CSE - A ECE - A Total", text);
        // 02/12: 1 of 3 CSE students absent, no ECE class; 01/12: 2 of 3 CSE absent, the ECE student present
        Assert.Contains("02/12/2026 I Year 66.67 - 66.67", text);
        // The Total of 50.00 is 2 present out of 4 across both sections.
        Assert.Contains("01/12/2026 I Year 33.33 100.00 50.00", text);
        // 20/11/2026 lies outside the requested range, so it has no row.
        Assert.DoesNotContain("20/11/2026", text);
    }

    [Fact]
    public void DateRangeErrorFromTheDatabaseShowsAsTheErrorText()
    {
        site.Get("Academics/rptdailyattendance.aspx");
        string html = site.Ajax(Page, "ShowDailyAttendance", new { courseid = 0, branchid = -1, semesterid = -1, fromdate = "05/12/2026", todate = "01/12/2026" })
            .GetProperty("value").GetString();
        // A from date after the to date returns the message after Error: inside a style24 span.
        Assert.Equal("<span class='style24'>Error:From date must not be after to date</span>", html);
        html = site.Ajax(Page, "ShowDailyAttendance", new { courseid = 0, branchid = -1, semesterid = -1, fromdate = "", todate = "01/12/2026" }).GetProperty("value").GetString();
        // An empty from date gives a different message in the same form.
        Assert.Equal("<span class='style24'>Error:Enter valid from and to dates</span>", html);
    }
}
