/*
 * Checks the academic calendar report for three kinds of visitor. Staff load the page, then fetch
 * a course's semester calendar through its Ajax method. A student gets their own semester's
 * calendar built into the page. A visitor who is not signed in is redirected. Both signed-in tests
 * change a description in tblacademiccalender to text with angle brackets and an ampersand, and
 * expect it back HTML-encoded.
 */
using System.Net;
using Xunit;

public class AcademicCalenderTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this load runs before every test in the class.
    /// </summary>
    public AcademicCalenderTests() => Db.Load("attendance.sql");

    [Fact]
    public void StaffPickACourseAndSeeItsSemesterCalendars()
    {
        Site site = Site.SignedIn("Employee");
        string page = site.Get("Academics/AcademicCalenderReport.aspx").Body;
        Assert.Contains("<option value=\"0\">-Select-</option>", page);
        Assert.Contains("onchange=\"showCalender()\"", page);
        string html = site.Ajax("Academics_AcademicCalenderReport", "ShowAcademicCalender", new { CourseId = 1 }).GetProperty("value").GetString();
        Assert.Contains("<td align='left'>I Year I Sem</td><td align='left'><table cellpadding='2' cellspacing='0' width='100%'><tr><td>01/07/2026</td><td>To</td><td>31/10/2026</td><td align='left'>Instruction</td></tr><tr><td>02/11/2026</td>", html);
        Assert.Contains("<td>30/11/2026</td>", html);
        // Markup characters in stored text must come back as &lt;, &gt; and &amp;, not as live
        // tags, as the next assertion shows.
        Db.Query("UPDATE tblacademiccalender SET instructiondescription = 'Labs <block B> & library' WHERE startdate = '2026-11-02'");
        html = site.Ajax("Academics_AcademicCalenderReport", "ShowAcademicCalender", new { CourseId = 1 }).GetProperty("value").GetString();
        Assert.Contains("<td align='left'>Labs &lt;block B&gt; &amp; library</td>", html);
    }

    [Fact]
    public void StudentSeesTheCalendarOfTheirOwnSemester()
    {
        string page = Site.SignedIn("Student", userCode: "26A02").Get("Academics/AcademicCalenderReport.aspx").Body;
        Assert.Contains("id='tblStudentCalendar'", page);
        Assert.Contains("<td>02/11/2026</td><td>To</td><td>14/11/2026</td><td align='left'>Mid examinations</td>", page);
        // The 30/11/2026 row is in the calendar staff see for course 1 but not in the semester of
        // student 26A02, so its absence shows the student view is filtered.
        Assert.DoesNotContain("30/11/2026", page);
        Db.Query("UPDATE tblacademiccalender SET instructiondescription = 'Labs <block B> & library' WHERE startdate = '2026-11-02'");
        Assert.Contains("<td align='left'>Labs &lt;block B&gt; &amp; library</td>", Site.SignedIn("Student", userCode: "26A02").Get("Academics/AcademicCalenderReport.aspx").Body);
    }

    [Fact]
    public void WithoutSignInThePageRedirects()
    {
        var page = new Site().Get("Academics/AcademicCalenderReport.aspx");
        // An anonymous request gets 302 Found, with Location pointing at the site's default page.
        Assert.Equal(HttpStatusCode.Found, page.Status);
        Assert.Equal("/CAPWebSite/default.aspx", page.Location);
    }
}
