/*
 * Exercises the faculty record pages (academic details, conferences and research papers) through
 * their Ajax methods, signed in as employee 1. Every fact starts from the rows the constructor
 * loads. Call opens the page before each Ajax call and returns its value as text. Facts mix page
 * replies with direct Db.Query reads and updates, checking that stored rows match what was saved
 * and that markup put straight into the tables comes back HTML-encoded. Ownership checks use a
 * second signed-in user (id 2, code E002) or an unsigned Site.
 */
using Xunit;
using static Site;

// A faculty member's academic details, conferences and research papers
public class FacultyRecordTests
{
    readonly Site site = Site.SignedIn(userId: 1);

    /// <summary>
    /// Runs before every fact, since xUnit makes a new instance per fact, loading the four SQL
    /// files into MariaDB.
    /// </summary>
    public FacultyRecordTests()
    {
        Db.Load("attendance.sql");
        Db.Load("classattendance.sql");
        Db.Load("lessonplans.sql");
        Db.Load("faculty.sql");
    }

    /// <summary>
    /// The page is opened first, then the Ajax method is posted; ToString on the value element
    /// gives the text of a JSON string, or the raw JSON for other kinds.
    /// </summary>
    string Call(string page, string type, string method, object args)
    {
        site.Get("Academics/" + page + ".aspx");
        return site.Ajax(type, method, args).GetProperty("value").ToString();
    }

    [Fact]
    public void AcademicDetailsOfAFacultyMemberNowAndInAllYears()
    {
        Assert.Contains("<option value=\"1\">Mathematics</option>", site.Get("Academics/facultyacadamicdetails.aspx").Body);
        Assert.Equal("<select id='lstEmployees' size='10' style='width:40%'><option value='1' title='E001'>Dr. Rao</option></select>",
            Call("facultyacadamicdetails", "Academics_facultyacadamicdetails", "FillEmployees", new { deptId = 1 }));
        // Text turns the returned markup into cell values joined by single spaces, which is the
        // form the asserts below match.
        string present = Text(Call("facultyacadamicdetails", "Academics_facultyacadamicdetails", "ShowPresentDetails", new { empId = 1, empCode = "E001", empName = "Dr. Rao", deptName = "Mathematics" }));
        Assert.Contains("TIME TABLE Day 1 Mon M1 (CSE A) Tue -", present);
        Assert.Contains("1 Mathematics B.Tech CSE I Year I Sem A 1", present);
        Assert.Contains("1 Class teacher, I Year CSE 01/07/2026", present);
        Assert.Contains("WORK SHOPS Sl.No. Date Description 1 10/09/2026 Applied Analysis, IIT Madras, Chennai PAPER", present);
        Assert.Contains("1 01/04/2026 International On fixed points, Journal of Analysis, Vol 3", present);
        // In ShowAllDetails the 2025 conference is numbered 1 and the 2026 one 2, while the
        // present view numbers the 2026 one as 1.
        string all = Text(Call("facultyacadamicdetails", "Academics_facultyacadamicdetails", "ShowAllDetails", new { empId = 1, empCode = "E001", empName = "Dr. Rao", deptName = "Mathematics" }));
        Assert.Contains("1 05/01/2025 Number Theory, CAP College, Hyderabad 2 10/09/2026 Applied Analysis", all);
        // Writes markup characters straight into the tables so the next, unflattened reply shows
        // whether themes and titles are HTML-encoded.
        Db.Query("UPDATE tblresearchpapers SET papertitle = 'On <fixed> points & maps' WHERE serialno = 1; UPDATE tblfacultyconferences SET theme = 'Number <Theory> & Primes' WHERE serialno = 2");
        all = Call("facultyacadamicdetails", "Academics_facultyacadamicdetails", "ShowAllDetails", new { empId = 1, empCode = "E001", empName = "Dr. Rao", deptName = "Mathematics" });
        Assert.Contains("<td>Number &lt;Theory&gt; &amp; Primes, CAP College, Hyderabad</td>", all);
        Assert.Contains("<td>On &lt;fixed&gt; points &amp; maps, Journal of Analysis, Vol 3</td>", all);
    }

    [Fact]
    public void ConferenceIsListedSavedAndDeletedWithItsFiles()
    {
        // The list row carries the conference serial in the tr name attribute and the type code in
        // a cell name.
        string list = Call("facultyconferences", "Academics_facultyconferences", "FillFacultyConferences", new { allowedit = true, allowdelete = true });
        Assert.Contains("<tr name='1'><td align='center'>2</td><td align='center' name='N'>National</td><td align='left'>Applied Analysis</td><td align='center'>10/09/2026</td>", list);
        // An empty fromdate is refused; the single-row result checked after the next save shows
        // nothing was stored.
        Assert.Equal("Enter valid from and to dates", Call("facultyconferences", "Academics_facultyconferences", "SaveFacultyConference", new { serialno = 0, theme = "Topology",
            fromdate = "", todate = "02/12/2026", organizedby = 2, organization = "IISc", venueid = 1, venuename = "Bengaluru", title = "Knots",
            conferencetype = "I", paperfilename = "", certfilename = "" }));
        Assert.Equal("Conference saved", Call("facultyconferences", "Academics_facultyconferences", "SaveFacultyConference", new { serialno = 0, theme = "Topology",
            fromdate = "01/12/2026", todate = "02/12/2026", organizedby = 2, organization = "IISc", venueid = 1, venuename = "Bengaluru", title = "Knots",
            conferencetype = "I", paperfilename = "CN3_paper.pdf", certfilename = "" }));
        // The day-first input comes back as an ISO date, and Query's trimmed tab-separated output
        // must be exactly one row.
        Assert.Equal("2026-12-01\tI\tCN3_paper.pdf", Db.Query("SELECT fromdate, conferencetype, paperfile FROM tblfacultyconferences WHERE theme = 'Topology'"));
        int serialNo = int.Parse(Db.Query("SELECT serialno FROM tblfacultyconferences WHERE theme = 'Topology'"));
        Assert.Contains(">Knots</td>", Call("facultyconferences", "Academics_facultyconferences", "FillFacultyConferences", new { allowedit = true, allowdelete = true }));
        string folder = Path.Combine(Db.SiteFolder, "conferences");
        Directory.CreateDirectory(folder);
        // CN<serial>_paper.pdf belongs to the new conference, while CN<serial>0_paper.pdf only
        // shares its prefix and must survive the delete; serial 3, for example, gives
        // CN3_paper.pdf and CN30_paper.pdf.
        File.WriteAllText(Path.Combine(folder, "CN" + serialNo + "_paper.pdf"), "paper");
        File.WriteAllText(Path.Combine(folder, "CN" + serialNo + "0_paper.pdf"), "another conference's paper");
        // A second faculty member asks to delete the conference; the reply and the file still
        // present show the request changed nothing.
        Site other = Site.SignedIn(userId: 2, userCode: "E002");
        other.Get("Academics/facultyconferences.aspx");
        Assert.Equal("No such conference", other.Ajax("Academics_facultyconferences", "DeleteConference", new { serialno = serialNo }).GetProperty("value").GetString());
        Assert.True(File.Exists(Path.Combine(folder, "CN" + serialNo + "_paper.pdf")));
        // The owner's delete returns an empty string, removes the row and its own file, and leaves
        // the look-alike file alone.
        Assert.Equal("", Call("facultyconferences", "Academics_facultyconferences", "DeleteConference", new { serialno = serialNo }));
        Assert.Equal("0", Db.Query("SELECT COUNT(*) FROM tblfacultyconferences WHERE theme = 'Topology'"));
        Assert.False(File.Exists(Path.Combine(folder, "CN" + serialNo + "_paper.pdf")));
        Assert.True(File.Exists(Path.Combine(folder, "CN" + serialNo + "0_paper.pdf")));
        // Removes the look-alike file so it does not stay in the site folder after the run.
        File.Delete(Path.Combine(folder, "CN" + serialNo + "0_paper.pdf"));
    }

    [Fact]
    public void OwnResearchPapersAreListedSavedAndDeleted()
    {
        // employeeId 0 lists the signed-in user's own papers, so the other department's Optics
        // paper must not appear.
        string mine = Text(Call("facultypaperresearch", "Academics_facultypaperresearch", "FillPapers", new { AllowEdit = true, AllowDelete = true, employeeId = 0 }));
        Assert.Contains("1 International On fixed points Journal of Analysis 1.2 01/05/2026 01/04/2026 Vol 3 http://example.org/1", mine);
        Db.Query("UPDATE tblresearchpapers SET papertitle = 'On <fixed> points & maps' WHERE serialno = 1");
        Assert.Contains(">On &lt;fixed&gt; points &amp; maps</td>", Call("facultypaperresearch", "Academics_facultypaperresearch", "FillPapers", new { AllowEdit = true, AllowDelete = true, employeeId = 0 }));
        Assert.DoesNotContain("Optics", mine);
        // SerialNo 0 and EmployeeId 0 save a new paper for the signed-in user; the row read back
        // has employeeid 1, the ISO date and NULL for the empty doi.
        Assert.Equal("Research paper saved", Call("facultypaperresearch", "Academics_facultypaperresearch", "SaveResearchPaper", new { SerialNo = 0, EmployeeId = 0,
            papertitle = "Sharp bounds", journal = "Analysis Today", indexfactor = "0.9", doi = "", dop = "15/11/2026", url = "", volume = "Vol 1", typeofpaper = "N", filename = "" }));
        Assert.Equal("1\tSharp bounds\t2026-11-15\tNULL", Db.Query("SELECT employeeid, papertitle, publicationdate, doi FROM tblresearchpapers WHERE journal = 'Analysis Today'"));
        Assert.Equal("<select id='ddlEmp'><option value='-1'>Select Employee</option><option value='2'>Ms. Iyer</option></select>",
            Call("facultypaperresearch", "Academics_facultypaperresearch", "LoadEmployees", new { departmentId = 2, controlid = "ddlEmp" }));
        // Delete is refused for an unsigned Site and for serial 2, which belongs to another
        // employee, then succeeds with an empty reply for the user's own serial 1.
        Assert.Equal("Sorry, your session has expired", new Site().Ajax("Academics_facultypaperresearch", "DeletePaperSearch", new { SerialNo = 1 }).GetProperty("value").GetString());
        Assert.Equal("No such research paper", Call("facultypaperresearch", "Academics_facultypaperresearch", "DeletePaperSearch", new { SerialNo = 2 }));
        Assert.Equal("", Call("facultypaperresearch", "Academics_facultypaperresearch", "DeletePaperSearch", new { SerialNo = 1 }));
        Assert.DoesNotContain("On fixed points", Call("facultypaperresearch", "Academics_facultypaperresearch", "FillPapers", new { AllowEdit = true, AllowDelete = true, employeeId = 0 }));
    }

    [Fact]
    public void DepartmentPapersGridRecordAndModification()
    {
        var departments = Call("facultypaperresearch", "Academics_facultypaperresearch", "GetDepartments", new { });
        Assert.Contains("<option value='2'>Physics</option>", departments);
        Assert.Contains("<td style='display:none'>2</td><td>Ms. Iyer</td><td>Optics of thin films</td>", Call("facultypaperresearch", "Academics_facultypaperresearch", "GetData", new { filter = "2" }));
        // The record is one string split on '¥' into 103 fields; only the fields at indexes 0, 1,
        // 88, 92 and 102 are checked.
        string[] record = Call("facultypaperresearch", "Academics_facultypaperresearch", "GetPaperResearchDetails", new { id = 2 }).Split('¥');
        Assert.Equal(103, record.Length);
        Assert.Equal(new[] { "2", "2", "01/03/2025", "Lecturer", "Physics Letters" }, new[] { record[0], record[1], record[88], record[92], record[102] });
        // Status U updates paper 2 from the values array; the query then reads back title,
        // journal, date and type from the array, together with the other four columns.
        site.Ajax("Academics_facultypaperresearch", "ModifyPaperResearch", new { status = "U", id = 2, values = new[] { "2", "2", "Lecturer", "Optics Letters", "Thin films", "01/02/2025", "I" } });
        Assert.Equal("Thin films\tOptics Letters\t2025-02-01\tI\t2.0\t2025-02-20\thttp://example.org/2\tVol 7",
            Db.Query("SELECT papertitle, journal, publicationdate, typeofpaper, indexfactor, doi, url, volume FROM tblresearchpapers WHERE serialno = 2"));
        // A delete from an unsigned Site leaves the row, as the next GetData shows; the same
        // delete from the signed-in user removes it.
        new Site().Ajax("Academics_facultypaperresearch", "ModifyPaperResearch", new { status = "D", id = 2, values = new string[0] });
        Assert.Contains("Thin films", Call("facultypaperresearch", "Academics_facultypaperresearch", "GetData", new { filter = "2" }));
        site.Ajax("Academics_facultypaperresearch", "ModifyPaperResearch", new { status = "D", id = 2, values = new string[0] });
        Assert.DoesNotContain("Thin films", Call("facultypaperresearch", "Academics_facultypaperresearch", "GetData", new { filter = "2" }));
    }
}
