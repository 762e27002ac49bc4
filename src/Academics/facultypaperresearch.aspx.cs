/*
 * Serves the research-paper pages' Ajax calls. It lists, saves and deletes a faculty member's
 * papers, returns employees and departments as option markup, and supports the markup's form with
 * a department grid, a delimited detail record and a status-driven save or delete. Methods tied to
 * the signed-in user read Session["UserId"], fall back to it when the caller passes employee id 0,
 * and answer with a session-expired message when it is absent. Each method that uses objAdmin
 * assigns a new data layer object to it first, so the field carries no state between calls.
 * Rendered rows carry SerialNo in click handlers or in a hidden first cell, so later edit, delete
 * and detail calls can target a paper.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Text;

public partial class Academics_facultypaperresearch : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    /// <summary>
    /// Assigned afresh at the start of every method that uses it.
    /// </summary>
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_facultypaperresearch));
        if (!IsPostBack)
        {
            HtmlGenericControl onfbody = (HtmlGenericControl)Master.FindControl("MasterBody");
            // Runs PapersOnLoad on the client once the first page load finishes.
            onfbody.Attributes.Add("onload", "PapersOnLoad()");            
        }
    }

    /// <summary>
    /// Requests read-write session access from the Ajax library, so Session is available inside
    /// this call.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string FillPapers(bool AllowEdit, bool AllowDelete, int employeeId)
    {
        StringBuilder sb = new StringBuilder();
        if (HttpContext.Current.Session["UserId"] != null)
        {
            // An id of 0 means the signed-in user's own papers; the session value is unboxed to
            // int, which throws if it holds another type.
            if (employeeId == 0)
            {
                employeeId = (int)HttpContext.Current.Session["UserId"];
            }
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            DataTable dt = objAdmin.GetFacultyResearchPapers(employeeId);
            int rCount = dt.Rows.Count;
            // No papers produces an empty string rather than an empty table.
            if (rCount > 0)
            {
                sb.Append("<table width='95%' class='popupTable' cellspacing='0' id='tblpapers'>");
                sb.Append("<tr class='gvHeaderStyle'>");
                sb.Append("<td align='center'>Sl.No</td>");
                sb.Append("<td align='center'>Type Of Paper</td>");
                sb.Append("<td align='left'>Paper Title</td>");
                sb.Append("<td align='left'>Journal</td>");
                sb.Append("<td align='left'>Index Factor</td>");
                sb.Append("<td align='center'>Date of<br/> Index</td>");
                sb.Append("<td align='center'>Publication<br/>Date</td>");
                sb.Append("<td align='center'>Volume</td>");
                sb.Append("<td align='left'>URL</td>");
                sb.Append("<td>Document</td>");
                sb.Append("<td></td><td></td>");
                sb.Append("</tr>");
                for (int i = 0; i < rCount; i++)
                {
                    DataRow dr = dt.Rows[i];
                    sb.Append("<tr>");
                    // Sl.No is 1-based from the row position and is unrelated to SerialNo.
                    sb.Append("<td align='center'>" + Convert.ToString(i + 1) + "</td>");
                    // The raw type code is kept in the name attribute so script can read it back;
                    // 'N' shows National and any other value shows International.
                    sb.Append("<td align='center' name='" + dr["typeofpaper"].ToString() + "'>" + (dr["typeofpaper"].ToString() == "N" ? "National" : "International") + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["papertitle"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["journal"].ToString()) + "</td>");
                    sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["indexfactor"].ToString()) + "</td>");
                    sb.Append("<td align='center'>" + dr["doi"].ToString() + "</td>");
                    sb.Append("<td align='center'>" + dr["publicationdate"].ToString() + "</td>");
                    sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(dr["volume"].ToString()) + "</td>");
                    sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(dr["url"].ToString()) + "</td>");
                    sb.Append("<td align='center'></td>");
                    // Buttons are hidden rather than omitted when not allowed, so every row keeps
                    // the same cell count; SerialNo is the key the edit and delete handlers
                    // receive.
                    sb.Append("<td><div style='display:" + (AllowEdit ? "block" : "none") + "' class='editimage' onclick='OnResearchEditClick(this," + dr["SerialNo"].ToString() + ")'></div></td>");
                    sb.Append("<td><div style='display:" + (AllowDelete ? "block" : "none") + "' onclick='OnPaperSearchDeleteClick(" + dr["SerialNo"].ToString() + ")' class='deleteimage'></div></td>");
                    sb.Append("</tr>");
                }
                sb.Append("</table>");
            }
        }
        else
        {
            sb.Append("<span class='subMainHead'>Sorry, your session has expired</span>");
        }
        return sb.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string SaveResearchPaper(int SerialNo, int EmployeeId, string papertitle, string journal, string indexfactor,string doi,string dop, string url, string volume, string typeofpaper, string filename)
    {
        string result = "";
        try
        {
            // A non-zero EmployeeId is used as given; 0 falls back to the session user.
            if (EmployeeId == 0)
            {
                if (HttpContext.Current.Session["UserId"] != null)
                {
                    EmployeeId = (int)HttpContext.Current.Session["UserId"];
                }
                else
                {
                    return "Sorry, your session has expired";
                }
            }
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            dop = General.DateConversion(dop);
            // The index date is optional, so an empty doi is passed on unconverted.
            if(doi!=string.Empty ){
                doi= General.DateConversion(doi);
            }
            // char.Parse throws unless typeofpaper is exactly one character, and the catch returns
            // that message; SerialNo goes to the data layer unchanged.
            result=objAdmin.InsertUpdateFacultyResearchPaper(SerialNo, EmployeeId, papertitle, journal, indexfactor,doi, dop, url, volume, char.Parse(typeofpaper),filename);
        }
        catch (Exception ex)
        {
            result = ex.Message;
        }
        finally
        {
            // Cleared whether the save succeeded or threw, so the file name held in session serves
            // at most one save attempt.
            Session["facultyfileName"] = null;
        }
        return result;
    }

    [Ajax.AjaxMethod()]
    public string LoadEmployees(int departmentId, string controlid)
    {
        NsCAPDAL.CAPEmpDAL objEmpDal = new NsCAPDAL.CAPEmpDAL();
        StringBuilder sb = new StringBuilder();

        DataTable dt = objEmpDal.GetEmployeeList(departmentId, 'T');

        // The placeholder value -1 marks no selection, and controlid becomes the select's id so
        // the caller can find it.
        sb.Append("<select id='" + controlid + "'><option value='-1'>Select Employee</option>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append("<option value='" + dr["EmployeeId"].ToString() + "'>" + dr["EmployeeName"].ToString() + "</option>");
        }
        sb.Append("</select>");

        return sb.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string DeletePaperSearch(int SerialNo)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The session is checked before the ownership check, so an expired session never reaches
        // the data layer.
        if (HttpContext.Current.Session["UserId"] == null)
            return "Sorry, your session has expired";
        // The paper must be among the session user's own papers; DataTable.Select filters them
        // with an expression such as "SerialNo=12".
        if (objAdmin.GetFacultyResearchPapers(Convert.ToInt32(HttpContext.Current.Session["UserId"])).Select("SerialNo=" + SerialNo).Length == 0)
            return "No such research paper";
        string result = objAdmin.DeleteFacultyResearchPaper(SerialNo);
        // An empty result from the data layer means the row was deleted. Only then are the folder
        // name RPCertificats and 'RP_' plus the id passed to General.DeleteFilesInFolder, whose
        // result becomes the answer.
        if (result == string.Empty)
        {
            result=General.DeleteFilesInFolder("RPCertificats", "RP_" + SerialNo);
        }
        return result;
    }

    #region Members the markup calls

    /// <summary>
    /// The department options
    /// </summary>
    [Ajax.AjaxMethod()]
    public string[] GetDepartments()
    {
        StringBuilder sb = new StringBuilder();
        // All options are concatenated into one string, returned as the array's single element.
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetDepartments(0).Rows)
            sb.Append("<option value='" + dr["DepartmentId"] + "'>" + HttpUtility.HtmlEncode(dr["DepartmentName"].ToString()) + "</option>");
        return new string[] { sb.ToString() };
    }

    /// <summary>
    /// A paper's record as the markup reads it, fields separated by ¥: [0] employee, [1] department, [88] publication
    /// date, [92] designation, [102] journal (the area of research)
    /// </summary>
    [Ajax.AjaxMethod()]
    public string GetPaperResearchDetails(int id)
    {
        DataRow paper = new NsCAPDAL.CAPAdminDAL().GetResearchPaper(id);
        // 103 slots so every index the markup reads, up to 102, exists; unfilled slots are null,
        // which string.Join writes as empty, giving 102 separators in all.
        string[] fields = new string[103];
        fields[0] = paper["employeeid"].ToString();
        fields[1] = paper["departmentid"].ToString();
        fields[88] = paper["publicationdate"].ToString();
        fields[92] = paper["designation"].ToString();
        fields[102] = paper["journal"].ToString();
        return string.Join("¥", fields);
    }

    /// <summary>
    /// Saves (status I new, U change) or deletes (status D) the paper id from the form's values: department,
    /// employee, designation, journal (area of research), title, publication date (dd/MM/yyyy) and type;
    /// a change keeps the index factor, DOI, URL and volume the form does not show;
    /// [0] of the answer is the paper's id, [1] the outcome
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string[] ModifyPaperResearch(string status, int id, string[] values)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        // The session is checked before any status handling, delete included.
        if (HttpContext.Current.Session["UserId"] == null)
            return new string[] { id.ToString(), "Sorry, your session has expired" };
        // Delete answers with id "0" and a fixed message chosen by whether the data layer returned
        // empty text.
        if (status == "D")
            return new string[] { "0", objAdmin.DeleteFacultyResearchPaper(id) == string.Empty ? "Research paper deleted" : "Delete failed" };
        if (status != "I" && status != "U")
            return new string[] { id.ToString(), "Fill all the fields" };
        // A new paper starts with these four fields empty.
        string[] kept = { "", "", "", "" };
        // A change reloads the stored row, so the four fields the form does not edit survive the
        // update.
        if (status == "U")
        {
            DataRow paper = objAdmin.GetResearchPaper(id);
            kept = new string[] { paper["indexfactor"].ToString(), paper["doi"].ToString(), paper["url"].ToString(), paper["volume"].ToString() };
        }
        // An insert passes id 0 so the data layer creates a row. Values [1] employee, [4] title,
        // [3] journal, [5] date and [6] a single-character type are used, and the file name is
        // empty.
        string result = objAdmin.InsertUpdateFacultyResearchPaper(status == "U" ? id : 0, int.Parse(values[1]), values[4], values[3], kept[0], kept[1],
            General.DateConversion(values[5]), kept[2], kept[3], char.Parse(values[6]), "");
        // The id sent in is echoed back unchanged, even for an insert.
        return new string[] { id.ToString(), result };
    }

    /// <summary>
    /// The grid of a department's research papers (filter: the department); a row's first cell holds the paper's id
    /// </summary>
    [Ajax.AjaxMethod()]
    public string GetData(string filter)
    {
        // The first column is hidden and holds SerialNo, which _onRowSelected reads from the
        // clicked row.
        StringBuilder sb = new StringBuilder("<table class='popupTable' width='95%' id='tblGrid'><tr class='gvHeaderStyle'><td style='display:none'></td><td>Faculty</td><td>Paper Title</td><td>Journal</td><td>Publication Date</td></tr>");
        // filter is converted to an int department id: non-numeric text throws a FormatException
        // out of the method, and null gives 0.
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetDepartmentResearchPapers(Convert.ToInt32(filter)).Rows)
            sb.Append("<tr onclick='_onRowSelected(this)' style='cursor:pointer'><td style='display:none'>" + dr["SerialNo"] + "</td><td>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString())
                + "</td><td>" + HttpUtility.HtmlEncode(dr["papertitle"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["journal"].ToString()) + "</td><td>" + dr["publicationdate"] + "</td></tr>");
        return sb.Append("</table>").ToString();
    }

    #endregion
}
