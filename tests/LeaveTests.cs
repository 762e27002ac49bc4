/*
 * Tests class-work adjustment and the leave report with several signed-in users. Users 3 and 4 see
 * staff leaves filtered to different departments, while user 1 sees only their own. Each fact runs
 * after the data files are loaded, and Call opens a page on the given Site before posting its Ajax
 * method and returning the value as text.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

// Class work adjustment for leave, and the leave report by the user's level
public class LeaveTests
{
    /// <summary>
    /// No Site field here: each fact signs in the users it needs, so one fact can act as several
    /// users.
    /// </summary>
    public LeaveTests()
    {
        foreach (string file in new[] { "attendance.sql", "classattendance.sql", "lessonplans.sql", "dashboard.sql", "leaves.sql" })
            Db.Load(file);
    }

    static string Call(Site site, string page, string type, string method, object args)
    {
        site.Get("Academics/" + page + ".aspx");
        return site.Ajax(type, method, args).GetProperty("value").ToString();
    }

    [Fact]
    public void ClassesOfADateShowTheirSubstitutesAndANewRequestIsSaved()
    {
        Site site = Site.SignedIn(userId: 1);
        Assert.Contains("id=\"ddlltype\"", site.Get("Academics/applyLeave.aspx").Body);
        // The class on the day-first date 07/12/2026 already shows employee 2 selected as
        // substitute, from the loaded rows.
        string classes = Call(site, "applyLeave", "Employee_applyLeave", "showClasses", new { date = "07/12/2026" });
        Assert.Matches("<td class = 'cellBorder'>1</td><td class = 'cellBorder'>1</td><td class = 'cellBorder'> B.Tech_I Year I Sem</td><td class = 'cellBorder'>A</td><td class = 'cellBorder'>Mathematics</td>", classes);
        Assert.Matches("<option selected=\"selected\" value=\"2\">Ms. Iyer</option>", classes);
        Assert.Contains("<td class = 'cellBorder'>Yes</td><td class = 'cellBorder'>--</td>", classes);
        Assert.Contains("<td class = 'cellBorder'>4</td><td class = 'cellBorder'>Mr. Das</td>", Call(site, "applyLeave", "Employee_applyLeave", "showStaff", new { deptid = 2 }));
        // Each array carries one entry here, so period 1 gets employee 4 for subject 1; sections
        // is a comma-terminated string.
        Assert.Equal("Substitution request saved", Call(site, "applyLeave", "Employee_applyLeave", "saveSubstitutes",
            new { periods = new[] { 1 }, employees = new[] { 4 }, subjects = new[] { 1 }, date = "07/12/2026", sections = "A," }));
        // The saved row is read back by date and employee, and showClasses then selects employee 4
        // in place of 2.
        Assert.Equal("2\t4\t1", Db.Query("SELECT slno, substituteid, sectionid FROM tblclassadjustments WHERE doa = '2026-12-07' AND employeeid = 1"));
        Assert.Contains("<option selected=\"selected\" value=\"4\">Mr. Das</option>", Call(site, "applyLeave", "Employee_applyLeave", "showClasses", new { date = "07/12/2026" }));
    }

    [Fact]
    public void FacultySeeTheirOwnLeavesAndTheirClassAdjustments()
    {
        Site site = Site.SignedIn(userId: 1);
        // With department and staff set to -1 and status 0, a faculty user's report lists only
        // their own leave, not the Travel one.
        string report = Text(Call(site, "LeaveReport", "Academics_LeaveReport", "showReport", new { fdate = "01/12/2026", tdate = "14/12/2026", deptid = -1, staffid = -1, statusid = 0 }));
        Assert.Contains("1 Medical Leave 07/12/2026 07/12/2026 1.0 Accepted Pending", report);
        Assert.DoesNotContain("Travel", report);
        Assert.Contains("1 07/12/2026 B.Tech_CSE_I Year I Sem_A 1 Mathematics Ms. Iyer Physics Accepted",
            Text(Call(site, "LeaveReport", "Academics_LeaveReport", "showsubstitutes", new { slno = 2 })));
        // The same substitution (slno 2) gives "No data found" to user 2 and a session message to
        // an unsigned Site.
        Assert.Equal("<span class='style24'>No data found</span>", Call(Site.SignedIn(userId: 2), "LeaveReport", "Academics_LeaveReport", "showsubstitutes", new { slno = 2 }));
        Assert.Equal("<span class='style24'>Session expired. Please login again.</span>", new Site().Ajax("Academics_LeaveReport", "showsubstitutes", new { slno = 2 }).GetProperty("value").GetString());
    }

    [Fact]
    public void HeadOfDepartmentAndPrincipalFilterTheStaffLeaves()
    {
        Site hod = Site.SignedIn(userId: 3);
        // User 3's showReport reply holds the filter controls, with a status list and a staff list
        // that has user 1 only.
        string filters = Call(hod, "LeaveReport", "Academics_LeaveReport", "showReport", new { fdate = "01/12/2026", tdate = "14/12/2026", deptid = -1, staffid = -1, statusid = 0 });
        Assert.Contains("id=\"ddlStatus\"", filters);
        Assert.Contains("<option value=\"1\">Dr. Rao</option>", filters);
        Assert.DoesNotContain("Ms. Iyer", filters);
        string details = Text(Call(hod, "LeaveReport", "Academics_LeaveReport", "showReportDetails", new { fdate = "01/12/2026", tdate = "14/12/2026", deptid = -1, staffid = -1, statusid = 0 }));
        Assert.Contains("Medical Leave Dr. Rao Mathematics 07/12/2026", details);
        Assert.DoesNotContain("Ms. Iyer", details);

        Site principal = Site.SignedIn(userId: 4);
        // For user 4, deptid 2 preselects Physics; the details call with deptid 0 and statusid 3
        // returns only the Physics casual leave.
        filters = Call(principal, "LeaveReport", "Academics_LeaveReport", "showReport", new { fdate = "01/12/2026", tdate = "14/12/2026", deptid = 2, staffid = 0, statusid = 0 });
        Assert.Contains("<option selected=\"selected\" value=\"2\">Physics</option>", filters);
        details = Text(Call(principal, "LeaveReport", "Academics_LeaveReport", "showReportDetails", new { fdate = "01/12/2026", tdate = "14/12/2026", deptid = 0, staffid = -1, statusid = 3 }));
        Assert.Contains("Casual Leave Ms. Iyer Physics 08/12/2026", details);
        Assert.DoesNotContain("Dr. Rao", details);
        // Staff follow an All option valued -1, in the order the expected string gives.
        Assert.Equal("<select id='ddlstaff'><option value='-1'>All</option><option value='4'>Mr. Das</option><option value='2'>Ms. Iyer</option></select>",
            Call(principal, "LeaveReport", "Academics_LeaveReport", "fillStaff", new { deptid = 2 }));
    }
}
