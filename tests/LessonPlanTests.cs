/*
 * Covers the lesson plan pages for faculty user 1 and for a student signed in by code 26A01. The
 * pages tested are the plan report, subject and session lists, plan copying, PDFs of past plans
 * and time tables, conducted and verified sessions, topics covered, teaching load and exam papers.
 * The constructor loads three data files before each fact, and Call opens a page before its Ajax
 * method, returning the value as text. Facts check replies, read or change rows through Db.Query,
 * and check files the site writes or deletes under its folder.
 */
using System.Text.RegularExpressions;
using Xunit;
using static Site;

// Lesson plans, sessions conducted, topics covered, teaching load and exam papers
public class LessonPlanTests
{
    readonly Site site = Site.SignedIn(userId: 1);

    public LessonPlanTests()
    {
        Db.Load("attendance.sql");
        Db.Load("classattendance.sql");
        Db.Load("lessonplans.sql");
    }

    string Call(string page, string type, string method, object args)
    {
        site.Get("Academics/" + page + ".aspx");
        return site.Ajax(type, method, args).GetProperty("value").ToString();
    }

    [Fact]
    public void LessonPlanReportSetsThePlanAgainstWhatWasCovered()
    {
        // Flattened by Text, each plan row shows its planned date, unit and topic followed by the
        // covered date and topic; subject 2 has no plan and gets a message span instead.
        string report = Text(Call("lpreport", "Academics_lpreport", "LPlanReport", new { subjectId = 1, sectionId = 1, subjectName = "Mathematics",
            courseName = "B.Tech", branch = "CSE", semesterName = "I Year I Sem", isShowSection = true }));
        Assert.Contains("Subject: Mathematics Faculty: Dr. Rao", report);
        Assert.Contains("1 07/12/2026 U1 Limits 07/12/2026 Limits and continuity 2 08/12/2026 U1 Derivatives", report);
        Assert.Equal("<span class='style24'>No lesson plan to selected subject</span>", Call("lpreport", "Academics_lpreport", "LPlanReport", new { subjectId = 2,
            sectionId = 1, subjectName = "Physics", courseName = "B.Tech", branch = "CSE", semesterName = "I Year I Sem", isShowSection = true }));
    }

    [Fact]
    public void SubjectsPlansAndOneSessionsPlanForFacultyAndStudent()
    {
        Assert.Contains("<option value='1' title='T'>Mathematics</option>", Call("lpreport", "Academics_lpreport", "FillSubjects", new { courseId = 1, branchId = 10, semesterId = 100 }));
        string plans = Call("lpreport", "Academics_lpreport", "ShowPlans", new { subjectId = 1, subjectName = "Mathematics" });
        // Each plan row calls _onViewClick with subject id, session number and name; session 2 is
        // then opened through LessonPlanReport.
        Assert.Contains("_onViewClick(1,2,'Mathematics')", plans);
        Assert.Contains("LESSON PLAN: Mathematics, SESSION 2 Section Unit Topics Planned On Faculty Covered On A U1 Derivatives 08/12/2026 Dr. Rao",
            Text(Call("lpreport", "Academics_lpreport", "LessonPlanReport", new { subjectId = 1, sessionId = 2, subjectName = "Mathematics" })));
        // The student is signed in by role and code rather than a user id, and FillStudentSubjects
        // takes no arguments. It returns a select whose data attributes carry course, branch and
        // semester, with each subject titled by its teacher.
        Site student = Site.SignedIn("Student", userCode: "26A01");
        student.Get("Academics/lpreport.aspx");
        Assert.Contains("<select id='ddlSubject' onchange='_showPlans()' name='1' data-course='B.Tech' data-branch='Computer Science' data-semester='I Year I Sem'><option value='0'>-Select Subject-</option><option  value='1' title='Dr. Rao'>Mathematics</option>",
            student.Ajax("Academics_lpreport", "FillStudentSubjects", new { }).GetProperty("value").GetString());
    }

    [Fact]
    public void LessonPlanIsCopiedToAnotherSubject()
    {
        Assert.Contains("<option value=\"1\">B.Tech</option>", site.Get("Academics/lpcopy.aspx").Body);
        // FillSemesterAndBranch returns a two-element array: the branch select, whose id and
        // onchange carry the controlType suffix, and the semester list, with a year as each
        // option's title.
        var lists = site.Ajax("Academics_lpcopy", "FillSemesterAndBranch", new { courseId = 1, controlType = "T" }).GetProperty("value");
        Assert.StartsWith("<select id='ddlBranch_T' onchange=\"_fillSubjects('T')\"><option value='10'>Computer Science</option>", lists[0].GetString());
        Assert.Contains("<option value='100' title='2026'>I Year I Sem</option>", lists[1].GetString());
        Assert.Contains("<option value='2' title='Physics'>PHY</option>", Call("lpcopy", "Academics_lpcopy", "FillSubjects", new { courseId = 1, branchId = 10, semesterId = 100, controlType = "T", batch = 2026 }));
        // Subject 1 section 1 is copied to subject 2 section 2, and the reply reports the session
        // count; the copied rows are read back in session order.
        Assert.Equal("2 sessions of the lesson plan copied", Call("lpcopy", "Academics_lpcopy", "LPCopy", new { sourceSubject = 1, destinationSubject = 2, fromsection = 1, tosection = 2 }));
        Assert.Equal("1\tLimits\n2\tDerivatives", Db.Query("SELECT sessionno, topics FROM tbllessonplan WHERE subjectid = 2 AND sectionid = 2 ORDER BY sessionno"));
        // The copy above went only to section 2, so subject 2 in section 1 still has no plan to
        // copy.
        Assert.Equal("There is no lesson plan to copy", Call("lpcopy", "Academics_lpcopy", "LPCopy", new { sourceSubject = 2, destinationSubject = 1, fromsection = 1, tosection = 1 }));
        // Copying a plan onto its own subject and section still reports 2 sessions and leaves
        // exactly two rows, not four.
        Assert.Equal("2 sessions of the lesson plan copied", Call("lpcopy", "Academics_lpcopy", "LPCopy", new { sourceSubject = 1, destinationSubject = 1, fromsection = 1, tosection = 1 }));
        Assert.Equal("1\tLimits\n2\tDerivatives", Db.Query("SELECT sessionno, topics FROM tbllessonplan WHERE subjectid = 1 AND sectionid = 1 ORDER BY sessionno"));
    }

    [Fact]
    public void PastLessonPlansAndTimeTablesAreWrittenAsPdf()
    {
        // the files the page's script opens
        string[] files = Regex.Matches(site.Get("Academics/rptlplanprevious.aspx").Body, "_openPdf\\(res, '([^']*)'\\)").Select(m => Path.Combine(Db.SiteFolder, "TempPhotos", m.Groups[1].Value)).ToArray();
        // files[0] is read as the plan PDF and files[1] as the time table PDF, in the order the
        // page script names them.
        object planArgs = new { arrsubjectid = new[] { 1 }, arrsectionid = new[] { 1 }, arrsemester = new[] { "I Year I Sem" }, courseid = 1, academicyear = 2025, coursename = "B.Tech", branchname = "CSE" };
        Assert.Equal("success", Call("rptlplanprevious", "Academics_rptlplanprevious", "ShowPreviousLPlan", planArgs));
        Site other = Site.SignedIn(userId: 2, userCode: "E002");
        other.Get("Academics/rptlplanprevious.aspx");
        // User 2 asks for the same plan with course name B.Sc and also gets success. The PDF read
        // next still shows B.Tech, so that request did not replace the file user 1's request
        // wrote.
        Assert.Equal("success", other.Ajax("Academics_rptlplanprevious", "ShowPreviousLPlan", new { arrsubjectid = new[] { 1 }, arrsectionid = new[] { 1 },
            arrsemester = new[] { "I Year I Sem" }, courseid = 1, academicyear = 2025, coursename = "B.Sc", branchname = "CSE" }).GetProperty("value").GetString());
        string plan = Db.PdfText(files[0]);
        Assert.Contains("Course: B.Tech", plan);
        Assert.Contains("Faculty: Dr. Rao Academic Year: 2025", plan);
        Assert.Contains("1 01/07/2025 U1 Sets and functions U1 Sets 2 03/07/2025 U1 Relations U1 Relations", plan);
        // Subject 2 has no 2025 plan, so the reply is the message for a document with no pages.
        Assert.Equal("The document has no pages.", Call("rptlplanprevious", "Academics_rptlplanprevious", "ShowPreviousLPlan", new { arrsubjectid = new[] { 2 }, arrsectionid = new[] { 1 },
            arrsemester = new[] { "I Year I Sem" }, courseid = 1, academicyear = 2025, coursename = "B.Tech", branchname = "CSE" }));
        // Moves every period one day later, so the expected Tue row shows the PDF follows the
        // stored day ids.
        Db.Query("UPDATE tbltimetableperiods SET dayid = dayid + 1");
        object timeTableArgs = new { courseid = 1, branchid = 10, arrsemesterid = new[] { 100 }, arrsectionid = new[] { 1 }, arrsemester = new[] { "I Year I Sem" }, academicyear = 2025, coursename = "B.Tech", branchname = "CSE" };
        Assert.Equal("success", Call("rptlplanprevious", "Academics_rptlplanprevious", "ShowPreviousTimeTables", timeTableArgs));
        string timeTable = Db.PdfText(files[1]);
        Assert.Contains("Semester: I Year I Sem(2025-2029) Section: A", timeTable);
        Assert.Contains("Tue M1 PHY", timeTable);
        Assert.Contains("Physics Ms. Iyer", timeTable);
        // There is no time table for 2024, so this also yields a document with no pages.
        Assert.Equal("The document has no pages.", Call("rptlplanprevious", "Academics_rptlplanprevious", "ShowPreviousTimeTables", new { courseid = 1, branchid = 10, arrsemesterid = new[] { 100 },
            arrsectionid = new[] { 1 }, arrsemester = new[] { "I Year I Sem" }, academicyear = 2024, coursename = "B.Tech", branchname = "CSE" }));
    }

    [Fact]
    public void SessionsShowWhenConductedAndTheDateIsSaved()
    {
        string page = site.Get("Academics/tpnew.aspx").Body;
        Assert.Contains("<option value=\"1~1~1~100\" title=\"I Year I Sem\">Mathematics (I Year I Sem, CSE A)</option>", page);
        string sessions = Call("tpnew", "Academics_tpnew", "ShowSubjectSessions", new { subjectId = 1, sectionId = 1, subjectName = "Mathematics" });
        Assert.Contains("value='07/12/2026'", sessions);
        // Session 2 has no conducted date yet, so its update button passes serial 0 and session 2,
        // matching the SaveConductedOn call below.
        Assert.Contains("_onUpdateClick(this,0,2)", sessions);
        // Puts markup characters into a topic and an apostrophe (doubled in SQL) into remarks, to
        // check that both the cell text and the title attribute are encoded.
        Db.Query("UPDATE tbllessonplan SET topics = 'Limits <intro> & continuity' WHERE subjectid = 1 AND sessionno = 1; UPDATE tblsessionsconducted SET remarks = 'Didn''t finish'");
        sessions = Call("tpnew", "Academics_tpnew", "ShowSubjectSessions", new { subjectId = 1, sectionId = 1, subjectName = "Mathematics" });
        Assert.Contains("<td>Limits &lt;intro&gt; &amp; continuity</td>", sessions);
        Assert.Contains("title='Didn&#39;t finish'", sessions);
        // 31/02/2026 is not a real day, so the save is refused; 08/12/2026 is then stored as a new
        // row because serialNo is 0.
        Assert.Equal("Enter a valid date", Call("tpnew", "Academics_tpnew", "SaveConductedOn", new { serialNo = 0, subjectId = 1, sessionId = 2, sectionId = 1, conductedOn = "31/02/2026" }));
        Assert.Equal("Session conducted on saved", Call("tpnew", "Academics_tpnew", "SaveConductedOn", new { serialNo = 0, subjectId = 1, sessionId = 2, sectionId = 1, conductedOn = "08/12/2026" }));
        Assert.Equal("2\t1\t2026-12-08", Db.Query("SELECT sessionid, employeeid, conductedon FROM tblsessionsconducted WHERE sessionid = 2"));
        Assert.Contains("value='08/12/2026'", Call("tpnew", "Academics_tpnew", "ShowSubjectSessions", new { subjectId = 1, sectionId = 1, subjectName = "Mathematics" }));
    }

    [Fact]
    public void ConductedSessionIsVerifiedWithRemarks()
    {
        string sessions = Text(Call("tpverify", "Academics_tpverify", "GetConductedSessions", new { branchId = 10, semesterId = 100, sectionId = 1, conductedOn = "07/12/2026" }));
        Assert.Contains("1 Mathematics Dr. Rao 1", sessions);
        // The serial is read from the only conducted-session row; int.Parse would fail if the
        // query returned more than one line.
        Assert.Equal("Verification saved", Call("tpverify", "Academics_tpverify", "UpdateVerification", new { serialNo = int.Parse(Db.Query("SELECT serialno FROM tblsessionsconducted")), verify = true, remarks = "as planned" }));
        string again = Call("tpverify", "Academics_tpverify", "GetConductedSessions", new { branchId = 10, semesterId = 100, sectionId = 1, conductedOn = "07/12/2026" });
        // The saved flag and remarks come back as a checked box and the text input's value.
        Assert.Contains("<input type='checkbox' checked='checked' /></td><td><input type='text' value='as planned'", again);
    }

    [Fact]
    public void StudentSeesTheTopicsTheirTeacherCovered()
    {
        Site student = Site.SignedIn("Student", userCode: "26A01");
        // For the student, the subject list is in the page itself, with each option titled by its
        // teacher.
        Assert.Contains("<select onchange='_showTopics(this)' title='1'><option value='0'>-Select Subject-</option><option id='1' value='1' title='Dr. Rao'>Mathematics</option>",
            student.Get("Academics/rpttopicscovered.aspx").Body);
        Assert.Contains("1 U1 07/12/2026 1 Limits and continuity", Text(student.Ajax("Academics_rpttopicscovered", "ShowCoveredTopics", new { employeeId = 1, subjectId = 1, sectionId = 1 }).GetProperty("value").GetString()));
        Db.Query("UPDATE tblunitscovered SET topics = 'Limits <intro> & continuity'");
        // Stored topics come back encoded, and each cell ends with &nbsp;.
        Assert.Contains("<td class='cellBorder'>Limits &lt;intro&gt; &amp; continuity&nbsp;</td>", student.Ajax("Academics_rpttopicscovered", "ShowCoveredTopics", new { employeeId = 1, subjectId = 1, sectionId = 1 }).GetProperty("value").GetString());
        // An unsigned Site gets the session-expired span instead of a table.
        Assert.Equal("<span class='style24'>Sorry, session expired</span>", new Site().Ajax("Academics_rpttopicscovered", "ShowCoveredTopics", new { employeeId = 1, subjectId = 1, sectionId = 1 }).GetProperty("value").GetString());
    }

    [Fact]
    public void TeachingLoadOfAClassAndOfADepartment()
    {
        Assert.Contains("<option value=\"2\">Physics</option>", site.Get("Academics/facultyload.aspx").Body);
        // By class, each row gives subject, faculty, department and two count columns with - for
        // none; the lab is counted in the second column.
        string byClass = Text(Call("facultyload", "Academics_facultyload", "ShowTeachingLoadBySemester", new { CourseId = 1, BranchId = 10, SemesterId = 100, Section = 1,
            Course = "B.Tech", Branch = "CSE", Semester = "I Year I Sem", AllowPrint = true }));
        Assert.Contains("1 Mathematics Dr. Rao Mathematics 1 - 2 Physics Ms. Iyer Physics 1 - 3 Programming Lab Ms. Iyer Physics - 1", byClass);
        // By department, each faculty member's subjects end in a Total row: [2] subjects and the
        // column sums 1 and 1.
        string byDepartment = Text(Call("facultyload", "Academics_facultyload", "ShowTeachingLoadByDept", new { DepartmentId = 2, DepartmentName = "Physics", AllowPrint = true }));
        Assert.Contains("Faculty: Ms. Iyer", byDepartment);
        Assert.Contains("1 Physics B.Tech CSE I Year I Sem A 1 2 Programming Lab B.Tech CSE I Year I Sem A 1 Total [2] 1 1", byDepartment);
    }

    [Fact]
    public void ExamPaperIsShownAndDeleted()
    {
        Assert.Contains("<option value=\"1~1~1~100\">Mathematics (I Year I Sem, CSE A)</option>", site.Get("Academics/setexampaper.aspx").Body);
        Assert.Equal("<select id='ddlExam' onchange='_onExamChange()'><option value='0'>-Select</option><option value='1'>Mid Term 1</option><option value='2'>Mid Term 2</option></select>",
            Call("setexampaper", "Academics_setexampaper", "FillInternalExams", new { courseId = 1, semesterId = 100 }));
        // The test writes the paper itself as P_<subject>_<exam>.docx, so subject 1 and exam 2
        // give P_1_2.docx. The EP folder must already exist, because File.WriteAllText does not
        // create it.
        string paper = Path.Combine(Db.SiteFolder, "EP", "P_1_2.docx");
        File.WriteAllText(paper, "question paper");
        Assert.Contains("<a href='../EP/P_1_2.docx'", Call("setexampaper", "Academics_setexampaper", "GetPaper", new { subjectId = 1, examId = 2 }));
        // DeleteFile returns an empty string and removes the file; a second call reports that the
        // file is missing.
        Assert.Equal("", Call("setexampaper", "Academics_setexampaper", "DeleteFile", new { subjectId = 1, examId = 2 }));
        Assert.False(File.Exists(paper));
        Assert.Equal("File doesn't exist", Call("setexampaper", "Academics_setexampaper", "DeleteFile", new { subjectId = 1, examId = 2 }));
    }
}
