/*
 * Serves an alumni feedback report page. On load it builds the HTML option lists for course,
 * branch and batch dropdowns into protected strings. The client then calls
 * ShowAlumniFeedbackReport through the Ajax library to get the report HTML. That method picks a
 * detailed or group layout; both fetch the same feedback DataSet and wrap the generated table with
 * utility buttons.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using NsCAPDAL;
public partial class Academics_rptfeedbackpast : System.Web.UI.Page
{
    /// <summary>
    /// Hold the option HTML built in Page_Load; they are protected so the page template can reach
    /// them.
    /// </summary>
    protected string CourseOptions, BranchOptions, BatchOptions;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration lets client-side script call this page's [AjaxMethod] members.
        Utility.RegisterTypeForAjax(typeof(Academics_rptfeedbackpast));
        // the course list, every course's branches (for _onBrachFill) and the last six batches
        CAPAdminDAL capdal = new CAPAdminDAL();
        StringBuilder courses = new StringBuilder(), branches = new StringBuilder(), batches = new StringBuilder();
        foreach (DataRow course in capdal.GetCourses(true).Tables[0].Rows)
        {
            courses.Append("<option value='" + course["courseid"] + "'>" + HttpUtility.HtmlEncode(course["coursename"].ToString()) + "</option>");
            // One GetBranches query runs per course. Each branch option carries its course id in
            // data-course so branches can be matched to the chosen course.
            foreach (DataRow branch in capdal.GetBranches(Convert.ToInt32(course["courseid"])).Tables[0].Rows)
                branches.Append("<option value='" + branch["branchid"] + "' data-course='" + course["courseid"] + "'>" + HttpUtility.HtmlEncode(branch["branchname"].ToString()) + "</option>");
        }
        // Counts down from the current year for six values, so in year Y the options are Y, Y-1, …
        // Y-5.
        for (int year = DateTime.Today.Year; year > DateTime.Today.Year - 6; year--)
            batches.Append("<option>" + year + "</option>");
        CourseOptions = courses.ToString();
        BranchOptions = branches.ToString();
        BatchOptions = batches.ToString();
    }
    [AjaxMethod]    
    public string ShowAlumniFeedbackReport(string reporttype, int courseid, int branchid, int batch, int forthesemester, int sectionid, int termid, string courseandbranch)
    {
        string sreport = string.Empty;
        // The heading gets a comma and the character for sectionid appended before either report
        // is built.
        courseandbranch = courseandbranch + ", " + General.GetSectionCharacter(sectionid);
        // Only "D" and "G" produce output; any other report type returns the empty string.
        if (reporttype == "D")
        {
            sreport = ShowDetailedReport(courseid, branchid, batch, forthesemester, sectionid, termid, courseandbranch);
            
        }
        else if (reporttype == "G")
        {
            sreport = ShowGroupReport(courseid, branchid, batch, forthesemester, sectionid, termid, courseandbranch);
        }
        return sreport;
    }
    private string ShowDetailedReport(Int32 courseid, Int32 branchid, Int32 batch, Int32 forthesemester, Int32 sectionid, Int32 termid, string reporthead)
    {
        StringBuilder sbreport = new StringBuilder();
        CAPAdminDAL capdal = new CAPAdminDAL();
        DataSet dsreport = capdal.GetAlumniFeedback(courseid, branchid, batch, forthesemester, sectionid, termid);
        // A null DataSet, or one with fewer than four tables, is shown as a fetch error instead of
        // being passed to the generator.
        if (dsreport != null && dsreport.Tables.Count >= 4)
        {
            General objgeneral = new General(); 
            reporthead = "<span class='reportHeading2'>" + reporthead + "</span>";
            sbreport.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            sbreport.Append(objgeneral.GenerateDetailedFeedbackReport(dsreport, reporthead));
                sbreport.Append("</div><br/>");
            // The utility buttons get a script that empties #divreport and calls ResizeIFrame.
            sbreport.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
        }
        else
        {
            sbreport.Append("<span class='style24'>Error while getting data</span>");
        }
      return sbreport.ToString();
    }

     private string ShowGroupReport(Int32 courseid, Int32 branchid, Int32 batch, Int32 forthesemester, Int32 sectionid, Int32 termid, string reporthead)
    {
        StringBuilder sbreport = new StringBuilder();
        CAPAdminDAL capdal = new CAPAdminDAL();
        // Same query, check and wrapping as ShowDetailedReport; only the generator call below
        // differs.
        DataSet dsreport = capdal.GetAlumniFeedback(courseid, branchid, batch, forthesemester, sectionid, termid);
        if (dsreport != null && dsreport.Tables.Count >= 4)
        {
            General objgeneral = new General(); 
            reporthead = "<span class='reportHeading2'>" + reporthead + "</span>";
            sbreport.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            sbreport.Append(objgeneral.GenerateGroupFeedbackReport(dsreport, reporthead));
                sbreport.Append("</div><br/>");
            sbreport.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
        }
        else
        {
            sbreport.Append("<span class='style24'>Error while getting data</span>");
        }
      return sbreport.ToString();
    }
}
