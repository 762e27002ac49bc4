/*
 * Checks the faculty dashboard's two Ajax feeds for user 1, after loading attendance, lesson plan,
 * faculty and dashboard rows. GetStudentsAttendance puts a JSON text inside its value property, so
 * the test parses that string a second time to read per-subject counts and the assignment,
 * achievement and leave lists. GetToDayClasses returns HTML table rows as one string.
 */
using System.Text.Json;
using Xunit;

public class DashboardTests
{
    readonly Site site = Site.SignedIn(userId: 1);

    public DashboardTests()
    {
        foreach (string file in new[] { "attendance.sql", "classattendance.sql", "lessonplans.sql", "faculty.sql", "dashboard.sql" })
            Db.Load(file);
        // Opens the dashboard before any Ajax call; xUnit builds a new instance for every fact, so
        // this runs before each one.
        site.Get("Academics/facultydashboard.aspx");
    }

    [Fact]
    public void DashboardDataHasAbsenteesPlanProgressAssignmentsConferencesAndLeaves()
    {
        JsonElement data = JsonDocument.Parse(site.Ajax("Academics_facultydashboard", "GetStudentsAttendance", new { }).GetProperty("value").GetString()).RootElement;
        JsonElement subject = data.GetProperty("students")[0];
        Assert.Equal("M1: I Year CSE- A", subject.GetProperty("subjectname").GetString());
        Assert.Equal(3, subject.GetProperty("noofstudents").GetInt32());
        Assert.Equal(1, subject.GetProperty("noofabsentees").GetInt32());
        // The expected absentee date is yesterday by a clock 330 minutes ahead of UTC, formatted
        // day first.
        Assert.Equal(DateTime.UtcNow.AddMinutes(330).AddDays(-1).ToString("dd/MM/yyyy"), subject.GetProperty("absenteeson").GetString());
        Assert.Equal(new[] { 1, 0, 1 }, new[] { "intimesessions", "leadingsessions", "laggingsessions" }.Select(n => subject.GetProperty(n).GetInt32()));
        JsonElement assignment = Assert.Single(data.GetProperty("assignments").EnumerateArray());
        Assert.Equal("M1: I Year CSE- A(Internal-1)", assignment.GetProperty("subjectname").GetString());
        Assert.Equal("Applied Analysis", Assert.Single(data.GetProperty("achievements").EnumerateArray()).GetProperty("theme").GetString());
        Assert.Equal("Approved", Assert.Single(data.GetProperty("leavehistory").EnumerateArray()).GetProperty("status").GetString());
    }

    [Fact]
    public void TodaysClassesComeFromTheTimeTable()
    {
        string classes = site.Ajax("Academics_facultydashboard", "GetToDayClasses", new { }).GetProperty("value").GetString();
        Assert.Contains("<tr><td>5</td><td>Mathematics</td><td>B.Tech I Year I Sem CSE A</td></tr>", classes);
        // A Site that never signed in gets the short reply "SE" instead of a table.
        Assert.Equal("SE", new Site().Ajax("Academics_facultydashboard", "GetToDayClasses", new { }).GetProperty("value").GetString());
    }
}
