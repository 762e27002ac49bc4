/*
 * Builds lesson plan reports as HTML fragments that the page's Ajax methods return as strings.
 * Page_Load registers the class for Ajax and, on the first load, hooks the master body's onload
 * and, for rtype F, gives the course, branch, semester and section selector the client script
 * names to run. LPlanReport draws one section's plan from GetLPlan, taking the faculty names from
 * the message it fills. ShowPlans, LessonPlanReport and FillSubjects hand off to General, and
 * FillStudentSubjects builds the signed-in student's subject list from the session's UserCode.
 */
using System;
using System.Data;
using NsCAPDAL;
using System.Text;
using System.Web;
using Ajax;
public partial class Academics_lpreport:System.Web.UI.Page, System.Web.SessionState.IRequiresSessionState  
{
    /// <summary>
    /// Assigned only in FillStudentSubjects, which creates it before use.
    /// </summary>
    CAPAdminDAL objAdmin;

    /// <summary>
    /// Data access helper; the load handler does nothing with it.
    /// </summary>
    db_operations dataaccess = new db_operations();
    protected void Page_Load(object sender, EventArgs e)
    {
        // Sits outside the IsPostBack check, so the registration runs on postbacks as well as the
        // first load.
        Utility.RegisterTypeForAjax(typeof(Academics_lpreport));
       
        if (!IsPostBack)
        {
           
            System.Web.UI.HtmlControls.HtmlGenericControl objBody = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            if (objBody != null)
            {
                objBody.Attributes.Add("onload", "_onBodyLoad()");
            }
            // The rtype value is kept in the heading label's tooltip; only F changes the
            // selector's scripts.
            lblHead.ToolTip = Request.QueryString["rtype"];
            if(lblHead.ToolTip == "F")
            {
                // A course change refreshes the data and refills the subjects, a branch or
                // semester change refills the subjects, and a section change shows the plans.
                CourseBranchSemester1.CourseMethods = "_refreshData();_fillSubjects()";
                CourseBranchSemester1.BranchMethods = "_fillSubjects()";
                CourseBranchSemester1.SemesterMethods = "_fillSubjects()";
                CourseBranchSemester1.SectionMethods = "_showPlans()";
            }
        }
    }
    [AjaxMethod]
    public string FillSubjects(int courseId,int branchId,int semesterId)
    {
        General objGeneral=new General();
        // Asks for a -Select- first item, _showPlans() on change and an enabled list.
        return objGeneral.ShowSubjects(courseId, branchId, semesterId, true, "_showPlans()", true);
    }
    
      [AjaxMethod]
    public string LPlanReport(int subjectId, int sectionId, string subjectName,string courseName,string branch,string semesterName,bool isShowSection)
    {
        StringBuilder sbf = new StringBuilder();
        NsCAPDAL.CAPEmpDAL objEmp = new NsCAPDAL.CAPEmpDAL();
        string msg = "";
        
        // A null table means the query failed and an empty one means there is no plan. msg is
        // filled here and used below as the Faculty value.
        DataTable dt = objEmp.GetLPlan(subjectId, sectionId, ref msg);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                // Captions and values pair by index, and ReportHead puts two pairs on a row, so
                // these six make three rows.
                string[] leftValues =
                    {
                        "Course","Semester","Branch","Section","Subject", "Faculty"
                    };
                string[] rightValues =
                    {
                       courseName,semesterName,branch,Convert.ToString((char)(64+sectionId)),subjectName
                        ,msg.TrimStart(',')
                    };
                int sl = 1;
               
                sbf.Append("<div id='tblReport' style='background-color:White'>");
                sbf.Append("<table width='95%' class='reportTable' cellpadding='2' cellspacing='0'>");
                sbf.Append("<tr><td>" + General.ReportHead("LESSON PLAN", leftValues, rightValues) + "</td></tr>");
                sbf.Append("<tr><td valign='top'><table width='100%' cellspacing='0' cellpadding='2'>");

                // The first heading row spans two columns over each pair below: a blank over
                // Session and Date, Plan over Unit and Topics, and Covered over Date and Topics.
                sbf.Append("<tr class='reportHeading2WithBackground'>");
                sbf.Append("<td colspan='2' class='cellBorder'>&nbsp;</td>");
                sbf.Append("<td colspan='2' align='center' class='cellBorder'>Plan</td>");
                sbf.Append("<td colspan='2' align='center' class='cellBorder'>Covered</td>");
                sbf.Append("</tr>");

                sbf.Append("<tr class='reportHeading2WithBackground'>");
                sbf.Append("<td>Session</td>");
                sbf.Append("<td align='left' class='cellBorder'>Date</td>");
                sbf.Append("<td align='left' class='cellBorder'>Unit</td>");
                sbf.Append("<td align='left' class='cellBorder'>Topics</td>");
                sbf.Append("<td align='left' class='cellBorder'>Date</td>");
                sbf.Append("<td align='left' class='cellBorder'>Topics</td>");

                sbf.Append("</tr>");
             
                foreach (DataRow dr in dt.Rows)
                {
                    sbf.Append("<tr>");
                    sbf.Append("<td class='cellBorder'>" + dr["sessionno"].ToString() + "</td>");
                    // The trailing &nbsp; keeps a cell from being empty when its column is blank.
                    // Only the two topics columns are HTML-encoded; the other values go in as they
                    // come.
                    sbf.Append("<td class='cellBorder' align='left'>" + dr["PDate"].ToString() + "&nbsp;</td>");
                    sbf.Append("<td class='cellBorder' align='left'>" + dr["UnitNo"].ToString() + "&nbsp;</td>");
                    sbf.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["PlanTopics"].ToString()) + "&nbsp;</td>");
                    sbf.Append("<td class='cellBorder' align='left'>" + dr["coveredon"].ToString() + "&nbsp;</td>");
                    sbf.Append("<td class='cellBorder' align='left'>" + HttpUtility.HtmlEncode(dr["ConveredTopics"].ToString()) + "&nbsp;</td>");
                    sbf.Append("</tr>");
                    sl++;
                }

                sbf.Append("</table></td></tr>");
                sbf.Append("</table>");
                sbf.Append("</div>");
                sbf.Append("</br>");
                // Adds Print, and a Close button that runs _refreshData().
                sbf.Append(General.AppendUtilityButtons(true, "_refreshData()"));
            }
            else
            {
                sbf.Append("<span class='style24'>No lesson plan to selected subject</span>");
            }
        }
        else
        {
            sbf.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return sbf.ToString();
    }
    
    [AjaxMethod]
    public string ShowPlans(int subjectId, string subjectName)
    {
        General objGeneral = new General();
        return objGeneral.ShowLessonPlans(subjectId, subjectName);
    }
    
    [AjaxMethod]
    public string LessonPlanReport(int subjectId, int sessionId, string subjectName)
    { 
        General objGeneral = new General();
        return objGeneral.ShowLessonPlanReport(subjectId, sessionId, subjectName, 1);
    }
    

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string FillStudentSubjects()
    {
        StringBuilder sb = new StringBuilder();
        // Without a UserCode in the session the method returns an empty string.
        if (HttpContext.Current.Session["UserCode"] != null)
        {
            string studentId = HttpContext.Current.Session["UserCode"].ToString();
            int count = 1;
            objAdmin = new CAPAdminDAL();
            // count is passed by reference and its returned value goes into the select's name
            // attribute.
            DataTable dt = objAdmin.ShowStudentSubjects(studentId, ref count);
            string studentName, course, semester, branch;
            // Passed with two empty strings, it fills the student's name, course, semester and
            // branch. The course, branch and semester become the list's data- attributes.
            objAdmin.GetStudentAttendance(studentId, "", "", out studentName, out course, out semester, out branch);
            sb.Append("<select id='ddlSubject' onchange='_showPlans()' name='" + count + "' data-course='" + HttpUtility.HtmlAttributeEncode(course)
                + "' data-branch='" + HttpUtility.HtmlAttributeEncode(branch) + "' data-semester='" + HttpUtility.HtmlAttributeEncode(semester) + "'>");
            sb.Append("<option value='0'>-Select Subject-</option>");
            foreach (DataRow dr in dt.Rows)
            {
                // Each option's value is the subject id and its title is the employee name, both
                // attribute-encoded.
                sb.Append("<option  value='" + HttpUtility.HtmlAttributeEncode(dr["SubjectId"].ToString()) + "'");
                sb.Append(" title='" + HttpUtility.HtmlAttributeEncode(dr["EmployeeName"].ToString()) + "'>");
                sb.Append(HttpUtility.HtmlEncode(dr["SubjectName"].ToString()));
                sb.Append("</option>");
            }
            sb.Append("</select>");
        }
        return sb.ToString();
    }
   
}
