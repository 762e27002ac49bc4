/*
 * Covers file downloads from downloadFile.aspx and the counselling-comments page. Each attachment
 * test writes a file into the site folder and checks that the page lists it. DownloadFirst then
 * replays the grid's first postback link, and the test compares the returned bytes with those
 * written. Counselling comments go through the page's Ajax methods: department, employee and
 * student lists, then insert, update and delete. There are checks for an empty date, a visitor who
 * is not signed in and a user who does not own the comment. Five fixture scripts are loaded before
 * every test.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

// Leave and assignment attachments, and counselling comments
public class AttachmentAndCounsellingTests
{
    public AttachmentAndCounsellingTests()
    {
        foreach (string file in new[] { "attendance.sql", "classattendance.sql", "lessonplans.sql", "dashboard.sql", "leaves.sql" })
            Db.Load(file);
    }

    // Clicks the grid's first download link as the browser does
    static byte[] DownloadFirst(Site site, string url, string page)
    {
        // Link targets sit inside href attributes with their quotes encoded as &#39;. When that
        // pattern finds nothing, the group value is empty and the search falls back to the
        // plain-quote form.
        string target = Regex.Match(page, @"__doPostBack\(&#39;([^&]*)&#39;").Groups[1].Value;
        if (target == "")
            target = Regex.Match(page, @"__doPostBack\('([^']*)'").Groups[1].Value;
        // Latin1 maps each char from 0 to 255 to one byte. So a body whose chars each hold one
        // byte of the file turns back into the exact bytes compared below.
        return System.Text.Encoding.Latin1.GetBytes(site.PostBack(url, page, new() { ["__EVENTTARGET"] = target, ["__EVENTARGUMENT"] = "" }).Body);
    }

    [Fact]
    public void LeaveAttachmentsOfTheSignedInUserAreListedAndDownloaded()
    {
        File.WriteAllBytes(Path.Combine(Db.SiteFolder, "LeaveAttachments", "medical.jpg"), new byte[] { 1, 2, 3, 4 });
        // Signs in for leave record 2; the page should list only that record's attachment and not
        // other.jpg.
        Site site = Site.SignedIn(userName: "rao", category: "Leave", recordId: "2");
        string page = site.Get("Academics/downloadFile.aspx").Body;
        Assert.Contains(">medical.jpg</a>", page);
        Assert.DoesNotContain("other.jpg", page);
        Assert.Equal(new byte[] { 1, 2, 3, 4 }, DownloadFirst(site, "Academics/downloadFile.aspx", page));
    }

    [Fact]
    public void AssignmentAttachmentIsListedWithItsSizeAndDownloaded()
    {
        File.WriteAllBytes(Path.Combine(Db.SiteFolder, "Academics", "Assignments", "sheet_1.pdf"), new byte[] { 37, 80, 68, 70, 9 });
        Site site = Site.SignedIn();
        string url = "Academics/downloadFile.aspx?aid=1&type=a", page = site.Get(url).Body;
        Assert.Contains("sheet_1.pdf</a>", page);
        // The size cell shows 5, the length of the five-byte file written above.
        Assert.Contains("<td>5</td>", page);
        Assert.Equal(new byte[] { 37, 80, 68, 70, 9 }, DownloadFirst(site, url, page));
    }

    [Fact]
    public void CounsellingCommentsAreListedAddedEditedAndDeleted()
    {
        Site site = Site.SignedIn(userId: 1);
        site.Get("Academics/PostCounsellingComments.aspx");
        // Local helper that returns the string in the value property of the Ajax response.
        string Call(string method, object args) => site.Ajax("Academics_PostCounsellingComments", method, args).GetProperty("value").GetString();
        Assert.Contains("<option value='2'  >Physics</option>", Call("FillDepartments", new { }));
        Assert.Contains("Ms. Iyer", Call("FillEmployees", new { DeptId = 2 }));
        string students = Call("FillStudents", new { });
        Assert.Contains("26A01 - Anil", students);
        Assert.Contains("26A03 - Chitra", students);
        Assert.DoesNotContain("Bina", students);
        Db.Query("UPDATE tblstudents SET studentname = 'Chitra <Rao>' WHERE studentid = 3");
        // Student names are HTML-encoded in the option text.
        Assert.Contains("26A03 - Chitra &lt;Rao&gt;", Call("FillStudents", new { }));
        Assert.Contains("Attendance is low Will improve 02/12/2026", Text(Call("getCounsellingComments", new { StdId = 1 })));
        // An empty CommentDate is refused. After that, CommentId 0 inserts a new comment and
        // CommentId 1 updates the existing one with a student response.
        Assert.Equal("Enter a valid date", Call("InsertUpdateComments", new { CommentId = 0, StudentId = 1, Comments = "Meet the parents", stdRespon = "", CommentDate = "" }));
        Assert.Equal("Comment saved", Call("InsertUpdateComments", new { CommentId = 0, StudentId = 1, Comments = "Meet the parents", stdRespon = "", CommentDate = "10/12/2026" }));
        Assert.Equal("Comment saved", Call("InsertUpdateComments", new { CommentId = 1, StudentId = 1, Comments = "Attendance is low", stdRespon = "Improved", CommentDate = "02/12/2026" }));
        Assert.Contains("Attendance is low Improved 02/12/2026 Meet the parents 10/12/2026", Text(Call("getCounsellingComments", new { StdId = 1 })));
        // A new Site has not signed in, so the call gets the session-expired text and nothing is
        // deleted.
        Assert.Equal("Your sesson has been expired. Please login again.", new Site().Ajax("Academics_PostCounsellingComments", "deleteComments", new { CommentId = 1 }).GetProperty("value").GetString());
        Site other = Site.SignedIn(userId: 2, userCode: "E002");
        other.Get("Academics/PostCounsellingComments.aspx");
        // A second employee cannot delete comment 1. Only userId 1 succeeds, on the next call.
        Assert.Equal("No such comment", other.Ajax("Academics_PostCounsellingComments", "deleteComments", new { CommentId = 1 }).GetProperty("value").GetString());
        Assert.Equal("Comment deleted", Call("deleteComments", new { CommentId = 1 }));
        // Only the newly added comment remains, which shows the delete removed just comment 1.
        Assert.Equal("Meet the parents", Db.Query("SELECT staffcomments FROM tblcounsellingcomments WHERE studentid = 1"));
    }
}
