/*
 * Checks the transfer-certificate page: listing by roll-number prefix, HTML-encoding of student
 * names, marking a roll number as issued and the no-data message. The attendance and certificates
 * fixtures load before each test.
 */
using Xunit;
using static Site;

// Transfer certificates issued
public class CertificateTests
{
    readonly Site site = Site.SignedIn();

    public CertificateTests()
    {
        Db.Load("attendance.sql");
        Db.Load("certificates.sql");
    }

    [Fact]
    public void TransferCertificatesOfARollNumberAreListedAndMarkedIssued()
    {
        site.Get("Academics/TCIssueDetails.aspx");
        string Call(string method, object args) => site.Ajax("Academics_TCIssueDetails", method, args).GetProperty("value").GetString();
        // RollNo "26A" matches as a prefix, bringing back both 26A01 and 26A02.
        string list = Text(Call("getTcIssueDetails", new { RollNo = "26A" }));
        Assert.Contains("1 26A01 20/11/2026 15/11/2026 01/11/2026 Anil 2 26A02 21/11/2026 15/11/2026 02/11/2026 Bina", list);
        Assert.DoesNotContain("Dev", list);
        Db.Query("UPDATE tblstudents SET studentname = 'Anil <Kumar> & Co' WHERE studentid = 1");
        Assert.Contains("<td>Anil &lt;Kumar&gt; &amp; Co</td>", Call("getTcIssueDetails", new { RollNo = "26A" }));
        Assert.Equal("1 transfer certificates issued", Call("SaveTcIssueDetails", new { strRollNos = "26A02" }));
        // The issued row is dated with the database's CURDATE.
        Assert.Equal("2", Db.Query("SELECT studentid FROM tbltcdetails WHERE issuedon = CURDATE()"));
        // Once issued, 26A02 drops out of the listing.
        Assert.DoesNotContain("Bina", Call("getTcIssueDetails", new { RollNo = "26A" }));
        Assert.Equal("<span class='style24'>Sorry! No data found.</span>", Call("getTcIssueDetails", new { RollNo = "99X" }));
    }
}
