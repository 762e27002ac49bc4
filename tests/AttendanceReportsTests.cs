/*
 * Exercises the attendance reports page. It checks the course selector cascade through the shared
 * CourseBranchSemester Ajax methods, and the class attendance report over a range and over a
 * single day. It also checks the percentage-restricted variant and the per-student day-by-day
 * report. Each report test loads the page before its Ajax calls, and all tests read the attendance
 * fixture loaded per test. Expected report text is compared as cell contents separated by single
 * spaces after passing through Text.
 */
using Xunit;
using static Site;

public class AttendanceReportsTests
{
    const string Page = "Academics_AttendanceReports";
    /// <summary>
    /// Field initialisers run before the constructor body, so the site is signed in before Db.Load
    /// runs.
    /// </summary>
    readonly Site site = Site.SignedIn();

    public AttendanceReportsTests() => Db.Load("attendance.sql");

    /// <summary>
    /// Returns the value property of the Ajax response as a string.
    /// </summary>
    string Call(string method, object args) => site.Ajax(Page, method, args).GetProperty("value").GetString();

    [Fact]
    public void SelectorCascadesFromCourseToBranchesSemestersAndSections()
    {
        string page = site.Get("Academics/AttendanceReports.aspx").Body;
        Assert.Contains("<body id=\"ctl00_MasterBody\" onload=\"onFormload()\"", page);
        Assert.Contains("<option value='1'>B.Tech</option>", page);
        Assert.Contains("var _cbsCourseMethods = function () { RefreshData() };", page);
        // The reply holds two option lists joined by '~': branches first, semesters second. Each
        // semester option carries its year in the title attribute.
        string[] lists = site.Ajax("CourseBranchSemester", "GetBranchesAndSemesters", new { courseId = 1 }).GetProperty("value").GetString().Split('~');
        Assert.Equal("<option value='10'>Computer Science</option><option value='11'>Electronics</option>", lists[0]);
        Assert.Contains("<option value='100' title='2026'>I Year I Sem</option>", lists[1]);
        Assert.DoesNotContain("II Year II Sem", lists[1]);
        Assert.Equal("<option value='1'>A</option>", site.Ajax("CourseBranchSemester", "GetSections", new { courseId = 1, branchId = 10, semesterId = 100 }).GetProperty("value").GetString());
    }

    [Fact]
    public void ClassAttendanceOverAPeriodCountsClassesAttendedPerSubject()
    {
        site.Get("Academics/AttendanceReports.aspx");
        string text = Text(Call("GetAllAttendence", new { crseId = 1, branchId = 10, semesterId = 100, sectionId = 1, fromDate = "01/12/2026",
            toDate = "03/12/2026", isPercRestriction = false, CourseName = "B.Tech", BranchCode = "CSE" }));
        Assert.Contains("SNO Roll No Name M1 PHY Total %", text);
        // Classes held are 2 for M1 and 1 for PHY, 3 in total.
        Assert.Contains("Classes Held 2 1 3", text);
        // 26A01 attended 1 of the 3 classes, so 1 / 3 gives 33.33. 26A02 and 26A03 attended 2 of
        // 3, which gives 66.67.
        Assert.Contains("1 26A01 Anil 1 0 1 33.33", text);
        Assert.Contains("2 26A02 Bina 2 0 2 66.67", text);
        Assert.Contains("3 26A03 Chitra 1 1 2 66.67", text);
    }

    [Fact]
    public void PercentageOptionKeepsOnlyStudentsBetween55And75InMaroon()
    {
        site.Get("Academics/AttendanceReports.aspx");
        string html = Call("GetAllAttendence", new { crseId = 1, branchId = 10, semesterId = 100, sectionId = 1, fromDate = "01/12/2026",
            toDate = "03/12/2026", isPercRestriction = true, CourseName = "B.Tech", BranchCode = "CSE" });
        // With isPercRestriction true, only the 66.67 rows stay, in maroon. 26A01 at 33.33 falls
        // below the band the test name gives, 55 to 75.
        Assert.Contains("<td style='color:maroon'>Bina</td>", html);
        Assert.Contains("<td style='color:maroon'>Chitra</td>", html);
        Assert.DoesNotContain("Anil", html);
    }

    [Fact]
    public void ClassAttendanceOfOneDayShowsPresentOrAbsentAndNoClassesMessage()
    {
        site.Get("Academics/AttendanceReports.aspx");
        string text = Text(Call("GetAllAttendence", new { crseId = 1, branchId = 10, semesterId = 100, sectionId = 1, fromDate = "01/12/2026",
            toDate = "01/12/2026", isPercRestriction = false, CourseName = "B.Tech", BranchCode = "CSE" }));
        // For a one-day range, each period shows P or A and the Total column is dropped.
        Assert.Contains("1 26A01 Anil A A", text);
        Assert.Contains("2 26A02 Bina P A", text);
        Assert.DoesNotContain("Total", text);
        // A date with no classes held returns a message span instead of a table.
        Assert.Equal("<span class='subMainHead'>No classes were held for the class in the given dates</span>",
            Call("GetAllAttendence", new { crseId = 1, branchId = 10, semesterId = 100, sectionId = 1, fromDate = "05/12/2026",
                toDate = "05/12/2026", isPercRestriction = false, CourseName = "B.Tech", BranchCode = "CSE" }));
    }

    [Fact]
    public void StudentAttendanceShowsEachDayWithSundaysAndRejectsUnknownRollNumbers()
    {
        site.Get("Academics/AttendanceReports.aspx");
        string text = Text(Call("GetStudentAttdc", new { rollno = "26A01", frmDate = "28/11/2026", toDate = "02/12/2026" }));
        Assert.Contains("Name Anil Course B.Tech Branch Computer Science Semester I Year I Sem", text);
        // Each date from 28-11 to 02-12 gets a row. 29-11 is a Sunday and shows a marker instead
        // of periods, and - marks a period with no class.
        Assert.Contains("Date of Attendance Period 1 Period 2 28-11-2026 - - --- Sunday --- 30-11-2026 - - 01-12-2026 A A 02-12-2026 P -", text);
        // An unknown roll number returns an error line rather than a table.
        Assert.Equal("<b class='subMainHead'>Invalid RollNumber</b>", Call("GetStudentAttdc", new { rollno = "99X99", frmDate = "28/11/2026", toDate = "02/12/2026" }));
    }
}
