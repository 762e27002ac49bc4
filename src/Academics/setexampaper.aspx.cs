/*
 * Lets an employee find, download and delete the question paper file for a subject and internal
 * exam. On the first load, ddlSubject is filled with the subjects of the user in
 * Session["UserId"]. Changing the subject calls the client function _fillExams, which uses
 * FillInternalExams to get a ready-made exam select element. GetPaper and DeleteFile find the file
 * by the name P_subjectId_examId in the EP folder, trying .doc before .docx.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.Text;
using System.IO;
using System.Xml.XPath;

public partial class Academics_setexampaper : System.Web.UI.Page
{
    CAPEmpDAL objEmp;
    CAPAdminDAL objAdmin;
    
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_setexampaper));

        if (!IsPostBack)
        {
            objEmp = new CAPEmpDAL();
            string error = "";
            // When the session has no UserId, 0 is passed as the employee id.
            int empId = Convert.ToInt32(Session["UserId"]==null?"0":Session["UserId"]);

            ddlSubject.DataValueField = "SubjectValue";
            ddlSubject.DataTextField = "Subject";
            // The error text filled in by reference is not checked, so a failed lookup simply
            // leaves the list with only the placeholder.
            ddlSubject.DataSource = objEmp.GetEmployeeSubjects(empId, ref error);
            ddlSubject.DataBind();
            // The placeholder with value 0 is inserted after DataBind; binding first would remove
            // it.
            ddlSubject.Items.Insert(0, new ListItem("-Select Subject-", "0"));
            ddlSubject.Attributes.Add("onchange", "_fillExams()");

            HtmlGenericControl _hgMenu = (HtmlGenericControl)this.Master.FindControl("MasterBody");
            if (_hgMenu != null)
            {
                _hgMenu.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    [Ajax.AjaxMethod]
    public string FillInternalExams(int courseId,int semesterId)
    {
        StringBuilder sb = new StringBuilder();

        // The select and its 0 placeholder are always returned, even when courseId is not positive
        // or no exams exist.
        sb.Append("<select id='ddlExam' onchange='_onExamChange()'><option value='0'>-Select</option>");

        if (courseId > 0)
        {
            objAdmin = new CAPAdminDAL();
            // Only the first table of the returned DataSet is used.
            DataTable dt = objAdmin.GetInternalExams(courseId, semesterId).Tables[0];
            if (dt != null)
            {
                foreach (DataRow dr in dt.Rows)
                {
                    sb.Append("<option value='" + dr["ExamId"].ToString() + "'>" + dr["ExamName"].ToString() + "</option>");
                }
            }
        }

        sb.Append("</select>");
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string GetPaper(int subjectId, int examId)
    {
        string sHtml = "";
        // The mapped physical path is used for the existence checks, and the relative URL is used
        // for the link. For example, subject 12 and exam 3 give ../EP/P_12_3.doc.
        string filepath = HttpContext.Current.Server.MapPath("..//EP") + "\\P_" + subjectId + "_" + examId;
        string fileName = "../EP/P_" + subjectId + "_" + examId;
        bool exists = true;
        // If both a .doc and a .docx exist, the .doc wins and the .docx is never offered.
        if (File.Exists(filepath + ".doc"))
        {
            fileName += ".doc";
        }
        else if (File.Exists(filepath + ".docx"))
        {
            fileName += ".docx";
        }
        else
        {
            exists = false;
        }

        if (exists)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("<table width='100%' cellspacing='0'>");
            sb.Append("<tr><td style='width:30px'><a href='" + fileName + "'  target='_blank'><img border='0' src='../Images/download.jpg' title='download'/></a></td><td align='left'>Download</td></tr>");
            sb.Append("<tr><td><a href='#'  onclick='_onDeleteClick(" + subjectId + "," + examId + ")'><img border='0' src='../Images/_close.jpg' title='delete' width='20px' height='20px'/></a></td><td align='left'>Delete</td></tr>");
            sb.Append("</table>");
            sHtml = sb.ToString();
        }

        // An empty string means no paper file was found.
        return sHtml;
    }

    [Ajax.AjaxMethod]
    public string DeleteFile(int subjectId,int examId)
    {
        string error = string.Empty;
        bool deleted=false;

        try
        {
            string filepath = HttpContext.Current.Server.MapPath("..//EP") + "\\P_" + subjectId + "_" + examId;

            // Uses the same .doc-first order as GetPaper, so one call deletes at most one file.
            if (File.Exists(filepath + ".doc"))
            {
                File.Delete(filepath + ".doc");
                deleted = true;
            }
            else if (File.Exists(filepath + ".docx"))
            {
                File.Delete(filepath + ".docx");
                deleted = true;
            }
        }
        catch (Exception e)
        {
            // Any exception is turned into its message and returned, so the Ajax caller gets text
            // instead of an exception.
            error = e.Message;
        }

        // An empty return means the delete succeeded; the text "File doesn't exist" means neither
        // extension was found.
        if(!deleted && error == string.Empty)
            error = "File doesn't exist";

        return error;
    }

    protected void Cancel(object sender, EventArgs e)
    {
    }
}
