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

public class Academics_facultypaperresearch : System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState
{
    NsCAPDAL.CAPAdminDAL objAdmin;
    protected DropDownList ddlDepartment;
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_facultypaperresearch));
        if (!IsPostBack)
        {
            HtmlGenericControl onfbody = (HtmlGenericControl)Master.FindControl("MasterBody");
            onfbody.Attributes.Add("onload", "PapersOnLoad()");            
        }
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string FillPapers(bool AllowEdit, bool AllowDelete, int employeeId)
    {
        StringBuilder sb = new StringBuilder();
        if (HttpContext.Current.Session["UserId"] != null)
        {
            if (employeeId == 0)
            {
                employeeId = (int)HttpContext.Current.Session["UserId"];
            }
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            DataTable dt = objAdmin.GetFacultyResearchPapers(employeeId);
            int rCount = dt.Rows.Count;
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
                    sb.Append("<td align='center'>" + Convert.ToString(i + 1) + "</td>");
                    sb.Append("<td align='center' name='" + dr["typeofpaper"].ToString() + "'>" + (dr["typeofpaper"].ToString() == "N" ? "National" : "International") + "</td>");
                    sb.Append("<td align='left'>" + dr["papertitle"].ToString() + "</td>");
                    sb.Append("<td align='left'>" + dr["journal"].ToString() + "</td>");
                    sb.Append("<td align='left'>" + dr["indexfactor"].ToString() + "</td>");
                    sb.Append("<td align='center'>" + dr["doi"].ToString() + "</td>");
                    sb.Append("<td align='center'>" + dr["publicationdate"].ToString() + "</td>");
                    sb.Append("<td align='center'>" + dr["volume"].ToString() + "</td>");
                    sb.Append("<td align='center'>" + dr["url"].ToString() + "</td>");
                    sb.Append("<td align='center'></td>");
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
            if (EmployeeId == 0)
            {
                if (HttpContext.Current.Session["UserId"] != null)
                {
                    EmployeeId = (int)HttpContext.Current.Session["UserId"];
                }
                else
                {
                    result = "Sorry, your session has expired";
                }
            }
            objAdmin = new NsCAPDAL.CAPAdminDAL();
            dop = General.DateConversion(dop);
            if(doi!=string.Empty ){
                doi= General.DateConversion(doi);
            }
            result=objAdmin.InsertUpdateFacultyResearchPaper(SerialNo, EmployeeId, papertitle, journal, indexfactor,doi, dop, url, volume, char.Parse(typeofpaper),filename);
        }
        catch (Exception ex)
        {
            result = ex.Message;
        }
        finally
        {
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

        sb.Append("<select id='" + controlid + "'><option value='-1'>Select Employee</option>");
        foreach (DataRow dr in dt.Rows)
        {
            sb.Append("<option value='" + dr["EmployeeId"].ToString() + "'>" + dr["EmployeeName"].ToString() + "</option>");
        }
        sb.Append("</select>");

        return sb.ToString();
    }

    [Ajax.AjaxMethod()]
    public string DeletePaperSearch(int SerialNo)
    {
        objAdmin = new NsCAPDAL.CAPAdminDAL();
        string result = objAdmin.DeleteFacultyResearchPaper(SerialNo);
        if (result == string.Empty)
        {
            result=General.DeleteFilesInFolder("RPCertificats", "RP_" + SerialNo);
        }
        return result;
    }
}
