/*
 * Tests the student day-attendance report page. It covers a per-student daywise sheet from an Ajax
 * call, the cascading course, branch, semester, subject, date and period lists, and three postback
 * reports. Report fetches the page fresh before each postback, so the hidden fields sent back
 * match the current render. It then flattens only the report viewer div to visible text. P is the
 * prefix the content placeholder adds to control names, and attendance.sql is reloaded for every
 * test.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

public class StudentDayAttendanceTests
{
    const string Page = "Academics_rptstudentdayattendance", Url = "Academics/rptstudentdayattendance.aspx", P = "ctl00$CapPlaceHolder$";
    readonly Site site = Site.SignedIn();

    public StudentDayAttendanceTests() => Db.Load("attendance.sql");

    string Call(string method, object args) => site.Ajax(Page, method, args).GetProperty("value").GetString();

    string Report(Dictionary<string, string> fields)
    {
        string page = site.Get(Url).Body;
        string answer = site.PostBack(Url, page, fields).Body;
        // Singleline lets .*? span line breaks. The match is lazy, so it stops at the first
        // closing div, and the whole report is captured only if the viewer div holds no nested
        // div.
        return Text(Regex.Match(answer, "<div id='[^']*CrystalReportViewer1' class='crystalReport'>.*?</div>", RegexOptions.Singleline).Value);
    }

    [Fact]
    public void DaywiseAttendanceShowsEachDayHeldWithPeriodsAndTotalsSkippingHolidays()
    {
        site.Get(Url);
        string text = Text(Call("StudentDaywiseAttendance", new { rollno = "26A01" }));
        Assert.Contains("Name of the Student:Anil Roll Number:26A01 Semester Starting Date:01/07/2026 Semester Ending Date:31/12/2026", text);
        // P1 and P2 hold P, A or a dash when no class was held. Row 1 (A A) counts 0 present and 2
        // absent, and row 2 (P -) counts 1 and 0. That gives December and semester totals of 1 and
        // 2.
        Assert.Contains("Sl.No Date Day P1 P2 Total Present Total Absent 1 01/12/2026 Tue A A 0 2 2 02/12/2026 Wed P - 1 0 December Total 1 2 Semester Total 1 2", text);
        Assert.DoesNotContain("20/11/2026", text);
        // An unknown roll number returns only this span, with no sheet.
        Assert.Equal("<span class='style24'>Invalid roll number</span>", Call("StudentDaywiseAttendance", new { rollno = "99X99" }));
    }

    [Fact]
    public void ListsCascadeFromCourseToSubjectAndItsDatesAndPeriods()
    {
        site.Get(Url);
        Assert.Equal("<option value='0'>-Select-</option><option value='1'>B.Tech</option><option value='3'>Diploma</option>", Call("GetCourse", new { }));
        Assert.Equal("<option value='10'>Computer Science</option><option value='11'>Electronics</option>", Call("FillBranch", new { courseId = 1 }));
        Assert.Equal("<option value='100'>I Year I Sem</option><option value='101'>II Year I Sem</option>", Call("FillSemester", new { courseId = 1, branchId = 10 }));
        Assert.Equal("<option value='0'>-Select-</option><option value='1'>Mathematics</option><option value='2'>Physics</option>",
            Call("FillSubjects", new { courseId = 1, branchId = 10, semesterId = 100 }));
        // FillPeriod answers with a JSON array. Element 0 holds the date options, and element 1
        // holds the period options, headed by All with value 0.
        var lists = site.Ajax(Page, "FillPeriod", new { courseId = 1, branchId = 10, semesterId = 100, subjectId = 2 }).GetProperty("value");
        Assert.Equal("<option value='01/12/2026'>01/12/2026</option>", lists[0].GetString());
        Assert.Equal("<option value='0'>All</option><option value='2'>2</option>", lists[1].GetString());
    }

    [Fact]
    public void ClassWiseReportShowsTheClassPresentOrAbsentInTheSubjectOnTheDate()
    {
        string text = Report(new() { [P + "ddlCourse"] = "1", [P + "ddlBranch"] = "10", [P + "ddlSemester"] = "100", [P + "ddlSubjects"] = "2",
            [P + "ddlDate"] = "01/12/2026", [P + "ddlPeriod"] = "0", [P + "btnGetWeeklyReports"] = "x" });
        // Period 0 selects All, so each student's row shows the period held on 01/12/2026 in
        // subject 2 and P or A.
        Assert.Equal(" Class Wise Attendance 01/12/2026 RollNo StudentName Period Attendance 26A01 Anil 2 A 26A02 Bina 2 A 26A03 Chitra 2 P ", text);
    }

    [Fact]
    public void SubjectReportShowsTheMonthsClassesHeldAndAttended()
    {
        // Each row is student, subject, month, year, held, attended. Anil's 1 of 2 gives 50.00 and
        // Bina's 2 of 2 gives 100.00. Bina's November row is left out by the month filter.
        Db.Query("INSERT INTO tblmonthlyattendance VALUES (1, 1, 12, 2026, 2, 1), (2, 1, 12, 2026, 2, 2), (2, 1, 11, 2026, 5, 5)");
        string text = Report(new() { [P + "ddlCourse2"] = "1", [P + "ddlBranch2"] = "10", [P + "ddlSemester2"] = "100", [P + "ddlSubject2"] = "1",
            [P + "ddlMonth"] = "12", [P + "ddlYear"] = "2026", [P + "btnGetSubAttReport"] = "x" });
        Assert.Equal(" Subject Attendance December 2026 RollNo StudentName ClassesHeld ClassesAttended Percentage 26A01 Anil 2 1 50.00 26A02 Bina 2 2 100.00 ", text);
    }

    [Fact]
    public void ShortageReportListsStudentsBelowThePercentage()
    {
        // With a threshold of 75, Anil (2 of 4 classes, 50.00%) is listed. At 40 no one falls
        // below, so the report says No records.
        string text = Report(new() { [P + "ddlCourse3"] = "1", [P + "ddlBranch3"] = "10", [P + "txtdays"] = "75", [P + "btnshortageofAttendance"] = "x" });
        Assert.Equal(" Shortage Of Attendance Below 75% RollNo StudentName Semester ClassesHeld ClassesAttended Percentage 26A01 Anil I Year I Sem 4 2 50.00 ", text);
        Assert.Contains("No records", Report(new() { [P + "ddlCourse3"] = "1", [P + "ddlBranch3"] = "10", [P + "txtdays"] = "40", [P + "btnshortageofAttendance"] = "x" }));
    }
}
