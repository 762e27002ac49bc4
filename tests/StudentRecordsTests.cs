/*
 * Covers student electives, specializations and their branch mapping, a student's marks and
 * assignments, and the reports menu and circular print pages. Each test signs in its own Site
 * after three SQL scripts are loaded. The elective checks reuse one query for batch 2026, semester
 * 100, course 1 and branch 10. The branch mapping test chains postbacks, with each step sending
 * back the page returned by the step before.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Xunit;
using static Site;

// Students' electives and specializations, marks, assignments, the student reports menu and the circular print view
public class StudentRecordsTests
{
    const string P = "ctl00$CapPlaceHolder$";

    public StudentRecordsTests()
    {
        Db.Load("attendance.sql");
        Db.Load("certificates.sql");
        Db.Load("students.sql");
    }

    /// <summary>
    /// ToString gives a JSON string's raw text and any other kind as its JSON text, so this helper
    /// does not throw on non-string values.
    /// </summary>
    static string Call(Site site, string type, string method, object args) => site.Ajax(type, method, args).GetProperty("value").ToString();

    static string Electives(Site site) =>
        Call(site, "Academics_stuspecializations", "ShowStudentElectives", new { batch = 2026, SemesterId = 100, courseId = 1, branchId = 10 });

    [Fact]
    public void ClassElectivesAreShownWithTheCurrentChoices()
    {
        Site site = Site.SignedIn();
        Assert.Contains("<option value=\"1\">B.Tech</option>", site.Get("Academics/stuspecializations.aspx").Body);
        string lists = Call(site, "Academics_stuspecializations", "FillSemesters", new { courseId = 1 });
        // One value carries both semester and branch options, and each semester option carries its
        // batch year in the title attribute.
        Assert.Contains("<option value='100' title='2026'>I Year I Sem</option>", lists);
        Assert.Contains("<option value='10'>Computer Science</option>", lists);
        string grid = Electives(site);
        Assert.Contains("Data Science</td><td  >Systems</td>", grid);
        Assert.DoesNotContain("Automation", grid);
        // Each elective is a checkbox named by its subject id. Anil currently has 41 and not 42.
        Assert.Contains("<td align='left'>Anil</td><td class='lightorange'><input type='checkbox' name='41' checked='checked'/></td><td class='lightpurple'><input type='checkbox' name='42' /></td>", grid);
        // Branch 11 has no electives for this batch, so the answer is just the prompt span.
        Assert.Equal("<span class='style24'>No electives to this batch, please set !</span>",
            Call(site, "Academics_stuspecializations", "ShowStudentElectives", new { batch = 2026, SemesterId = 100, courseId = 1, branchId = 11 }));
    }

    [Fact]
    public void ElectiveChoicesAreSavedInBothForms()
    {
        Site site = Site.SignedIn();
        site.Get("Academics/stuspecializations.aspx");
        // The arrays pair up by index: student 1 gets "42,", student 2 gets "41,42,", and student
        // 3 gets "0". Trailing commas are accepted and "0" stores nothing, which gives the rows 1
        // 42, 2 41 and 2 42.
        Assert.Equal("Electives saved", Call(site, "Academics_stuspecializations", "SaveStudentElectives",
            new { SemesterId = 100, _arrIds = new[] { 1, 2, 3 }, _arrElectives = new[] { "42,", "41,42,", "0" }, branchid = 10 }));
        Assert.Equal("1 42,2 41,2 42", Db.Query("SELECT GROUP_CONCAT(studentid, ' ', subjectid ORDER BY studentid, subjectid) FROM tblstudentelectives"));
        Assert.Contains("<td align='left'>Anil</td><td class='lightorange'><input type='checkbox' name='41' /></td><td class='lightpurple'><input type='checkbox' name='42' checked='checked'/>", Electives(site));
        // The older method takes one numeric subject per student, with 0 meaning none. Afterwards
        // the rows saved above are gone and only 1 41 remains.
        Assert.Equal("Electives saved", Call(site, "Academics_stuspecializations", "SaveStudentElectives_Old",
            new { SemesterId = 100, _arrIds = new[] { "1", "2" }, _arrElectives = new[] { 41, 0 }, NoOfElectives = 2, branchid = 10 }));
        Assert.Equal("1 41", Db.Query("SELECT GROUP_CONCAT(studentid, ' ', subjectid) FROM tblstudentelectives"));
    }

    [Fact]
    public void SpecializationsAreAddedRenamedAndDeleted()
    {
        Site site = Site.SignedIn();
        site.Get("Academics/specializations.aspx");
        string Save(string mode, int serialNo, string name) => Call(site, "Academics_specializations", "SaveSpecialization", new { mode, serialNo, specialization = name });
        Assert.Equal("Specialization added", Save("I", 0, "Networks"));
        string id = Db.Query("SELECT serialno FROM tblspecializations WHERE specialization = 'Networks'");
        Assert.Equal("Specialization saved", Save("U", int.Parse(id), "Computer Networks"));
        string list = Call(site, "Academics_specializations", "ShowSpecializations", new { allowNew = true, allowEdit = true, allowDelete = true });
        // The row's name attribute holds the serial number, while the first cell holds the display
        // position, here 2.
        Assert.Contains("<tr name='" + id + "'><td>2</td><td title='Computer Networks' align='left'>Computer Networks</td>", list);
        Assert.Contains("onSpeNewClick(this)", list);
        Save("U", int.Parse(id), "Networks & <IoT>");
        // In the title attribute only & and < are encoded, whereas the cell text also encodes >.
        Assert.Contains("<td title='Networks &amp; &lt;IoT>' align='left'>Networks &amp; &lt;IoT&gt;</td>", Call(site, "Academics_specializations", "ShowSpecializations", new { allowNew = true, allowEdit = true, allowDelete = true }));
        // Deleting serial 1 also removes its branch mapping, so only serial 2 is left in
        // tblbranchspecializations.
        Assert.Equal("Specialization deleted", Save("D", 1, ""));
        Assert.Equal("2", Db.Query("SELECT GROUP_CONCAT(serialno) FROM tblbranchspecializations"));
        Assert.DoesNotContain("Data Science", Call(site, "Academics_specializations", "ShowSpecializations", new { allowNew = false, allowEdit = false, allowDelete = false }));
    }

    [Fact]
    public void BranchSpecializationsAreMappedOnTheForm()
    {
        Site site = Site.SignedIn();
        const string Url = "Academics/specializations.aspx";
        string page = site.Get(Url).Body;
        Dictionary<string, string> Fields(string button, string value) => new() { [P + "ddlCourse"] = "1", [P + "ddlBranch"] = "10", [P + button] = value };
        // Branch Information lists branch 10's current specializations in lbUp.
        page = site.PostBack(Url, page, Fields("btnBranchInformation", "Branch Information")).Body;
        Assert.Matches("lbUp.*?<option value=\"1\">Data Science</option>\\s*<option value=\"2\">Systems</option>", Regex.Replace(page, "\\s+", " "));
        // Each step posts back the page returned by the one before, so the form state set up by
        // earlier buttons is sent along with the next one.
        page = site.PostBack(Url, page, Fields("btnModify", "Modify")).Body;
        // The > button moves serial 3 from lbDown to branch 10 (ddlUp), and Save then stores 1, 2
        // and 3 for the branch.
        Dictionary<string, string> fields = Fields("btnUp", " > ");
        fields[P + "ddlUp"] = "10";
        fields[P + "lbDown"] = "3";
        page = site.PostBack(Url, page, fields).Body;
        fields = Fields("btnSave", "Save");
        fields[P + "ddlUp"] = "10";
        page = site.PostBack(Url, page, fields).Body;
        Assert.Contains("Specializations saved", page);
        Assert.Equal("1,2,3", Db.Query("SELECT GROUP_CONCAT(serialno ORDER BY serialno) FROM tblbranchspecializations WHERE branchid = 10"));
        // Preview pairs each mapped specialization with the branch name, including the added
        // Automation.
        Assert.Contains("Computer Science Automation Computer Science Data Science Computer Science Systems",
            Text(site.PostBack(Url, page, Fields("btnPreview", "Preview")).Body));
        // Delete removes every mapping for branch 10.
        site.PostBack(Url, page, Fields("btnDelete", "Delete"));
        Assert.Equal("0", Db.Query("SELECT COUNT(*) FROM tblbranchspecializations WHERE branchid = 10"));
    }

    [Fact]
    public void StudentSeesPresentMarksAndPastPerformance()
    {
        Site student = Site.SignedIn("Student", 1, "26A01");
        student.Get("Academics/StudentMarksReport.aspx");
        string marks = Text(Call(student, "Academics_StudentMarksReport", "ShowMarks", new { }));
        Assert.Contains("Present Marks Subject M1 PHY Total Mid I 18 A 18 Subject M1 PHY Total Mid II 20 - 20", marks);
        Assert.Contains("Past Performance Exam Max. Marks Marks Result Class SSC 600 540 PASS First Intermediate 1000 910", marks);
    }

    [Fact]
    public void StudentSeesPendingAssignmentsAndSubmitsAnAnswer()
    {
        Site student = Site.SignedIn("Student", 1, "26A01");
        student.Get("Academics/StudentAssignments.aspx");
        string list = Call(student, "Academics_StudentAssignments", "showAssignments", new { });
        Assert.Contains("Matrices worksheet</td><td><div class='downloadimage'><a href='Assignments/sheet_1.pdf'", list);
        // Title cells may carry colspan = '2'. Rewriting them to a plain td lets one pattern match
        // both forms.
        Assert.Contains("<td>Optics problems</td><td>No Attachments</td>", Regex.Replace(list, "<td colspan = '2'>", "<td>"));
        Db.Query("UPDATE tblassignments SET title = 'Matrices <2x2> & worksheet' WHERE assignmentid = 1");
        Assert.Contains("<td colspan = '2'>Matrices &lt;2x2&gt; &amp; worksheet</td>", Call(student, "Academics_StudentAssignments", "showAssignments", new { }));
        // Submitting assignment 2 stores the roll number with the remarks, and the assignment then
        // drops out of the pending list.
        Assert.Equal("Assignment submitted", Call(student, "Academics_StudentAssignments", "submitAssignment", new { anumber = 2, remarks = "Answers attached", filename = "" }));
        Assert.Equal("26A01 Answers attached", Db.Query("SELECT CONCAT(rollno, ' ', remarks) FROM tblassignmentresponses WHERE assignmentid = 2"));
        Assert.DoesNotContain("Optics problems", Call(student, "Academics_StudentAssignments", "showAssignments", new { }));
    }

    [Fact]
    public void StudentReportsAndCircularPrintPagesOpen()
    {
        Site student = Site.SignedIn("Student", 1, "26A01");
        string menu = student.Get("Academics/student_reports.aspx").Body;
        Assert.Contains("value=\"240\"", menu);
        Assert.Contains("_openWindow('StudentMarksReport.aspx')", menu);
        // Title, Show and cm are passed in the query string, with the space in cm encoded as %20.
        string circular = student.Get("Academics/circularprint.aspx?Title=Exams&Show=P&cm=Mid%20exams").Body;
        Assert.Contains("<div id=\"divHead\"><div class='reportHead' style='font-weight:bold;text-align:center;'>CIRCULAR</div></div>", circular);
        Assert.Contains("src=\"../Scripts/Misc.js\"", circular);
    }
}
