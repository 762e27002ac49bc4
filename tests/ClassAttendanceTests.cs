/*
 * Drives the faculty class-attendance page through its Ajax methods and its server-side postbacks.
 * The constructor loads two fixtures and opens the page, so every test starts on it, signed in as
 * user 1. Grid builds the student grid for section 1 on a date, and Save builds the argument
 * object for SaveAttendanceByFaculty. The tests read stored rows back with Db.Query, which joins
 * rows with newlines and columns with tabs. Postback tests name form fields with the prefix held
 * in P.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

public class ClassAttendanceTests
{
    /// <summary>
    /// P is the name prefix ASP.NET gives controls inside the CapPlaceHolder content area of the
    /// master page.
    /// </summary>
    const string Page = "Academics_classattendancenew", Url = "Academics/classattendancenew.aspx", P = "ctl00$CapPlaceHolder$";
    readonly Site site = Site.SignedIn(userId: 1);

    public ClassAttendanceTests()
    {
        Db.Load("attendance.sql");
        Db.Load("classattendance.sql");
        site.Get(Url);
    }

    /// <summary>
    /// Uses ToString rather than GetString because GetYearDate replies with an array. For a string
    /// value, ToString gives the same text.
    /// </summary>
    string Call(string method, object args) => site.Ajax(Page, method, args).GetProperty("value").ToString();

    /// <summary>
    /// All grid methods take the same branch, semester, section and date; only the date varies
    /// between calls.
    /// </summary>
    string Grid(string method, string doa = "07/12/2026") => Call(method, new { branchId = 10, semesterId = 100, section = 1, doa });

    /// <summary>
    /// The arrays run in parallel, so arrAbsentees[i] is the mark for arrStudentId[i]: A at index 1
    /// marks student 2 absent. The period and unit arrays describe one period 1 of subject 1 and
    /// one topic entry. tableName matches the name attribute on the grid's table.
    /// </summary>
    object Save(string[] absentees, int[] units) => new
    {
        doa = "07/12/2026", arrPeriod = new[] { 1 }, arrSubjectId = new[] { 1 }, arrBatch = new[] { "0" }, arrNoOfPeriods = new[] { 1 },
        arrStudentId = new[] { 1, 2, 3 }, arrAbsentees = absentees, tableName = "1_10_100_1_AttendancePeriods", sectionid = 1,
        arrunitsubjectid = units, arrunitperiod = new[] { "1" }, arrunitno = new[] { "U1" }, arrtopics = new[] { "Limits" },
        arrsessionno = new[] { 1 }, arrremarks = new[] { "first" }
    };

    [Fact]
    public void FacultyGridHasTheClassAndTheirPeriodWithItsPlan()
    {
        string html = Grid("ShowClassAttendance");
        Assert.Contains("id='tblStudents' name='1_10_100_1_AttendancePeriods'", html);
        Assert.Contains("<td>Period1<br/>M1</td></tr>", html);
        // The faculty's own period 1 checkbox calls enableUnitsCovered, and the unit options
        // asserted below come with it.
        Assert.Contains("<td name='0' title='1'><input type='checkbox' name='1' value='1' class='dummy'  onclick='enableUnitsCovered(this,null,1)'/></td>", html);
        Assert.Contains("<tr name='2'><td>2</td><td align='left'>Bina</td><td align='left'>26A02</td><td title='1'><input type='checkbox' class='dummy_2' name='1' onclick='onStudentLabClick(this)'/></td></tr>", html);
        Assert.Contains("<option value='1' name='U1'>Limits</option><option value='2' name='U1'>Derivatives</option>", html);
        // A future date, a holiday and an impossible day such as 31/02 each yield a message span
        // instead of a grid.
        Assert.Equal("<span class='style24'>Attendance can not be marked for a future date</span>", Grid("ShowClassAttendance", "01/01/2099"));
        Assert.Equal("<span class='style24'>The selected date is a holiday</span>", Grid("ShowClassAttendance", "20/11/2026"));
        Assert.Equal("<span class='style24'>Select a valid date</span>", Grid("ShowClassAttendance", "31/02/2026"));
    }

    [Fact]
    public void SubstituteAndRegisterGridsShowTheirPeriods()
    {
        Assert.Contains("<td>Period2<br/>PHY</td>", Grid("ShowSubstituteSubjectsOnDay"));
        Assert.DoesNotContain("Period1", Grid("ShowSubstituteSubjectsOnDay"));
        string register = Grid("ShowClassAttendance_Elladex");
        // The register variant renders the period checkbox without a click handler and without the
        // topics table.
        Assert.Contains("<td name='0' title='1'><input type='checkbox' name='1' value='1'/></td>", register);
        Assert.DoesNotContain("tbltopics", register);
    }

    [Fact]
    public void SavingRecordsThePeriodAbsenteesAndTopicAndDisablesThePeriod()
    {
        Assert.Equal("Attendance saved successfully", Call("SaveAttendanceByFaculty", Save(new[] { "P", "A", "P" }, new[] { 1 })));
        // One held class is recorded, as period 1 of subject 1.
        Assert.Equal("1\t1", Db.Query("SELECT periodno, subjectid FROM tblclassesheld WHERE doa = '2026-12-07'"));
        Assert.Equal("2", Db.Query("SELECT studentid FROM tblabsentees WHERE doa = '2026-12-07'"));
        Assert.Equal("1\tLimits\tfirst", Db.Query("SELECT sessionno, topics, remarks FROM tblunitscovered WHERE dateofteach = '2026-12-07'"));
        // After saving, the period checkbox comes back disabled.
        Assert.Contains("<input type='checkbox' name='1' value='1' disabled='disabled'/>", Grid("ShowClassAttendance"));

        // saved again, the period's absentees are replaced and the topic's entry updated
        Assert.Equal("Attendance saved successfully", Call("SaveAttendanceByFaculty", Save(new[] { "A", "P", "P" }, new[] { 1 })));
        // A second save for the same period replaces the absentees, leaving only student 1. It
        // updates the topic row instead of adding a second one.
        Assert.Equal("1", Db.Query("SELECT studentid FROM tblabsentees WHERE doa = '2026-12-07'"));
        Assert.Equal("1", Db.Query("SELECT COUNT(*) FROM tblunitscovered"));
    }

    [Fact]
    public void ListsOfTheMarkupComeFromTheDatabase()
    {
        var yearDate = site.Ajax(Page, "GetYearDate", new { }).GetProperty("value");
        Assert.Contains("<option value='12'>December</option>", yearDate[1].GetString());
        // The fourth element of GetYearDate's reply is the current month as a zero-based index,
        // computed here from UTC shifted by 330 minutes.
        Assert.Equal((DateTime.UtcNow.AddMinutes(330).Month - 1).ToString(), yearDate[3].GetString());
        Assert.Contains("<option value='1'>B.Tech</option>", Call("GetCourse", new { }));
        Assert.Equal("<option value='1'>A</option>", Call("GetSections", new { courseId = 1, branchId = 10, semesterId = 100 }));
        Assert.Equal("<option value='1'>Mathematics</option>", Call("FillSubjectsY", new { semesterId = 100 }));
        Assert.Equal("<option value='1'>Mathematics</option><option value='2'>Physics</option>", Call("FillSubject", new { courseId = 1, branchId = 10, semesterId = 100 }));
        Assert.Equal("<option value='1'>1</option><option value='2'>2</option>", Call("FillPeriod", new { branchId = 10 }));
    }

    [Fact]
    public void TodaysStrengthCountsThoseAbsentToday()
    {
        string today = DateTime.UtcNow.AddMinutes(330).ToString("yyyy-MM-dd");
        // Student 1 is absent in two periods today, and the count below treats that as one absent
        // student.
        Db.Query($"INSERT INTO tblabsentees (doa, studentid, periodno) VALUES ('{today}', 1, 1), ('{today}', 1, 2)");
        // There are four students across both sections and one is absent, so the text is Present 3
        // of 4.
        Assert.Equal("Present 3 of 4", Call("CalculateStrength", new { objImg = new { }, sectionId = 1 }));
        string page = site.Get(Url).Body;
        string report = Text(site.PostBack(Url, page, new() { [P + "btnGetStrength"] = "Today's Strength" }).Body);
        // CSE section 1 has strength 3, absent 1, present 2. ECE has 1, 0 and 1.
        Assert.Contains("Course Branch Semester Section Strength Absent Present B.Tech CSE I Year I Sem 1 3 1 2 B.Tech ECE I Year I Sem 1 1 0 1", report);
    }

    [Fact]
    public void FingerprintCalendarSyncsADayIntoThePeriodsAttendance()
    {
        // The calendar cell for day 8 shows 2 of 3 students with fingerprints. Its checkbox passes
        // day, month, section, subject, period and year to fnSyncCheck.
        string calendar = Call("ShowCalendar", new { e = new { }, year = 2026, month = 12, secs = 1, sub = 1, period = 3 });
        Assert.Contains("<td align='center'>8<br/><span title='students with fingerprints'>2/3</span><br/><input type='checkbox' onclick='_getsync(8);fnSyncCheck(8,12,1,1,3,2026,this.checked)'/></td>", calendar);
        // Syncing day 8, period 3 yields one absentee, student 3, and records the class as held
        // for subject 1.
        Assert.Equal("Attendance of 08/12/2026 period 3 synced: 1 absent", Call("InsertSyncAll", new { dy = 8, mnth = 12, sectionId = 1, subjectId = 1, periodId = 3, year = 2026, val = true }));
        Assert.Equal("3", Db.Query("SELECT studentid FROM tblabsentees WHERE doa = '2026-12-08' AND periodno = 3"));
        Assert.Equal("1", Db.Query("SELECT subjectid FROM tblclassesheld WHERE doa = '2026-12-08' AND periodno = 3"));
    }

    [Fact]
    public void ManagingTheGridSavesStatusAndRemarks()
    {
        string page = site.Get(Url).Body;
        // Refresh loads the grid for subject 2, period 2 on 01/12/2026 in section 1.
        string grid = site.PostBack(Url, page, new() { [P + "ddlYear"] = "2026", [P + "ddlMonth"] = "12", [P + "ddlDate"] = "1",
            [P + "ddlSubjects"] = "2", [P + "ddlSections"] = "1", [P + "ddlPeriod"] = "2", [P + "btnRefresh"] = "Refresh" }).Body;
        // GridView data rows are named from ctl02 on, so ctl03 is the second student, already
        // marked A.
        Assert.Matches("Bina</td><td>26A02</td><td>\\s*<select name=\"ctl00\\$CapPlaceHolder\\$gvStudentAttnedance\\$ctl03\\$ddlAttendanceStatus\"[^>]*>\\s*<option value=\"P\">Present</option>\\s*<option selected=\"selected\" value=\"A\">", grid);
        Assert.Contains("<option value=\"1_1\">Period 1 - M1</option>", grid);
        // Choosing an unplanned subject posts back from the drop-down and reloads the grid with
        // that period's marks.
        string unplanned = site.PostBack(Url, grid, new() { [P + "ddlUnPlannedSubs"] = "1_1", ["__EVENTTARGET"] = P + "ddlUnPlannedSubs" }).Body;
        Assert.Matches("Anil</td><td>26A01</td><td>\\s*<select[^>]*>\\s*<option value=\"P\">Present</option>\\s*<option selected=\"selected\" value=\"A\">", unplanned);
        // Posts against the Refresh response. ctl04 is the third row, student 3, set to A with a
        // remark.
        string saved = site.PostBack(Url, grid, new() { [P + "gvStudentAttnedance$ctl04$ddlAttendanceStatus"] = "A",
            [P + "gvStudentAttnedance$ctl04$txtRemarks"] = "left early", [P + "btnViewReportY"] = "Report" }).Body;
        // After the save, all three students are absent for period 2 on 01/12/2026.
        Assert.Equal("1\n2\n3", Db.Query("SELECT studentid FROM tblabsentees WHERE doa = '2026-12-01' AND periodno = 2 ORDER BY studentid"));
        Assert.Equal("3\tleft early", Db.Query("SELECT studentid, remarks FROM tblattendanceremarks"));
        Assert.Contains("value=\"left early\"", saved);
    }

    [Fact]
    public void MonthReportCountsTheSubjectsClassesHeldAndAttended()
    {
        string page = site.Get(Url).Body;
        string report = Text(site.PostBack(Url, page, new() { [P + "ddlYear"] = "2026", [P + "ddlMonth"] = "12", [P + "ddlSubjects"] = "1",
            [P + "ddlSections"] = "1", [P + "btnreport"] = "Report" }).Body);
        // Two classes held with 1 attended gives 50.00, and 2 of 2 gives 100.00.
        Assert.Contains("Attendance December 2026 RollNo StudentName ClassesHeld ClassesAttended Percentage 26A01 Anil 2 1 50.00 26A02 Bina 2 2 100.00 26A03 Chitra 2 1 50.00", report);
    }
}
