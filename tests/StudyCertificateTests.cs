/*
 * Runs the study certificate page's AJAX methods end to end and checks the HTML they return, the
 * PDF text they write and the database rows they leave. Before every test a signed-in site loads
 * the attendance and certificate SQL fixtures and opens the page with the SC type. `Call` unwraps
 * the string in each reply's "value" property. `Pdf` reads the text of a file that a certificate
 * method has just written, so a test must always call the method before reading its file. Expected
 * serials such as 0007 depend on the fixtures reloading for each test.
 */
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using Xunit;
using static Site;

// Study, bonafide, custodian, course completion and fee paid certificates
public class StudyCertificateTests
{
    /// <summary>
    /// A field initializer runs before the constructor body, so the site is signed in before the
    /// fixtures load and the page opens.
    /// </summary>
    readonly Site site = Site.SignedIn();

    /// <summary>
    /// xUnit builds a new instance for every test, so this setup runs again each time and the
    /// serials and rows written by one test do not reach the next.
    /// </summary>
    public StudyCertificateTests()
    {
        Db.Load("attendance.sql");
        Db.Load("certificates.sql");
        // `ctype` picks the certificate type; the first test shows that BC gives the Bonafide
        // title.
        site.Get("Academics/StudyCertificate.aspx?ctype=SC");
    }

    /// <summary>
    /// `GetString` throws unless "value" holds a JSON string or null, so a reply of any other shape
    /// fails the test at this point.
    /// </summary>
    string Call(string method, object args) => site.Ajax("Academics_StudyCertificate", method, args).GetProperty("value").GetString();

    /// <summary>
    /// Each certificate type writes its own file under `TempPhotos`, such as sc.pdf, sl.pdf or
    /// bc.pdf, and this reads back that file's text.
    /// </summary>
    static string Pdf(string file) => Db.PdfText(Path.Combine(Db.SiteFolder, "TempPhotos", file));

    [Fact]
    public void PageOpensForTheTypeAndListsAClassWithItsRecords()
    {
        Assert.Contains(">Bonafide Certificate</span>", site.Get("Academics/StudyCertificate.aspx?ctype=BC").Body);
        Assert.NotEqual("0", Db.Query("SELECT COUNT(*) FROM tblmenuhistory WHERE userid = '1' AND menutitle = 'Student Credentials'"));
        // The class is chosen by `cbsId` and `batchId`; the checks that follow expect Anil and
        // Bina in it and Chitra outside it.
        string html = Call("ShowPeopleInGroup", new { cbsId = 10100, batchId = 2026, bShowAdd = true, bShowEdit = true });
        Assert.Contains("name='rdbStu' onclick='_onPeopleClick(this)' roll='26A01' lName='Rao' fName='Anil'", html);
        Assert.Contains("1 1 26A01 Rao, Anil B.Tech - Computer Science CSE H-12 I Year I Sem", Text(html));
        Assert.Contains("(Entry in this cell has been changed) 2 26A02 Devi, Bina", Text(html));
        Assert.Contains("Narrations:<br/>1. 26A01: Class representative", html);
        Assert.DoesNotContain("Chitra", html);
        // Once student 1 is marked NoReport, the next listing expects the short row "1 - Rao,
        // Anil" in place of his full details.
        Db.Query("UPDATE tblstudentdetails SET recordtype = 'NoReport' WHERE studentid = 1");
        Assert.Contains("1 - Rao, Anil (Entry in this cell has been changed) 2 26A02 Devi, Bina", Text(Call("ShowPeopleInGroup", new { cbsId = 10100, batchId = 2026, bShowAdd = true, bShowEdit = true })));
    }

    [Fact]
    public void StudentsAreFoundByRollNumberAndByClass()
    {
        Assert.Contains("Name : Anil Branch : Computer Science Semester : I Year I Sem Section : A", Text(Call("FillStudent", new { RollNo = "26A01" })));
        // An unknown roll number gets a message back, not an empty result.
        Assert.Contains("Invalid roll number", Call("FillStudent", new { RollNo = "99X" }));
        string list = Text(Call("FillStudents", new { CourseId = 1, BranchId = 10, SemesterId = 100, SectionId = 1 }));
        Assert.Contains("1 26A01 Anil 2 26A02 Bina", list);
        Assert.DoesNotContain("Chitra", list);
    }

    [Fact]
    public void StudyCertificatesAreNumberedFromTheTypesSerial()
    {
        // Two roll numbers produce one table row per student id. The fixture's SC serial is 7, so
        // Anil is printed as 0007 and Bina as 0008.
        Assert.Equal("<table id='tblstudentid'><tr><td>1</td></tr><tr><td>2</td></tr></table>",
            Call("ShowStudyCertificate", new { strRollNos = "26A01,26A02", generateslno = true }));
        string pdf = Pdf("sc.pdf");
        Assert.Contains("STUDY CERTIFICATE No. 0007", pdf);
        Assert.Contains("Mr. Anil S/o Ramesh Rao, is a student of I Year B.Tech - CSE bearing Pin No. 26A01", pdf);
        Assert.Contains("No. 0008", pdf);
        Assert.Contains("Miss. Bina D/o Suresh Kumar", pdf);
        // Two certificates use serials 7 and 8, which leaves 9 stored as the next serial.
        Assert.Equal("9", Db.Query("SELECT serialno FROM tblcertificateserials WHERE certificatetype = 'SC'"));
        // A roll number with no student returns "No data found", not the id table.
        Assert.Equal("No data found", Call("ShowStudyCertificate", new { strRollNos = "99X", generateslno = true }));
    }

    /// <summary>
    /// The arguments are JSON text, so each row can pass a different parameter set, and the
    /// deserialized dictionary is sent as the AJAX arguments.
    /// </summary>
    [Theory]
    [InlineData("ShowStudyCertificateLeaving", "{\"strRollNos\":\"26A01\",\"completedyear\":\"2030\",\"generateslno\":true}", "sl.pdf",
        "COURSE COMPLETION CERTIFICATE No. 0001", "Mr. Anil S/o Ramesh Rao is a student of B.Tech (Computer Science) bearing Pin No. 26A01 of our Institution has completed the course work during the academic period 2026 - 2030")]
    [InlineData("ShowBonafideCertificate", "{\"strRollNos\":\"26A02\",\"relievedyear\":\"2030\",\"generateslno\":false}", "bc.pdf",
        "BONAFIDE STUDENT CERTIFICATE", "Date of Birth of the candidate is 04/07/2008 ( in words Four July Two Thousand Eight )")]
    [InlineData("ShowStudyCustodianCertificate", "{\"strRollNos\":\"26A01\"}", "cc.pdf",
        "TO WHOM EVER IT MAY CONCERN", "Mr. Anil S/o Sri Ramesh Rao is a bonafide student of our college, bearing PinNo. 26A01")]
    [InlineData("ShowBonafideCertificate_Meltetra", "{\"strRollNos\":\"26A01\",\"generateslno\":true}", "bc.pdf",
        "BONAFIDE CERTIFICATE", "Address 12 Hill Road, GunturHe was admitted in to our college in B.Tech Computer Science Course with Hall ticket No.26A01")]
    [InlineData("ShowCourseCompletion", "{\"strRollNos\":\"26A01\",\"conduct\":\"Good\",\"generateslno\":true}", "sl.pdf",
        "COURSE COMPLETION CERTIFICATE", "Mr. Anil bearing hall ticket 26A01 studied B.Tech in Computer Science during the period 2026-2030")]
    [InlineData("ShowStudyCertificate_Meltetra", "{\"strRollNos\":\"26A02\",\"conduct\":\"Good\",\"generateslno\":true,\"purpose\":\"scholarship\"}", "sc.pdf",
        "STUDY /CONDUCT CERTIFICATE No. 0007 Admission No:AD102", "Miss. Bina HT No. 26A02D/oSuresh Kumar is studying I Year engineering course")]
    public void EachCertificatePrintsTheStudent(string method, string args, string file, string title, string body)
    {
        // Every variant must answer with the student id table before its PDF is read.
        Assert.StartsWith("<table id='tblstudentid'>", Call(method, JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(args)));
        string pdf = Pdf(file);
        Assert.Contains(title, pdf);
        Assert.Contains(body, pdf);
    }

    [Fact]
    public void FeePaidLetterShowsEachStudentsFeesOfThisYear()
    {
        // Both roll numbers go into fp.pdf, so each student's fee block is checked separately
        // below.
        Assert.StartsWith("<table id='tblstudentid'>", Call("ShowFeepaidLetter", new { strRollNos = "26A01,26A02", purpose = "bank loan" }));
        string pdf = Pdf("fp.pdf");
        // The total is also written in words, so 35,000 becomes "Thirty Five Thousand Only".
        Assert.Contains("1 Tuition fee 35,000/- Total 35,000/- ( Rupees Thirty Five Thousand Only )", pdf);
        Assert.Contains("1 Tuition fee 20,000/- Total 20,000/- ( Rupees Twenty Thousand Only )", pdf);
        Assert.Contains("for the purpose of bank loan", pdf);
        // The bus fee and the 9,999 amount must not appear, so only this year's tuition rows are
        // printed.
        Assert.DoesNotContain("Bus fee", pdf);
        Assert.DoesNotContain("9,999", pdf);
    }

    [Fact]
    public void IssuedCertificatesAreRecordedByTheSignedInUser()
    {
        Assert.Equal("2 certificates recorded", Call("SaveIssuingCertificates", new { arrstudentid = new[] { 1, 2 }, certificatetype = "BC" }));
        // Student ids are joined in order and the smallest `issuedby` is added, so "1,2 1" means
        // both rows were written by user 1, the same user id that the menu history check uses.
        Assert.Equal("1,2 1", Db.Query("SELECT CONCAT(GROUP_CONCAT(studentid ORDER BY studentid), ' ', MIN(issuedby)) FROM tblissuedcertificates WHERE certificatetype = 'BC'"));
    }

    [Fact]
    public void ToDatesOutsideTheTermOrOnHolidaysAreRefused()
    {
        // An empty reply means the date is accepted; a refused date comes back in dd/MM/yyyy form.
        Assert.Equal("", Call("CheckForVacations", new { toDate = "2026-12-01" }));
        Assert.Equal("Sorry. 20/11/2026 is an invalid date", Call("CheckForVacations", new { toDate = "2026-11-20" }));
        Assert.Equal("Sorry. 01/03/2027 is an invalid date", Call("CheckForVacations", new { toDate = "2027-03-01" }));
    }

    [Fact]
    public void StudyCertificatePreviewShowsTheLastThreeExams()
    {
        // `xmlDetails` is a single STUDENT element given as attribute text, and XML allows single
        // and double quotes on attributes side by side.
        string html = Text(Call("ShowFeeDetails", new { xmlDetails = "<STUDENT rollNo='26A01' fromDate='2026-07-01' todate=\"2026-12-01\" attend='80' />", remarks = "bank loan", otherdetails = "" }));
        Assert.Contains("To The Manager State Bank, Guntur Mr.26A01,Rao Anil, Computer Science -(H-12)", html);
        Assert.Contains("enrolled in our college for I Year of B.Tech", html);
        // Exam rows are numbered in order: SSC, then Intermediate, then EAMCET.
        Assert.Contains("1 SSC 600 210 540 PASS First PASS First -- 2 Intermediate 1000 350 910 PASS Distinction PASS Distinction -- 3 EAMCET 160 40 120", html);
        Assert.Contains("issued for the purpose of bank loan", html);
        // For Bina the SSC row is numbered 3, so the row number depends on that student's exam
        // records and not on a fixed position.
        Assert.Contains("3 SSC 600 210 450 PASS First PASS First --", Text(Call("ShowFeeDetails", new { xmlDetails = "<STUDENT rollNo='26A02' fromDate='2026-07-01' todate=\"2026-12-01\" attend='80' />", remarks = "bank loan", otherdetails = "" })));
        Assert.Equal("Invalid roll number 99X", Call("ShowFeeDetails", new { xmlDetails = "<STUDENT rollNo='99X' fromDate='' todate='' attend='' />", remarks = "", otherdetails = "" }));
    }

    [Fact]
    public void SavedStudyCertificateIsNumberedAndPrintable()
    {
        // The certificate is built from the DETAILS attributes, and `decision` is passed beside
        // them.
        string xml = "<DETAILS rollNo='26A01' toYear='2026-12-01' fromdate='2026-07-01' cgpaGrade='II Semester' currentsem='1' tosem='2' order='P' additional='false' discontinueDate='' release='0' />";
        string html = Call("SaveDetails", new { xmlType = "<DETAILS />", xmlDetails = xml, decision = 0 });
        // The serial is read back from the saved row, and the returned HTML must hand that same
        // number to `SaveFeeDetails` with "SP".
        string serial = Db.Query("SELECT MAX(serialno) FROM tblstudycertificates WHERE studentid = 1 AND tosem = '2' AND reportorder = 'P'");
        Assert.Contains("SaveFeeDetails(\"SP\"," + serial + ")", html);
        Assert.Contains("completed II Semester I Year of B.Tech", Text(html));
        Assert.Contains("certified that Anil Rao is not reported", Text(html));
        Assert.DoesNotContain("clearfunction", html);

        // This case changes the order, release and discontinuation attributes, and it expects a
        // discontinuity certificate.
        xml = "<DETAILS rollNo='26A02' toYear='2026-12-01' fromdate='2026-07-01' cgpaGrade='' currentsem='1' tosem='1' order='O' additional='false' discontinueDate='01/12/2026' release='1' />";
        html = Text(Call("SaveDetails", new { xmlType = "<DETAILS />", xmlDetails = xml, decision = 1 }));
        Assert.Contains("Certificate of Discontinuity", html);
        Assert.Contains("Mr.Bina Devi has joined Example Institute of Technology in I Yr", html);
        // The date given as 01/12/2026 is stored as 2026-12-01, and release='1' is stored in
        // `released`.
        Assert.Equal("1 2026-12-01", Db.Query("SELECT CONCAT(released, ' ', discontinuedate) FROM tblstudycertificates WHERE studentid = 2"));
    }
}
