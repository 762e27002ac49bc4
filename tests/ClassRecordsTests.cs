/*
 * Covers four class-record pages: offline upload of attendance files, substitute subjects for
 * detained students, extra classes with their report, and semester promotion. Uploads go through
 * PostBackFile with the file field. Ajax methods go through Call with a page name, and stored rows
 * are read back with Db.Query. The promotion test is a chain: each call depends on the rows the
 * previous one left, so its steps cannot be reordered. Attendance and class fixtures load before
 * every test.
 */
using System.Text;
using Xunit;
using static Site;

// Offline attendance files, substitute subjects, extra classes and promotions
public class ClassRecordsTests
{
    const string P = "ctl00$CapPlaceHolder$";
    readonly Site site = Site.SignedIn();

    public ClassRecordsTests()
    {
        Db.Load("attendance.sql");
        Db.Load("classes.sql");
    }

    /// <summary>
    /// This helper takes the Ajax page name because the tests here span several pages.
    /// </summary>
    string Call(string page, string method, object args) => site.Ajax(page, method, args).GetProperty("value").GetString();

    [Fact]
    public void OfflineFileIsKeptForItsTypeAndAnUnknownTypeIsRefused()
    {
        string url = "Academics/AttendanceOffLine.aspx", page = site.Get(url).Body;
        // "RollNo,P1\n" is 10 bytes and "26A01,A\n" is 8, so 18 in all, the count expected below.
        byte[] csv = Encoding.ASCII.GetBytes("RollNo,P1\n26A01,A\n");
        // hdnRptType selects the report type, and Lesson Plan is stored as OFFLINELP.
        string answer = site.PostBackFile(url, page, new() { [P + "hdnRptType"] = "Lesson Plan", [P + "btnExportAttendance"] = "Upload" }, P + "fuAttendance", "plan.csv", csv).Body;
        Assert.Contains(">plan.csv uploaded (18 bytes)<", answer);
        Assert.Equal("OFFLINELP\tplan.csv\t18", Db.Query("SELECT reporttype, filename, LENGTH(content) FROM tblofflinefiles"));
        // Photos is not an accepted type, so the same file is refused.
        answer = site.PostBackFile(url, page, new() { [P + "hdnRptType"] = "Photos", [P + "btnExportAttendance"] = "Upload" }, P + "fuAttendance", "plan.csv", csv).Body;
        Assert.Contains(">Invalid Request arrived<", answer);
    }

    [Fact]
    public void DetainedStudentsGetSubstituteSubjectsSavedAndShownAgain()
    {
        const string Page = "Academics_setsubstitutesubject";
        site.Get("Academics/setsubstitutesubject.aspx");
        string list = Call(Page, "FillStudentsAndSubjects", new { courseid = 1, branchid = 10, semesterid = 100 });
        // The list carries the academic batch 2026 in a name attribute. The save below passes the
        // same 2026 as acadamicbatch.
        Assert.Contains("name='2026'", list);
        Assert.Contains("<td name='1'>M1</td><td name='2'>PHY</td><td name='6'>PL</td>", list);
        // Student 3 is listed with a select of substitute subjects 4 and 5, while 26A01 does not
        // appear.
        Assert.Contains("<tr name='3'><td>1</td><td align='left'>26A03</td><td align='left'>Chitra</td><td name='0'><select><option value='0'>-Select-</option><option value='4'>AM</option><option value='5'>EP</option></select></td>", list);
        Assert.DoesNotContain("Anil", list);
        // The arrays are parallel: student 3 swaps regular subject 2 for substitute 5.
        Assert.Equal("Substitute subjects saved successfully", Call(Page, "SaveSubstitueSubjects", new { acadamicbatch = 2026, arrstudentid = new[] { 3 },
            arrregularsibject = new[] { 2 }, arrsubstitutesubject = new[] { 5 }, courseid = 1, branchid = 10, semesterid = 100 }));
        Assert.Equal("3\t100\t2\t5\t2026", Db.Query("SELECT studentid, semesterid, regulationsubject, substitutesubject, acadamicbatch FROM tblsubstitutesubjects"));
        list = Call(Page, "FillStudentsAndSubjects", new { courseid = 1, branchid = 10, semesterid = 100 });
        // On reload, the cell's name carries the saved substitute 5 and the button reads Update.
        Assert.Contains("<td name='5'><select>", list);
        Assert.Contains("value='Update'", list);
    }

    [Fact]
    public void ExtraClassIsRecordedListedAndDeleted()
    {
        const string Page = "Academics_extraclasses";
        site.Get("Academics/extraclasses.aspx");
        Assert.Contains("<select id='ddlSubjects' onchange=\"_onChangeSubject()\"><option value='0'>-Select-</option>", Call(Page, "FillSubjects", new { courseId = 1, branchId = 10, semesterId = 100 }));
        Assert.Equal("<select id='ddlBatches'><option value='0'>All</option><option value='1'>Batch-1</option><option value='2'>Batch-2</option></select>",
            Call(Page, "FillBatches", new { courseId = 1, branchId = 10, semesterId = 100, section = 1 }));
        // An empty classOn is refused.
        Assert.Equal("Enter a valid date", Call(Page, "SaveExtraClassWorkDetails", new { serialNo = 0, classOn = "", sectionId = 1, subjectId = 1, noOfPeriods = 1, batchId = 0, noOfBatches = 2 }));
        // serialNo 0 inserts. A serial number read from the table updates that row instead.
        Assert.Equal("Extra class saved", Call(Page, "SaveExtraClassWorkDetails", new { serialNo = 0, classOn = "05/12/2026", sectionId = 1, subjectId = 1, noOfPeriods = 1, batchId = 0, noOfBatches = 2 }));
        string list = Text(Call(Page, "ShowSearchDetails", new { courseId = 1, branchId = 10, semesterId = 100, section = 1, classOn = "05/12/2026" }));
        // The listing holds a lab class for Batch-1 besides the one just saved, whose batch 0
        // shows as All.
        Assert.Contains("1 Programming Lab Batch-1 2 2 Mathematics All 1", list);
        string serialNo = Db.Query("SELECT serialno FROM tblextraclasses WHERE subjectid = 1");
        Assert.Equal("Extra class updated", Call(Page, "SaveExtraClassWorkDetails", new { serialNo = int.Parse(serialNo), classOn = "05/12/2026", sectionId = 1, subjectId = 1, noOfPeriods = 3, batchId = 0, noOfBatches = 2 }));
        Assert.Equal("3", Db.Query("SELECT noofperiods FROM tblextraclasses WHERE subjectid = 1"));
        Assert.Equal("Extra class deleted", Call(Page, "DeleteExtraClassWork", new { serialNo = int.Parse(serialNo) }));
        Assert.DoesNotContain("Mathematics", Call(Page, "ShowSearchDetails", new { courseId = 1, branchId = 10, semesterId = 100, section = 1, classOn = "05/12/2026" }));
    }

    [Fact]
    public void ExtraClassReportListsTheDaysExtraClasses()
    {
        site.Get("Academics/rptextraclass.aspx");
        Assert.Contains("EXTRA CLASSES ON 05/12/2026 Sl.No Course Semeste, Branch Batch Subject No.Periods 1 B.Tech, I Year I Sem CSE (Section-A) Batch-1 Programming Lab 1",
            Text(Call("Academics_rptextraclass", "ShowReport", new { classesOn = "05/12/2026" })));
        Assert.Equal("<span class='style24'>No extra classes on 06/12/2026</span>", Call("Academics_rptextraclass", "ShowReport", new { classesOn = "06/12/2026" }));
        // The classesOn text is echoed HTML-encoded, so & becomes &amp;.
        Assert.Equal("<span class='style24'>No extra classes on 06/12/2026 &amp; 07/12/2026</span>", Call("Academics_rptextraclass", "ShowReport", new { classesOn = "06/12/2026 & 07/12/2026" }));
    }

    [Fact]
    public void PromotionMovesCheckedStudentsKeepsTheDetainedAndTheAttendanceSummary()
    {
        site.Get("Academics/Promotions.aspx");
        // The same argument object is used for every listing call below.
        object list = new { CourseId = 1, BranchId = 10, SemesterId = 100, Section = 1, Course = "B.Tech", BranchCode = "Computer Science", SemesterName = "I Year I Sem" };
        string students = Call("Promotions", "GetStudentsList", list);
        Assert.Contains("value='2026' id='txtaccyear'", students);
        // 26A01 is ticked by default. 26A03 is unticked, has a remark in its title and status A in
        // a hidden cell.
        Assert.Contains("id='chk1' checked='checked'/></td><td>26A01</td>", students);
        Assert.Contains("id='chk3'/></td><td>26A03</td><td>Chitra</td><td><span class='spanLink'  title='Shortage of attendance'>Remarks</span></td><td style='display:none' title='A'>3</td>", students);
        // Db.Query takes several statements separated by semicolons. '' in SQL is one apostrophe,
        // which the page encodes as &#39;.
        Db.Query("UPDATE tblstudents SET studentname = 'Chitra <Rao>' WHERE studentid = 3; UPDATE tblpromotions SET remarks = 'Didn''t sit the exams' WHERE studentid = 3");
        Assert.Contains("<td>Chitra &lt;Rao&gt;</td><td><span class='spanLink'  title='Didn&#39;t sit the exams'>Remarks</span>", Call("Promotions", "GetStudentsList", list));
        // Restores the earlier values so the promotion below records the original remark.
        Db.Query("UPDATE tblstudents SET studentname = 'Chitra' WHERE studentid = 3; UPDATE tblpromotions SET remarks = 'Shortage of attendance' WHERE studentid = 3");
        // arrId and arrStatus run in parallel and start with a placeholder, 0 and "-". Students 1
        // and 2 are marked P and student 3 is marked A. An empty string is the success reply.
        Assert.Equal("", Call("Promotions", "StudentsPromotion", new { CourseId = 1, SemesterId = 100, BranchId = 10, Section = 1,
            arrId = new[] { 0, 1, 2, 3 }, arrStatus = new[] { "-", "P", "P", "A" }, isCheckForStudents = true, acadamicyear = 2026 }));
        // Promoted students move from semester 100 to 101, and student 3 stays.
        Assert.Equal("1\t101\n2\t101\n3\t100", Db.Query("SELECT studentid, semesterid FROM tblrollnumbers WHERE studentid < 4 ORDER BY studentid"));
        // The detained student gets promotestatus D and detainedby A, and keeps the remark.
        Assert.Equal("D\tA\tShortage of attendance", Db.Query("SELECT promotestatus, detainedby, remarks FROM tblpromotions WHERE studentid = 3"));
        // The table name is built from course 1, branch 10 and semester 100. It holds each
        // student's classes held and attended per subject.
        Assert.Equal("1\t1\t3\t2\n2\t1\t3\t3\n3\t1\t3\t2\n3\t2\t1\t1", Db.Query("SELECT StudentId, subjectid, classesheld, classesattend FROM tblprevattendance_1_10_100 WHERE StudentId = 3 OR subjectid = 1 ORDER BY StudentId, subjectid"));
        // With isCheckForStudents true, a second promotion of section 1 into semester 101 is
        // refused, since students 1 and 2 are already there.
        Assert.Equal("The next semester already holds students of this course and branch", Call("Promotions", "StudentsPromotion", new { CourseId = 1, SemesterId = 100, BranchId = 10,
            Section = 1, arrId = new[] { 0, 3 }, arrStatus = new[] { "-", "P" }, isCheckForStudents = true, acadamicyear = 2026 }));
        students = Call("Promotions", "GetStudentsList", list);
        Assert.DoesNotContain("Anil", students);
        Assert.Contains("Chitra", students);
        // Adds student 5 in section 3 with one class held and no absence recorded.
        Db.Query("INSERT INTO tblstudents VALUES (5, 'Esha'); INSERT INTO tblrollnumbers VALUES (5, '26C01', 1, 10, 100, 3, 0);"
            + "INSERT INTO tblclassesheld (doa, cid, branchid, semesterid, sectionid, periodno, subjectid) VALUES ('2026-12-01', 1, 10, 100, 3, 1, 1)");
        // Section 3 has no one in semester 101 yet, so this promotion passes the check.
        Assert.Equal("", Call("Promotions", "StudentsPromotion", new { CourseId = 1, SemesterId = 100, BranchId = 10, Section = 3,
            arrId = new[] { 0, 5 }, arrStatus = new[] { "-", "P" }, isCheckForStudents = true, acadamicyear = 2026 }));
        Assert.Equal("101", Db.Query("SELECT semesterid FROM tblrollnumbers WHERE studentid = 5"));
        // The summary for student 5 is 1 held and 1 attended, from the class inserted above.
        Assert.Equal("1\t1\t1", Db.Query("SELECT subjectid, classesheld, classesattend FROM tblprevattendance_1_10_100 WHERE StudentId = 5"));
        // isCheckForStudents false skips the check, so student 3 is promoted despite the earlier
        // refusal.
        Assert.Equal("", Call("Promotions", "StudentsPromotion", new { CourseId = 1, SemesterId = 100, BranchId = 10, Section = 1,
            arrId = new[] { 0, 3 }, arrStatus = new[] { "-", "P" }, isCheckForStudents = false, acadamicyear = 2026 }));
        // Section 3 now has student 5 in semester 101, so the check refuses a repeat.
        Assert.Equal("The next semester already holds students of this course and branch", Call("Promotions", "StudentsPromotion", new { CourseId = 1, SemesterId = 100, BranchId = 10,
            Section = 3, arrId = new[] { 0, 5 }, arrStatus = new[] { "-", "P" }, isCheckForStudents = true, acadamicyear = 2026 }));
    }
}
