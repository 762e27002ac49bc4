/*
 * Serves a project review report: a department selector whose change runs client getRecentproj,
 * plus Ajax methods that return HTML. getLastProject lists one row per project returned for a
 * department, each with a View link carrying the employee and project ids. getProjectDetais takes
 * those two ids and lists the project's reviews. Both return the DAL's message in red when it is
 * not empty.
 */
using System;
using System.Data;
using NsCAPDAL;
using System.Text;
using System.Web;
using Ajax;
public partial class Academics_ProjectReviewsReport:System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState  
{
/// <summary>
/// Assigned a new instance in Page_Load and in each Ajax method before use.
/// </summary>
CAPAdminDAL admDal;
    db_operations dataaccess = new db_operations();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Binding only on first load keeps the user's selection across postbacks.
        if (!IsPostBack)
        {
            // FillDepartments binds from the branch table, but the binding below runs on every
            // request and replaces that data source with GetDepartments.
            FillDepartments();
        }
        Utility.RegisterTypeForAjax(typeof(Academics_ProjectReviewsReport));
        System.Web.UI.HtmlControls.HtmlGenericControl objBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
        objBody.Attributes.Add("onload", "getRecentproj()");
        admDal = new CAPAdminDAL();
        ddlDepartments.DataValueField = "DepartmentId";
        ddlDepartments.DataTextField = "DepartmentName";
        DataTable dt = admDal.GetDepartments(0);
        DataRow dr = dt.NewRow();
        dr["DepartmentId"] = 0;
        dr["DepartmentName"] = "-Select-";
        // The "-Select-" row with id 0 is inserted into the DataTable at index 0 before binding,
        // so it survives DataBind as the first option.
        dt.Rows.InsertAt(dr, 0);
        ddlDepartments.DataSource = dt;
        ddlDepartments.DataBind();
        ddlDepartments.Attributes.Add("onchange", "getRecentproj()");


    }
    /// <summary>
    /// Fills the department list once, skipping the 'ALL' branch so only real departments with dept
    /// 'E' appear.
    /// </summary>
    protected void FillDepartments()
    {
        ddlDepartments.DataSource = dataaccess.getdataset("select bid,bname from branch where dept='E' and bid!='ALL'");
        ddlDepartments.DataTextField = CommonConstants.DATA_FIELD_BNAME;
        ddlDepartments.DataValueField = CommonConstants.DATA_FIELD_BID;
        ddlDepartments.DataBind();
    }

    /// <summary>
    /// DepartmentId arrives as a string; int.Parse throws if it is not a whole number.
    /// </summary>
    [AjaxMethod]
    public string getLastProject(string DepartmentId)
    {
        admDal = new CAPAdminDAL();
        StringBuilder sb = new StringBuilder();
        string msg="";
        DataTable dt1 = admDal.GetRecentProjectByDeptId(int.Parse(DepartmentId), ref msg);
        // An empty msg means the query worked; otherwise msg is shown in red instead of a table.
        if (msg == "")
        {
            if (dt1.Rows.Count > 0)
            {
                int count = 1;
                sb.Append("<table width='100%' id='tblDets' class='gvStyle'><tr class='gvHeaderStyle'><td style='display:none'>EmpId</td><td style='display:none'>ProjectId</td><td width='10%'>Sl.No</td><td width='35%' align='left'>Faculty</td><td width='35%' align='left'>Project Name</td><td></td></tr>");
                foreach (DataRow dr in dt1.Rows)
                {
                    // Ids are JavaScript-encoded for the quoted script arguments first, then
                    // attribute-encoded because the script sits inside an HTML attribute; the
                    // hidden first two cells repeat the same ids.
                    sb.Append("<tr><td style='display:none'>" + HttpUtility.HtmlEncode(dr["EmployeeId"].ToString()) + "</td><td style='display:none'>" + HttpUtility.HtmlEncode(dr["ProjectId"].ToString()) + "</td><td>" + (count++) + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["EmployeeName"].ToString()) + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr["ProjectName"].ToString())+"</td><td><span class='spanLink' onclick=\"OnView(this,'"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["EmployeeId"].ToString()))+"','"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(dr["ProjectId"].ToString()))+"')\">View</span></td></tr>");
                }
                sb.Append("</table>");
            }
            else
            {
                sb.Append("<b style='color:green'>No data found</b>");
            }
        }
        else
        {
            sb.Append("<b style='color:red'>" + msg + "</b>");
        }
        return sb.ToString();
    }
   
    [AjaxMethod]
    public string getProjectDetais(string EmployeeId,string ProjectId)
    {
        admDal = new CAPAdminDAL();
        StringBuilder sb = new StringBuilder();
        string msg="";
        DataTable dt1 = admDal.GetProjectReviews(int.Parse(EmployeeId), int.Parse(ProjectId), ref msg);
        if (msg == "")
        {
            if (dt1.Rows.Count > 0)
            {
                int count = 1;
                sb.Append("<table width='100%'  class='gvStyle'><tr class='gvHeaderStyle'><td style='width:95%'><b>Project Details</b></td>");
                // The X span calls the client CloseDiv function; reviews go in a nested table
                // inside the outer one.
                sb.Append("<td align='center'><b><span style='font-family:Arial;font-size:14px;color:blue;cursor:hand' onclick='CloseDiv()'>X</span></b></td></tr><tr><td colspan='3'><table width='100%' id='tblPrjs'><tr style='font-weight:bold'><td width='10%'>Sl.No</td><td width='15%' align='left'>Review Date</td><td width='10%'>Complete(%)</td><td>Remarks</td></tr>");
                foreach (DataRow dr in dt1.Rows)
                {
                    // DOR, PercentageCompletion and Remarks are HTML-encoded before they are
                    // placed in the cells.
                    sb.Append("<tr><td>" + (count++) + "</td><td>" + HttpUtility.HtmlEncode(dr["DOR"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["PercentageCompletion"].ToString()) + "</td><td>" + HttpUtility.HtmlEncode(dr["Remarks"].ToString())+"</td></tr>");
                }
                sb.Append("</table></td></tr></table>");
            }
            else
            {
                sb.Append("<b style='color:green'>No data found</b>");
            }
        }
        else
        {
            sb.Append("<b style='color:red'>" + msg + "</b>");
        }
        return sb.ToString();
    }
}
