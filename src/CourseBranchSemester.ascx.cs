using System;
using System.Data;
using System.Text;
using System.Web.UI;
using Ajax;
using NsCAPDAL;

/// <summary>
/// The course, branch, semester and section lists a page picks a class with
/// </summary>
public partial class CourseBranchSemester : System.Web.UI.UserControl
{
    /// <summary>Script run when the course changes</summary>
    public string CourseMethods { get; set; }
    /// <summary>Script run when the branch changes</summary>
    public string BranchMethods { get; set; }
    /// <summary>Script run when the semester changes</summary>
    public string SemesterMethods { get; set; }
    /// <summary>Script run when the section changes</summary>
    public string SectionMethods { get; set; }
    public bool IsShowSection { get; set; }

    public int CourseId { get { return SelectedValue("cmbCourse"); } }
    public int BranchId { get { return SelectedValue("cmbBranch"); } }
    public int SemesterId { get { return SelectedValue("cmbSemester"); } }
    public int SectionId { get { return SelectedValue("cmbSection"); } }

    protected string CourseOptions;

    protected void Page_Load(object sender, EventArgs e)
    {
        if (CourseOptions == null)
            _InitializeControl(Page.Master);
    }

    /// <summary>
    /// Fills the course list and registers the lists' Ajax methods on the page (a page may call it before the control loads)
    /// </summary>
    public void _InitializeControl(MasterPage master)
    {
        Utility.RegisterTypeForAjax(typeof(CourseBranchSemester));
        StringBuilder sb = new StringBuilder("<option value='0'>-Select-</option>");
        foreach (DataRow dr in new CAPAdminDAL().GetCourses(true).Tables[0].Rows)
            sb.Append("<option value='" + dr["courseid"] + "'>" + dr["coursename"] + "</option>");
        CourseOptions = sb.ToString();
    }

    /// <summary>
    /// Whether the lists scroll with the page or stay at the top of the window
    /// </summary>
    public void _SetScrollStatus(bool scroll)
    {
        divCourseBranchSemester.Style["position"] = scroll ? "static" : "sticky";
        divCourseBranchSemester.Style["top"] = "0";
    }

    int SelectedValue(string list)
    {
        int value;
        return int.TryParse(Request.Form[UniqueID + "$" + list], out value) ? value : 0;
    }

    /// <summary>
    /// The branch options and the semester options of a course, separated by ~
    /// </summary>
    [AjaxMethod]
    public string GetBranchesAndSemesters(int courseId)
    {
        DataSet ds = new CAPAdminDAL().GetBranchesAndSemestersByCourseId(courseId);
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in ds.Tables[0].Rows)
            sb.Append("<option value='" + dr["branchid"] + "'>" + dr["branchname"] + "</option>");
        sb.Append("~");
        foreach (DataRow dr in ds.Tables[1].Rows)
            if (dr["batch"].ToString() != string.Empty)
                sb.Append("<option value='" + dr["semesterid"] + "' title='" + dr["batch"] + "'>" + dr["semestername"] + "</option>");
        return sb.ToString();
    }

    /// <summary>
    /// The section options of a class
    /// </summary>
    [AjaxMethod]
    public string GetSections(int courseId, int branchId, int semesterId)
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in new CAPAdminDAL().GetSections(courseId, branchId, semesterId).Tables[0].Rows)
            sb.Append("<option value='" + dr["sectionid"] + "'>" + General.GetSectionName(Convert.ToInt16(dr["sectionid"])) + "</option>");
        return sb.ToString();
    }
}
