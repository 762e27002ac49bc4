/*
 * Drives the site through Site the way a browser would, and checks the shared master page around
 * academic pages. For a signed-in employee it checks the body's onload hook, the login-type hidden
 * value and the menu links. It also checks that a student sees no menu and that a request without
 * a session is redirected to sign-in. The master's export and session-check postbacks are covered
 * too. Each postback test first fetches the page, so that Site.PostBack can resend its hidden
 * fields along with the chosen control names.
 */
using System.Net;
using Xunit;

public class MasterPageTests
{
    [Fact]
    public void SignedInEmployeeOpensAttendanceTasksInsideTheMasterWithTheMenu()
    {
        var page = Site.SignedIn("Employee").Get("Academics/StudentAttendenceReport.aspx");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        // The pattern accepts any text before MasterBody in the id, so it fixes only that suffix
        // and the onload call to getAttendenceReport.
        Assert.Matches("<body id=\"[^\"]*MasterBody\" onload=\"getAttendenceReport\\(\\)\"", page.Body);
        Assert.Contains("value=\"Employee\"", page.Body);
        Assert.Contains("ajax/Academics_StudentAttendenceReport.ashx", page.Body);
        Assert.Contains("href='../Academics/rptdailyattendance.aspx'", page.Body);
    }

    [Fact]
    public void StudentSeesNoMenu()
    {
        var page = Site.SignedIn("Student").Get("Academics/absentdetails.aspx");
        Assert.Equal(HttpStatusCode.OK, page.Status);
        Assert.DoesNotContain("css3menu1", page.Body);
    }

    [Fact]
    public void PageOpenedWithoutSigningInRedirectsToSignIn()
    {
        var page = new Site().Get("Academics/StudentAttendenceReport.aspx");
        Assert.Equal(HttpStatusCode.Found, page.Status);
        Assert.Equal("/CAPWebSite/Default.aspx", page.Location);
    }

    [Fact]
    public void ExportSendsTheChosenTempFileToTheUser()
    {
        // The file is written under images/Temp in the site folder and is named only by file name
        // in the hdndur hidden field. The postback answer body must equal its contents exactly.
        string file = Path.Combine(Db.SiteFolder, "images", "Temp", "export.csv");
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, "RollNo,Name\n26A01,Anil\n");
        Site site = Site.SignedIn();
        string page = site.Get("Academics/absentdetails.aspx").Body;
        var answer = site.PostBack("Academics/absentdetails.aspx", page, new() { ["ctl00$hdndur"] = "export.csv", ["ctl00$btnExport"] = "" });
        // The file is deleted before the assertion, so a failed comparison does not leave it in
        // the site folder.
        File.Delete(file);
        Assert.Equal("RollNo,Name\n26A01,Anil\n", answer.Body);
    }

    [Fact]
    public void SessionCheckWithAnEmptyLoginRedirects()
    {
        Site site = Site.SignedIn();
        string page = site.Get("Academics/absentdetails.aspx").Body;
        // An empty hdnLogin sent with btnSessionCheck must end the session. The test checks the
        // redirect itself, and then checks that a later plain GET on the same cookie container
        // also redirects.
        var answer = site.PostBack("Academics/absentdetails.aspx", page, new() { ["ctl00$hdnLogin"] = "", ["ctl00$btnSessionCheck"] = "" });
        Assert.Equal(HttpStatusCode.Found, answer.Status);
        Assert.Equal("/CAPWebSite/Default.aspx", answer.Location);
        Assert.Equal(HttpStatusCode.Found, site.Get("Academics/absentdetails.aspx").Status);
    }
}
