/*
 * Copies a lesson plan from one subject and section to another. On first load both course lists,
 * the source (_F) and destination (_T), are filled from the same course table. The page's script
 * then calls the Ajax methods in turn: FillSemesterAndBranch and FillSubjects build the cascading
 * lists for one side, chosen by controlType, and LPCopy runs the copy. LPCopy passes back the data
 * layer's result string unchanged.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.Text;
using NsCAPDAL;

public partial class Academics_lpcopy : System.Web.UI.Page
{
    /// <summary>
    /// Assigned only in FillSubjects. The other methods create their own data-access objects.
    /// </summary>
    private CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registers the page type with the Ajax library so that the methods marked Ajax.AjaxMethod
        // can be called from the page's script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_lpcopy));
        if (!IsPostBack)
        {
            // One course table is bound to both lists. The "-Select-" item with value 0 is
            // inserted after DataBind, because binding replaces any items that were added earlier.
            DataTable courses = new CAPAdminDAL().GetCourses(false).Tables[0];
            foreach (System.Web.UI.WebControls.DropDownList ddlCourse in new[] { ddlCourse_F, ddlCourse_T })
            {
                ddlCourse.DataTextField = "coursename";
                ddlCourse.DataValueField = "courseid";
                ddlCourse.DataSource = courses;
                ddlCourse.DataBind();
                ddlCourse.Items.Insert(0, new System.Web.UI.WebControls.ListItem("-Select-", "0"));
            }
        }
    }
    /// <summary>
    /// Filling Semester and Branch
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="controlType"></param>
    /// <returns></returns>
    [Ajax.AjaxMethod]
    public string[] FillSemesterAndBranch(int courseId, string controlType)
    {
        General objGeneral = new General();
        // Both callbacks call _fillSubjects with the same controlType, so a change refreshes the
        // subject list on that side only. The returned string is split on '~' into the array sent
        // to the script.
        return objGeneral.ShowBranchAndYear(courseId, controlType, "_fillSubjects('" + controlType + "')", "_fillSubjects('" + controlType + "')").Split('~');
    }
    /// <summary>
    /// Fills Subjects
    /// </summary>
    /// <param name="courseId"></param>
    /// <param name="branchId"></param>
    /// <param name="semesterId"></param>
    /// <param name="controlType"></param>
    /// <param name="batch"></param>
    /// <returns></returns>
    [Ajax.AjaxMethod]
    public string FillSubjects(int courseId, int branchId, int semesterId, string controlType, int batch)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtSubjects = objAdmin.GetSubjects(courseId, branchId, semesterId, batch);
        // Adding controlType to the id gives the source and destination subject lists distinct
        // ids. A null table yields only the placeholder option.
        sb.Append("<select id='ddlSubject_"+HttpUtility.HtmlAttributeEncode(controlType)+"' ><option value='0'>-Select Subject-</option>");
        if (dtSubjects != null)
        {
            foreach (DataRow dr in dtSubjects.Rows)
            {
                // Rows whose SubjectType is "O" are left out. Each remaining row gives an option
                // with value SubjectId, tooltip SubjectName and text ShortForm.
                if (dr["SubjectType"].ToString() != "O")
                {
                    sb.Append("<option value='" + HttpUtility.HtmlAttributeEncode(dr["SubjectId"].ToString()) + "' title='" + HttpUtility.HtmlAttributeEncode(dr["SubjectName"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["ShortForm"].ToString()) + "</option>");
                }
            }
        }
        sb.Append("</select>");
        return sb.ToString();
    }
    /// <summary>
    /// Copying Lesson Plan
    /// </summary>
    /// <param name="sourceSubject"></param>
    /// <param name="destinationSubject"></param>
    /// <param name="fromsection"></param>
    /// <param name="tosection"></param>
    /// <returns></returns>
    [Ajax.AjaxMethod]
    public string LPCopy(int sourceSubject, int destinationSubject, int fromsection, int tosection)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        string validate = objEmp.CopyLessonPlan(sourceSubject, destinationSubject, fromsection, tosection);
        return validate;
    }
}
