/*
 * Lets an employee track the teaching sessions of their subjects. On first load, Page_Load fills a
 * subject list for the session user, showing each subject's semester as a tooltip, and wires
 * client handlers for subject change and body load. ShowSubjectSessions, called through Ajax with
 * a subject and section, returns a scrollable HTML table of sessions. Each row has lesson-plan
 * View/Edit or Create links, a conducted-on date box, the verified state and, for unverified rows,
 * an Update button. Those controls call client functions, which reach LessonPlanReport (built by
 * General) and SaveConductedOn, which saves a date for the session user. Each method creates its
 * own data-access object, so no state is shared between calls.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using NsCAPDAL;
using System.Data;
using System.Text;

public partial class Academics_tpnew : System.Web.UI.Page
{
    /// <summary>
    /// Reassigned at the start of each method that uses it, so nothing in it carries over from one
    /// request to the next.
    /// </summary>
    private CAPEmpDAL objEmp;

    #region protected Methods
    protected void Page_Load(object sender, EventArgs e)
    {
        
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_tpnew));

        if (!IsPostBack)
        {
            int EmpId = 0;
            if (Session["UserId"] != null)
            {
                // With no UserId in session, EmpId stays 0 and the subject list is queried for
                // employee 0.
                EmpId = Convert.ToInt32(Session["UserId"]);
            }
            objEmp = new CAPEmpDAL();
            string dbErr = "";
            
            DataTable dt = objEmp.GetEmployeeSubjects(EmpId,ref  dbErr);
            ddlSubject.Items.Add(new ListItem("-Select Subject-", "0"));
            // Starts at 1 because index 0 is the placeholder, so each tooltip lands on the item
            // just added for that row.
            int item = 1;
            foreach (DataRow dr in dt.Rows)
            {
                ddlSubject.Items.Add(new ListItem(dr["Subject"].ToString(), dr["SubjectValue"].ToString()));
                ddlSubject.Items[item].Attributes.Add("title", dr["SemesterName"].ToString());
                item++;
            }
            ddlSubject.Attributes.Add("onchange", "_fillSessions()");

            System.Web.UI.HtmlControls.HtmlGenericControl Body =
            (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            Body.Attributes.Add("onload", "_onBodyLoad()");
        }
    }

    #endregion

    #region ajax methods
    [Ajax.AjaxMethod()]
    public string ShowSubjectSessions(int subjectId, int sectionId, string subjectName)
    {
        StringBuilder strTable = new StringBuilder();
        objEmp = new CAPEmpDAL();
        DataTable dt = objEmp.GetSubjectSessions(subjectId,sectionId);
        // A null table is shown as a database error; an empty table means no sessions are set up
        // for the subject yet.
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                strTable.Append("<div style='overflow-y:scroll;height:500px'>");
                strTable.Append("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2'>");
                strTable.Append("<tr class='gvHeaderStyle' align='left'><td align='center'>Session</td>");
                strTable.Append("<td>Chapter</td><td>Part</td><td colspan='2' align='center'>Lesson Plan</td><td>Conducted.On</td><td>Verified</td><td></td>");
                strTable.Append("</tr>");
                strTable.Append("<tr class='gvHeaderStyle'><td></td><td></td><td></td><td>View</td><td>New/Edit</td><td></td><td></td><td></td></tr>");
                // Rows alternate starting with no class, so the 2nd, 4th and later even rows get
                // evenRow.
                bool evenRow = false;
                foreach (DataRow dr in dt.Rows)
                {
                    strTable.Append("<tr align='left' "+(evenRow?"class='evenRow'":"")+">");
                    strTable.Append("<td align='center'>" + dr["SessionId"].ToString() + "</td>");
                    strTable.Append("<td>" + HttpUtility.HtmlEncode(dr["Chapter"].ToString()) + "</td>");
                    strTable.Append("<td>" + HttpUtility.HtmlEncode(dr["Part"].ToString()) + "</td>");

                    // Built once per row and reused by both the Edit and Create links.
                    string lpArg = "onclick='_onLPClick("+subjectId+","+dr["SessionId"].ToString()+")'";

                    // A null Chapter is taken to mean no lesson plan exists yet: the View cell
                    // shows "-" and the link reads Create instead of Edit.
                    if (dr["Chapter"] != DBNull.Value)
                    {
                        // The subject name is JavaScript-encoded for the quoted string literal,
                        // then attribute-encoded because the call sits inside a double-quoted
                        // onclick attribute.
                        strTable.Append("<td align='center'><span class='spanLink' onclick=\"_onViewClick(" + subjectId + "," + dr["SessionId"].ToString() + ",'"+HttpUtility.HtmlAttributeEncode(HttpUtility.JavaScriptStringEncode(subjectName))+"')\">View</span></td>");
                        strTable.Append("<td align='center'><span class='spanLink' "+lpArg+" >Edit</span></td>");

                    }
                    else
                    {
                        strTable.Append("<td align='center'>-</td>");
                        strTable.Append("<td align='center'><span class='spanLink' "+lpArg+" >Create</span></td>");
                    }
                    string conductedOn = dr["ConductedOn"].ToString();
                    // An empty value, including DBNull, counts as "false". Any text other than
                    // "true" or "false", e.g. "0", shows "No" but gets no Update button.
                    string verifiedBy = dr["VerifiedBy"].ToString().ToLower();
                    if (verifiedBy == string.Empty)
                        verifiedBy = "false";
                    strTable.Append("<td><input type='text' class='datePicker' value='"+conductedOn+"' style='width:75px'/>");
                    strTable.Append("</td>");
                    strTable.Append("<td align='center' title='"+HttpUtility.HtmlAttributeEncode(dr["Remarks"].ToString())+"'>"
                        +(verifiedBy=="true"?"Yes":"No")+ "</td>");

                    strTable.Append("<td>");
                    if (verifiedBy == "false")
                    {
                        // The handler gets the button itself plus the row's SerialNo and
                        // SessionId; the date box has no id or name of its own.
                        strTable.Append("<input type='button' value='Update' class='buttonStyle' onclick='_onUpdateClick(this,"
                            +dr["SerialNo"].ToString()+","+dr["SessionId"].ToString() + ")'/>");
                    }
                    strTable.Append("</td>");

                    strTable.Append("</tr>");
                    if (evenRow)
                        evenRow = false;
                    else
                        evenRow = true;
                }
                strTable.Append("</table>");
                strTable.Append("</div>");
            }
            else
            {
                strTable.Append("<span class='style24'>Enter no.of sessions of subject in administration module</span>");
            }
        }
        else
        {
            strTable.Append("<span class='style24'>Sorry, database error !</span>");
        }
        return strTable.ToString();
    }

    [Ajax.AjaxMethod()]
    public string LessonPlanReport(int subjectId,int sessionId,string subjectName)
    {
        General gen = new General();
        return gen.ShowLessonPlanReport(subjectId, sessionId, subjectName,1);
    }

    /// <summary>
    /// Read-only session access is enough, since the method only reads UserId through
    /// HttpContext.Current.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public string SaveConductedOn(int serialNo, int subjectId, int sessionId,int sectionId, string conductedOn)
    {
        objEmp = new CAPEmpDAL();
        
        int EmpId = 0;
        if (HttpContext.Current.Session["UserId"] != null)
        {
            EmpId = Convert.ToInt32(HttpContext.Current.Session["UserId"]);
        }
        string msg = string.Empty;
        // An EmpId of 0 means there is no logged-in user, so nothing is saved and the expiry
        // message is returned.
        if (EmpId == 0)
        {
            msg = "Sorry session has expired, please logout and login";
        }
        else
        {
            conductedOn = General.DateConversion(conductedOn);
            // The message from the data layer is passed back to the browser unchanged.
            msg = objEmp.SaveSubjectSessionConductedOn(serialNo, subjectId, EmpId, sessionId, sectionId, conductedOn);
        }
        return msg;
    }

    #endregion
   
}
