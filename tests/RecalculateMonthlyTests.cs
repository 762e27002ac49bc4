/*
 * Checks that the month recalculation Ajax method rebuilds tblmonthlyattendance from the loaded
 * daily attendance for one class and month. It also checks that a stale row seeded beforehand is
 * replaced.
 */
using Xunit;

public class RecalculateMonthlyTests
{
    public RecalculateMonthlyTests() => Db.Load("attendance.sql");

    [Fact]
    public void RecalculationStoresEachStudentsClassesHeldAndAttendedPerSubject()
    {
        Site site = Site.SignedIn();
        string page = site.Get("Academics/recalculatemonthly.aspx").Body;
        Assert.Contains("Academics_recalculatemonthly.MonthAttendanceCalculation(", page);
        // This stale row says 9 held and 9 attended for student 1, subject 1, in December. After
        // recalculation that row reads 2 and 1, so it was replaced rather than added to.
        Db.Query("INSERT INTO tblmonthlyattendance VALUES (1, 1, 12, 2026, 9, 9)");
        string answer = site.Ajax("Academics_recalculatemonthly", "MonthAttendanceCalculation",
            new { courseId = 1, branchId = 10, semesterId = 100, section = 1, month = "12", year = 2026 }).GetProperty("value").GetString();
        Assert.Equal("Monthly attendance recalculated for 3 students", answer);
        Assert.Equal("1\t1\t2\t1\n1\t2\t1\t0\n2\t1\t2\t2\n2\t2\t1\t0\n3\t1\t2\t1\n3\t2\t1\t1",
            Db.Query("SELECT studentid, subjectid, classesheld, classesattended FROM tblmonthlyattendance ORDER BY studentid, subjectid"));
    }
}
