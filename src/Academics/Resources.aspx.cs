/*
 * Lists uploaded academic resources filtered by course, branch, resource type and semester, and
 * lets browser script load and delete them through Ajax methods. Page_Load runs its setup only on
 * the first request: it fills the course list from CAPAdminDAL, puts an "-All-" entry with value 0
 * first, and wires change handlers that call FillBranches and getResources. FillBranches returns
 * two select elements in one string. getResources builds an HTML table for the session user.
 * DeleteResource rebuilds the stored file name from that user's own rows, removes the record, then
 * removes the file.
 */
using System;
using System.Data;
using System.Text;
using System.IO;
using System.Web;
using System.Web.UI.HtmlControls;
using NsCAPDAL;

public partial class Academics_Resources : System.Web.UI.Page
{
    /// <summary>
    /// Each method creates a new CAPAdminDAL here before using it, so none depends on another
    /// having set it.
    /// </summary>
    CAPAdminDAL admdal;
    protected void Page_Load(object sender, EventArgs e)
    {
        if (!IsPostBack)
        {
            // Registering the type lets browser script call the methods marked Ajax.AjaxMethod
            // below.
            Ajax.Utility.RegisterTypeForAjax(typeof(Academics_Resources));

            //Load Course Dropdown
            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            admdal = new CAPAdminDAL();
            DataTableCollection dtables = admdal.GetCourses(false).Tables;
            ddlCourse.DataSource = dtables[0];
            ddlCourse.DataBind();
            // Inserted after DataBind so the "-All-" entry stays first; its value 0 makes
            // FillBranches return lists with no branches or semesters.
            ddlCourse.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-All-", "0"));
            ddlCourse.Attributes.Add("onchange", "FillBranches();getResources();");

            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            body.Attributes.Add("onload", "OnLoad()");

            General objGeneral = new General();
            objGeneral.FillResourceTypes(ddlResType, "0", "-Select-", "getResources()");
        }
    }

    [Ajax.AjaxMethod]
    public string FillBranches(int CourseId)
    {
        admdal = new CAPAdminDAL();
        DataSet dsResults = null;
        // A CourseId of 0 or below leaves dsResults null, so both lists hold only their "-All-"
        // option.
        if(CourseId > 0)
            dsResults = admdal.GetBranches(CourseId);

        StringBuilder strHTML = new StringBuilder();
        strHTML.Append("<select id='ddlBranch' onchange='getResources();'>");
        strHTML.Append("<option value='0'>-All-</option>");
        if(dsResults != null)
        {
            //Fill Branch Dropdown
            foreach (DataRow dr in dsResults.Tables[0].Rows)
                strHTML.Append("<option value='" + dr["BranchId"].ToString() + "'>" + dr["BranchName"].ToString() + "</option>");
        }
        strHTML.Append("</select>");

        // The "~" marks where the branch markup ends and the semester markup begins within the
        // single returned string.
        strHTML.Append("~");

        strHTML.Append("<select id='ddlSemester' onchange='getResources();'>");
        // The semester "-All-" value is -1, not 0; DeleteResource likewise passes -1 as semesterid
        // when it asks for every resource.
        strHTML.Append("<option value='-1'>-All-</option>");
        if (dsResults != null)
        {
            //Fill Semester Dropdown
            foreach (DataRow dr in dsResults.Tables[1].Rows)
                strHTML.Append("<option value='" + dr["SemesterId"].ToString() + "'>" + dr["SemesterName"].ToString() + "</option>");
        }
        strHTML.Append("</select>");

        return strHTML.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string getResources(int CourseId, int BranchId, int ResourceType, bool allowDelete, int semesterid)
    {
        StringBuilder strHTML = new StringBuilder();

        admdal = new CAPAdminDAL();
        int Userid = 0;
        // Convert.ToInt32 turns a missing session value into 0, so this query runs with Userid 0
        // rather than failing.
        Userid = Convert.ToInt32(Session["UserId"]);
        DataTable dtResources = admdal.getResources(CourseId, BranchId, ResourceType, semesterid, Userid);

        strHTML.Append("<table width='100%' border='0' id='TblEmpLeaves' cellspacing='0' cellpadding='2' class='popupTable'>");
        strHTML.Append("<tr align='left' class='gvHeaderStyle'>");
        strHTML.Append("<td>Sl.No</td>");
        strHTML.Append("<td>Title</td>");
        strHTML.Append("<td>Uploaded On</td>");
        strHTML.Append("<td>Uploaded By</td>");
        strHTML.Append("<td align='center'>Format</td>");
        strHTML.Append("<td>&nbsp;</td>");
        strHTML.Append("</tr>");
        if (dtResources != null && dtResources.Rows.Count > 0)
        {
            int SlNo = 1;
            foreach (DataRow dr in dtResources.Rows)
            {
                strHTML.Append("<tr align='left'>");
                strHTML.Append("<td>" + SlNo.ToString() + ".</td>");
                strHTML.Append("<td>" + HttpUtility.HtmlEncode(dr["resourcetitle"].ToString()) + "</td>");
                strHTML.Append("<td>" + dr["uploadedon"].ToString() + "</td>");
                strHTML.Append("<td>" + HttpUtility.HtmlEncode(dr["uploadedby"].ToString()) + "</td>");
                string DownloadIcon = "<img src='../Images/download.jpg'>";
                // The name on disk joins title, "_", id and the FileName column; title Notes, id 7
                // and FileName .pdf give Notes_7.pdf.
                string FileName = dr["resourcetitle"].ToString() + "_" + dr["resourceid"].ToString() + dr["FileName"].ToString();
                strHTML.Append("<td align='center'><a href='../resources/" + HttpUtility.HtmlAttributeEncode(FileName) + "' target='_blank'>"+ DownloadIcon + "</a></td>");
                // The name is JavaScript-encoded and then attribute-encoded because it sits in a
                // quoted script string inside a double-quoted onclick attribute. When allowDelete
                // is false the div is still written, only hidden.
                strHTML.Append("<td><div class='deleteimage' " + (!allowDelete ? "style='display:none'" : "") + " class='spanLink' onclick=\"OnDeleteClick(" + dr["resourceid"].ToString() + ",'" + HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(FileName)) + "')\">" +
                    "</div></td>");
                strHTML.Append("</tr>");
                SlNo++;
            }
        }
        else
        {
            strHTML.Append("<tr><td colspan='4'>");
            strHTML.Append("<span class='subMainHead'>Sorry! No data found.</span>");
            strHTML.Append("</td></tr>");
        }
        strHTML.Append("</table>");

        return strHTML.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string DeleteResource(int ResourceId, string filename)
    {
        string Result = "";

        if (Session["UserId"] == null)
            return "Sorry, your session has expired";
        admdal = new CAPAdminDAL();
        // Only rows returned for the session user can match, so other users' resources give "No
        // such resource"; the filename argument is replaced below.
        DataRow[] own = admdal.getResources(0, 0, 0, -1, Convert.ToInt32(Session["UserId"])).Select("resourceid=" + ResourceId);
        if (own.Length == 0)
            return "No such resource";
        filename = own[0]["resourcetitle"] + "_" + ResourceId + own[0]["FileName"];
        Result = admdal.DeleteResources(ResourceId);

        // DeleteResources signals success with an empty string, and the file is removed only after
        // the record is gone.
        if (Result == "")
        {
            string resourcesFolder = this.Server.MapPath("../resources");
            string serverFileName = resourcesFolder + "/" + filename;
            // A title containing segments such as ".." could resolve outside the resources folder;
            // such paths are not deleted.
            if (IsWithinFolder(resourcesFolder, serverFileName) && File.Exists(serverFileName))
            {
                File.Delete(serverFileName);
            }
        }
        return Result;
    }

    private static bool IsWithinFolder(string folder, string path)
    {
        try
        {
            // The trailing separator stops a sibling folder such as resources2 from matching the
            // prefix; trimming first avoids a doubled separator.
            string basePath = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }
        catch (Exception)
        {
            // Any failure to resolve a path counts as outside the folder, so nothing is deleted.
            return false;
        }
    }
}
