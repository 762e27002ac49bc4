/*
 * Exercises the project review, project search, feedback question, feedback report and resource
 * pages, mostly through their Ajax methods, against data loaded from four SQL scripts. Each test
 * instance keeps one signed-in Site, and most tests fetch the page before calling its methods.
 * Answers are compared either as raw HTML, to check how quotes, ampersands and angle brackets are
 * encoded, or flattened with Site.Text to compare only the visible words. Several tests rewrite
 * stored text with Db.Query so that those characters reach the page.
 */
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;
using static Site;

// Project reviews and search, feedback questions and reports, and teaching resources
public class ProjectsFeedbackResourcesTests
{
    /// <summary>
    /// Field initializers run before the constructor body, so sign-in happens before the scripts
    /// below are loaded. xUnit builds a new instance, and so a new session, for every test.
    /// </summary>
    readonly Site site = Site.SignedIn();

    public ProjectsFeedbackResourcesTests()
    {
        // The scripts are loaded for every test because xUnit constructs this class anew for each
        // one.
        Db.Load("attendance.sql");
        Db.Load("classattendance.sql");
        Db.Load("lessonplans.sql");
        Db.Load("projects.sql");
    }

    /// <summary>
    /// Takes the type first, then the arguments, then the method, which is a different order from
    /// Site.Ajax. It returns only the value member, and GetString throws if that value is not a
    /// JSON string.
    /// </summary>
    string Call(string type, object args, string method) => site.Ajax(type, method, args).GetProperty("value").GetString();

    [Fact]
    public void LatestProjectsOfADepartmentAndAReviewHistory()
    {
        string page = site.Get("Academics/ProjectReviewsReport.aspx").Body;
        Assert.Matches("<option value=\"0\">-Select-</option>\\s*<option value=\"1\">Mathematics</option>\\s*<option value=\"2\">Physics</option>", page);
        // These are department 1's projects, flattened to visible text. The check below requires
        // that Graph colouring is left out of this listing.
        string projects = Text(Call("Academics_ProjectReviewsReport", new { DepartmentId = "1" }, "getLastProject"));
        Assert.Contains("5 3 1 Dr. Kumar Wavelets View 1 2 2 Dr. Rao Prime gaps View", projects);
        Assert.DoesNotContain("Graph colouring", projects);
        Assert.Contains("1 01/08/2026 20 Literature survey done 2 01/11/2026 60 Bounds proved",
            Text(Call("Academics_ProjectReviewsReport", new { EmployeeId = "1", ProjectId = "2" }, "getProjectDetais")));
        // Employee 5 has no reviews for project 2, so the whole answer is just the green No data
        // found markup.
        Assert.Equal("<b style='color:green'>No data found</b>", Call("Academics_ProjectReviewsReport", new { EmployeeId = "5", ProjectId = "2" }, "getProjectDetais"));
    }

    [Fact]
    public void PastProjectsAreFoundByIdOrName()
    {
        site.Get("Academics/projectsearch.aspx");
        string found = Call("Academics_projectsearch", new { SearchWord = "chat" }, "ShowSearchResults");
        // The word chat matches part of a stored name. The digits 101 find the project whose
        // abstract link is built from that number.
        Assert.Contains("<td>1</td><td>Library chatbot</td><td>2025</td><td></td>", found);
        Assert.Contains("href='../ProjectAbstracts/abstract_101.doc'", Call("Academics_projectsearch", new { SearchWord = "101" }, "ShowSearchResults"));
        Assert.Equal("<span class='style24'>No data found !</span>", Call("Academics_projectsearch", new { SearchWord = "zzz" }, "ShowSearchResults"));
        // The new name contains angle brackets and an ampersand, so the next search checks that
        // the name cell is HTML-encoded.
        Db.Query("UPDATE tblstudentprojects SET projectname = 'Library chatbot <v2> & search' WHERE projectname = 'Library chatbot'");
        Assert.Contains("<td>Library chatbot &lt;v2&gt; &amp; search</td>", Call("Academics_projectsearch", new { SearchWord = "chat" }, "ShowSearchResults"));
    }

    [Fact]
    public void CategoryQuestionsAreListedAddedEditedAndDeleted()
    {
        Assert.Matches("-Select Category-</option>\\s*<option value=\"1\">Alumni</option>\\s*<option value=\"2\">Hostel</option>\\s*</select>",
            site.Get("Academics/feedbackquestions.aspx").Body);
        string questions = Call("Academics_feedbackquestions", new { AllowEdit = true, AllowDelete = true, categoryId = 1 }, "FillQuestions");
        // With editing and deleting allowed, each row gets an edit div whose onclick passes the
        // question id, its text and true. Each row also gets a cross div for deleting.
        Assert.Contains("<td>1</td><td align='left'>Teaching</td><td><div class='editimage' title='edit' onclick=\"_onEditClick(1,'Teaching',true)\"", questions);
        Assert.Contains("<div class='crossimage'>", questions);
        Db.Query("UPDATE tblfeedbackquestions SET question = 'Teacher''s <punctuality>' WHERE questionid = 1");
        Assert.Contains("<td align='left'>Teacher&#39;s &lt;punctuality&gt;</td><td><div class='editimage' title='edit' onclick=\"_onEditClick(1,'Teacher\\u0027s \\u003cpunctuality\\u003e',true)\"",
            Call("Academics_feedbackquestions", new { AllowEdit = true, AllowDelete = true, categoryId = 1 }, "FillQuestions"));
        // QuestionId 0 inserts a question and returns Question added. A nonzero id updates that
        // question and returns Question saved.
        Assert.Equal("Question added", Call("Academics_feedbackquestions", new { QuestionId = 0, Question = "Library", categoryId = 1, activestatus = true }, "SaveQuestion"));
        Assert.Equal("Question saved", Call("Academics_feedbackquestions", new { QuestionId = 2, Question = "Laboratories", categoryId = 1, activestatus = true }, "SaveQuestion"));
        Assert.Equal("Question deleted", Call("Academics_feedbackquestions", new { QuestionId = 1 }, "DeleteQuestion"));
        // The header words are stripped before comparing. After question 1 is deleted, question 2
        // is renamed and Library is added, the list reads 1 Laboratories, 2 Library.
        Assert.Equal("1 Laboratories 2 Library", Text(Call("Academics_feedbackquestions", new { AllowEdit = false, AllowDelete = false, categoryId = 1 }, "FillQuestions")).Trim().Replace("Sl.No Question ", ""));
    }

    [Fact]
    public void AlumniFeedbackIsReportedInDetailOrGrouped()
    {
        site.Get("Academics/rptfeedbackpast.aspx");
        // Both report types share the same class filter. D gives one row per student with each
        // question's rating, and G gives counts per rating band plus an average.
        object Args(string type) => new { reporttype = type, courseid = 1, branchid = 10, batch = 2026, forthesemester = 1, sectionid = 1, termid = 1, courseandbranch = "B.Tech CSE" };
        string detailed = Text(Call("Academics_rptfeedbackpast", Args("D"), "ShowAlumniFeedbackReport"));
        // Bina's missing Labs answer shows as a dash, and Chitra must not appear in this report at
        // all.
        Assert.Contains("B.Tech CSE, A Roll No Name Teaching Labs 26A01 Anil 5 3 26A02 Bina 4 -", detailed);
        Assert.DoesNotContain("Chitra", detailed);
        // The bands run from Poor to Excellent. For example, Teaching has one Very good and one
        // Excellent, which matches the ratings 4 and 5 in the detailed report and gives (4+5)/2 =
        // 4.50. Labs has only the single Fair, 3.00, so Bina's dash is not counted.
        Assert.Contains("Question Poor Fair Good Very good Excellent Average Teaching 0 0 0 1 1 4.50 Labs 0 0 1 0 0 3.00",
            Text(Call("Academics_rptfeedbackpast", Args("G"), "ShowAlumniFeedbackReport")));
    }

    [Fact]
    public void ActivitiesFeedbackOfAPhase()
    {
        Assert.Contains("_showReport(this)", site.Get("Academics/rptfbactivity.aspx").Body);
        // Each activity row shows how many students rated it and their summed points. For example,
        // Sports day was rated by 2 students for a total of 9.
        Assert.Contains("Sl.No Activity No.Of.Students Total Points 1 Sports day 2 9 2 Tech fest 1 3",
            Text(Call("Academics_rptfbactivity", new { examId = 1 }, "ShowReport")));
    }

    [Fact]
    public void UploadedResourcesAreListedAndDeletedWithTheirFiles()
    {
        string page = site.Get("Academics/Resources.aspx").Body;
        Assert.Matches("<option value=\"0\">-Select-</option>\\s*<option value=\"1\">Notes</option>", page);
        // Branch options come back as HTML built with single-quoted attributes.
        Assert.Contains("<option value='10'>Computer Science</option>", Call("Academics_Resources", new { CourseId = 1 }, "FillBranches"));
        // With course 1, branch 10, resource type 0 and semester 100, the Optics and Circuit
        // resources must be filtered out.
        string list = Text(Call("Academics_Resources", new { CourseId = 1, BranchId = 10, ResourceType = 0, allowDelete = true, semesterid = 100 }, "getResources"));
        Assert.Contains("1. Algebra notes 01/12/2026 Dr. Rao", list);
        Assert.DoesNotContain("Optics", list);
        Assert.DoesNotContain("Circuit", list);
        Db.Query("UPDATE tblresources SET resourcetitle = 'Rao''s notes <Unit 1>' WHERE resourceid = 1");
        list = Call("Academics_Resources", new { CourseId = 1, BranchId = 10, ResourceType = 0, allowDelete = true, semesterid = 100 }, "getResources");
        Assert.Contains("<td>Rao&#39;s notes &lt;Unit 1&gt;</td>", list);
        // The delete link's file name is the title, then _ and the resource id, then .pdf. For
        // example, Rao's notes <Unit 1> with id 1 gives Rao's notes <Unit 1>_1.pdf, with
        // JavaScript escapes in place of the apostrophe and bracket.
        Assert.Contains("onclick=\"OnDeleteClick(1,'Rao\\u0027s notes \\u003cUnit 1\\u003e_1.pdf')\"", list);
        // A real file with that name is created under resources, so each delete attempt below can
        // be checked on disk.
        string file = Path.Combine(Db.SiteFolder, "resources", "Rao's notes <Unit 1>_1.pdf");
        File.WriteAllText(file, "notes");
        // A new Site has no session cookie, so DeleteResource answers with the expired-session
        // message.
        Assert.Equal("Sorry, your session has expired", new Site().Ajax("Academics_Resources", "DeleteResource", new { ResourceId = 1, filename = "Rao's notes <Unit 1>_1.pdf" }).GetProperty("value").GetString());
        // A different user (id 2, code E002) gets No such resource for resource 1, and the file
        // must still be on disk after that refusal.
        Site other = Site.SignedIn(userId: 2, userCode: "E002");
        other.Get("Academics/Resources.aspx");
        Assert.Equal("No such resource", other.Ajax("Academics_Resources", "DeleteResource", new { ResourceId = 1, filename = "Rao's notes <Unit 1>_1.pdf" }).GetProperty("value").GetString());
        Assert.True(File.Exists(file));
        // The original user's delete returns an empty string and removes the file from disk.
        Assert.Equal("", Call("Academics_Resources", new { ResourceId = 1, filename = "Rao's notes <Unit 1>_1.pdf" }, "DeleteResource"));
        Assert.False(File.Exists(file));
        // Type 1 with semester -1 matches nothing in this data, so the answer contains the no-data
        // message.
        Assert.Contains("Sorry! No data found.", Call("Academics_Resources", new { CourseId = 1, BranchId = 10, ResourceType = 1, allowDelete = true, semesterid = -1 }, "getResources"));
    }

    [Fact]
    public void ResourcesAreSearchedAndDownloaded()
    {
        Assert.Contains("src=\"downloadresources.js\"", site.Get("Academics/downloadresources.aspx").Body);
        string found = Call("Academics_downloadresources", new { Keyword = "notes", ResourceType = 1 }, "getResources");
        // The download link is ../resources/ followed by the stored file name, title_id.pdf.
        Assert.Contains("<td>Algebra notes</td><td style='white-space:nowrap'><a href='../resources/Algebra notes_1.pdf'", found);
        Assert.Contains("Circuit notes", found);
        // Type 2 with an empty keyword still returns rows, and they are shown with the doc icon.
        Assert.Contains("docicon.gif", Call("Academics_downloadresources", new { Keyword = "", ResourceType = 2 }, "getResources"));
        Db.Query("UPDATE tblresources SET resourcetitle = 'Rao''s notes <Unit 1>' WHERE resourceid = 1");
        // The cell encodes the apostrophe and both angle brackets, but the href encodes only the
        // apostrophe and the opening bracket.
        Assert.Contains("<td>Rao&#39;s notes &lt;Unit 1&gt;</td><td style='white-space:nowrap'><a href='../resources/Rao&#39;s notes &lt;Unit 1>_1.pdf'",
            Call("Academics_downloadresources", new { Keyword = "notes", ResourceType = 1 }, "getResources"));
        // DownloadFile is called from a fresh HttpClient with no session cookie, yet it still
        // returns the named file from resources.
        File.WriteAllText(Path.Combine(Db.SiteFolder, "resources", "Circuit notes_3.pdf"), "%PDF circuits");
        using HttpClient client = new HttpClient();
        HttpResponseMessage response = client.PostAsync(Site.Root + "ajax/Academics_downloadresources.ashx?_method=DownloadFile",
            new StringContent("{\"fname\":\"Circuit notes_3.pdf\",\"forceDownload\":true}")).Result;
        Assert.Equal("%PDF circuits", response.Content.ReadAsStringAsync().Result);
        // A .pdf name is served as Application/pdf. The .ppt file below also comes back with its
        // text unchanged.
        Assert.Equal("Application/pdf", response.Content.Headers.ContentType.MediaType);
        File.WriteAllText(Path.Combine(Db.SiteFolder, "resources", "Circuit slides_4.ppt"), "circuit slides");
        Assert.Equal("circuit slides", client.PostAsync(Site.Root + "ajax/Academics_downloadresources.ashx?_method=DownloadFile",
            new StringContent("{\"fname\":\"Circuit slides_4.ppt\",\"forceDownload\":true}")).Result.Content.ReadAsStringAsync().Result);
    }
}
