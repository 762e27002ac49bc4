/*
 * Builds teaching-load reports as HTML strings that are returned through Ajax calls. On first load
 * the page fills ddlDepartment and attaches the client function _onChange() to the department list
 * and to all four CourseBranchSemester1 selectors, so any selection change runs that script.
 * ShowTeachingLoadBySemester renders one flat table of subjects for a single course, branch,
 * semester and section. ShowTeachingLoadByDept renders one block per faculty member, with a row
 * per subject and theory, lab and overall totals. Both methods wrap their report in a div with id
 * tblReport and append General.AppendUtilityButtons after it.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using System.Web.SessionState;
public partial class Academics_facultyload : System.Web.UI.Page
{
    /// <summary>
    /// Page_Load and both Ajax methods share this field, but each one assigns a new CAPAdminDAL
    /// before using it, so no method relies on another having set it.
    /// </summary>
    CAPAdminDAL objDal = null;

    #region PageEvents
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_facultyload));
        if (!IsPostBack)
        {
            HtmlGenericControl body1;
            body1 = (HtmlGenericControl)Master.FindControl("MasterBody");

            if (body1 != null)
                body1.Attributes.Add("onload", "_onBodyLoad()");

            #region Populate Controls
            objDal = new CAPAdminDAL();

            // The bound table must supply DepartmentName for the text and DepartmentId for the
            // value.
            ddlDepartment.DataSource = objDal.GetDepartments(0);
            ddlDepartment.DataTextField = "DepartmentName";
            ddlDepartment.DataValueField = "DepartmentId";
            ddlDepartment.DataBind();

            
            // This adds a client-side onchange handler, so switching department runs _onChange()
            // in the browser.
            ddlDepartment.Attributes.Add("onchange", "_onChange()");


            // The user control takes one script name per selector, and all four point to the same
            // _onChange().
            CourseBranchSemester1.CourseMethods = "_onChange()";
            CourseBranchSemester1.BranchMethods = "_onChange()";
            CourseBranchSemester1.SectionMethods = "_onChange()";
            CourseBranchSemester1.SemesterMethods = "_onChange()";
            #endregion

        }
    }
    #endregion

    #region AjaxMethods
    [Ajax.AjaxMethod]
    public string ShowTeachingLoadBySemester(int CourseId, int BranchId, int SemesterId, int Section,String Course,String Branch,String Semester,bool AllowPrint)
    {
        StringBuilder strBuilder = new StringBuilder();
        objDal = new CAPAdminDAL();
        // The four-int overload returns one table for the chosen section. A null or empty result
        // falls through to the 'not generated' message.
        DataTable dtBt = objDal.TeachingDistributionLoad(CourseId, BranchId, SemesterId, Section);
        if (dtBt != null && dtBt.Rows.Count > 0)
        {
            strBuilder.Append("<div id='tblReport' style='background-color:White'>");
            strBuilder.Append("<table width='98%' class='reportTable' cellspacing='0' cellpadding='2'>");

            String[] sHead = { "Course", "Semester", "Branch", "Section" };
            // sParam must line up index for index with sHead. Here Section prints as its raw
            // number, whereas the department report converts it with GetSectionCharacter.
            String[] sParam = { Course, Semester, Branch,Section.ToString() };
            strBuilder.Append("<tr><td>");
            strBuilder.Append(General.ReportHead("TEACHING LOAD DISTRIBUTION", sHead, sParam));
			
			strBuilder.Append("</td></tr>");
			
            strBuilder.Append("<tr><td>");
            strBuilder.Append("<table width='100%' cellpadding='2' cellspacing='0'>");
            strBuilder.Append("<tr class='reportHeading2WithBackground' >");
            strBuilder.Append("<td style='width:5%' class='cellBorder'>Sl.No</td>");
            strBuilder.Append("<td style='width:25%'class='cellBorder' align='left'>Subject</td>"); 
            strBuilder.Append("<td style='width:25%' align='left' class='cellBorder'>Faculty</td>");
            strBuilder.Append("<td style='width:25%' align='left' class='cellBorder'>Department</td>");
            strBuilder.Append("<td style='width:10%' class='cellBorder' align='center'>Theory Hrs</td>");
            strBuilder.Append("<td style='width:10%' class='cellBorder' align='center'>Lab Hrs</td>");
            strBuilder.Append("</tr>");
            int slNo = 1;

            foreach (DataRow dr in dtBt.Rows)
            {

                strBuilder.Append("<tr>");
                strBuilder.Append("<td class='cellBorder' >" + slNo + "</td>");
                strBuilder.Append("<td align='left' class='cellBorder'>" + dr["Subject"].ToString() + "</td>");
                strBuilder.Append("<td align='left' class='cellBorder'>" + dr["Faculty"].ToString() + "</td>");
                strBuilder.Append("<td align='left' class='cellBorder'>" + dr["Department"].ToString() + "</td>");
                // NoOfSessions goes in the Lab Hrs column only when SubjectType is exactly "L".
                // Any other value, including an empty one from a null, counts as theory. For
                // example, a row with SubjectType L and 4 sessions renders '-' then '4'.
                if (dr["SubjectType"].ToString() != "L")
                {
                    strBuilder.Append("<td class='cellBorder' align='center'>" + dr["NoOfSessions"].ToString() + "</td>");
                    strBuilder.Append("<td class='cellBorder' align='center'>-</td>");
                }
                else
                {
                    strBuilder.Append("<td class='cellBorder' align='center'>-</td>");
                    strBuilder.Append("<td class='cellBorder' align='center'>" + dr["NoOfSessions"].ToString() + "</td>");
                }
                strBuilder.Append("</tr>");
                slNo++;
            }
            strBuilder.Append("</table></td></tr></table></div>");


            // The second argument is the script name passed to General.AppendUtilityButtons. This
            // report passes an empty string, while the department report passes _onChange().
            strBuilder.Append(General.AppendUtilityButtons(AllowPrint, ""));
        }
        else
        { strBuilder.Append("<span class='style24'>Time table has not generated...</span>"); }
        return strBuilder.ToString();
    }

    [Ajax.AjaxMethod]
    public string ShowTeachingLoadByDept(int DepartmentId, String DepartmentName, bool AllowPrint)
    {
        StringBuilder strBuilder = new StringBuilder();
        objDal = new CAPAdminDAL();
        // The one-int overload returns a DataSet. The code expects exactly two tables, employees
        // first and their load rows second, and any other count shows the database-error message.
        DataSet dsTable = objDal.TeachingDistributionLoad(DepartmentId);
        if (dsTable != null && dsTable.Tables.Count == 2)
        {
            DataTable dtEmployees = dsTable.Tables[0];
            DataTable dtLoadInfo = dsTable.Tables[1];

            strBuilder.Append("<center><div id='tblReport' style='background-color:White'>");

            strBuilder.Append("<table width='98%' cellspacing='0' cellpadding='2' class='reportTable'>");
            strBuilder.Append("<tr>");
            strBuilder.Append("<td>");
            strBuilder.Append(General.ReportHead("TEACHING LOAD DISTRIBUTION ( "+ DepartmentName +" )"));

            strBuilder.Append("</td>");
            strBuilder.Append("</tr>");

            strBuilder.Append("<tr><td>");
            strBuilder.Append("<table width='100%'  cellspacing='0' cellpadding='2'>");
            
            foreach (DataRow dr in dtEmployees.Rows)
            {
                // Each employee's rows are picked from the second table with a DataTable.Select
                // filter on EmployeeId.
                DataRow[] drrInfo = dtLoadInfo.Select("EmployeeId=" + dr["EmployeeId"].ToString());

                // Employees with no matching load rows get no block at all, so the report lists
                // only faculty who carry some load.
                if (drrInfo.Length > 0)
                {
                    strBuilder.Append("<tr ><td><table width='100%' cellspacing='0' cellpadding='2'>");

                    strBuilder.Append("<tr class='reportHeading2WithBackground'><td align='left' class='cellBorder' colspan='8'>Faculty:&nbsp;" + dr["EmployeeName"].ToString() + "</td></tr>");

                    strBuilder.Append("<tr class='reportHeading2WithBackground'><td style='width:5%' class='cellBorder'>Sl.No</td><td align='left' style='width:30%' class='cellBorder'>Subject</td>");
                    strBuilder.Append("<td align='left' style='width:10%' class='cellBorder'>Course</td><td style='width:10%' align='left' class='cellBorder'>Branch</td><td style='width:20%' class='cellBorder'>Semester</td>");
                    strBuilder.Append("<td style='width:5%' class='cellBorder'>Section</td><td style='width:10%' class='cellBorder'>Theory</td><td class='cellBorder'>Lab</td></tr>"); 

                    int i = 1;
                    // These totals belong to a single faculty member and restart at zero for each
                    // employee.
                    int tSessions = 0;
                    int lSessions = 0;
                    foreach (DataRow dr1 in drrInfo)
                    {
                        strBuilder.Append("<tr><td class='cellBorder' align='center'>"+ i +"</td>");
                        strBuilder.Append("<td align='left' class='cellBorder'>" + dr1["SubjectName"].ToString() + "</td>");
                        strBuilder.Append("<td align='left' class='cellBorder'>" + dr1["CourseName"].ToString() + "</td>");
                        strBuilder.Append("<td align='left' class='cellBorder'>" + dr1["Branch"].ToString() + "</td>");
                        strBuilder.Append("<td align='left' class='cellBorder'>" + dr1["SemesterName"].ToString() + "</td>");
                        // SectionName holds a number that GetSectionCharacter turns into a label.
                        // Convert.ToInt16 throws if the value is null or not numeric.
                        strBuilder.Append("<td class='cellBorder' align='center'>" + General.GetSectionCharacter(Convert.ToInt16(dr1["SectionName"])) + "</td>");
                        strBuilder.Append("<td class='cellBorder' align='center'>" + dr1["TheorySessions"].ToString() + "</td>");
                        strBuilder.Append("<td class='cellBorder' align='center'>" + dr1["LabSessions"].ToString() + "</td>");
                        strBuilder.Append("</tr>");
                        i++;
                        // A null count shows as an empty cell but is left out of the sums. Rows of
                        // theory 3 with lab null, and theory 2 with lab 2, give theory 5, lab 2
                        // and Total [7].
                        if (dr1["TheorySessions"] != System.DBNull.Value)
                        {
                            tSessions = tSessions + Convert.ToInt16(dr1["TheorySessions"]);
                        }
                        if (dr1["LabSessions"] != System.DBNull.Value)
                        {
                            lSessions = lSessions + Convert.ToInt16(dr1["LabSessions"]);
                        }
                    }
                    strBuilder.Append("<tr class='reportHeading2WithBackground'>");
                    // colspan 6 covers Sl.No through Section, so the two totals fall under the
                    // Theory and Lab headings.
                    strBuilder.Append("<td class='headcellBorder' colspan='6' align='right'>Total ["+  Convert.ToString(tSessions + lSessions) +"]</td>");
                    strBuilder.Append("<td class='headcellBorder' align='center'>" + tSessions + "</td>");
                    strBuilder.Append("<td class='headcellBorder' align='center'>" + lSessions + "</td>");
                    strBuilder.Append("</tr>");

                    strBuilder.Append("</table></td></tr>");
                }
            }
            strBuilder.Append("</table>");
            strBuilder.Append("</td></tr>");
            strBuilder.Append("</table>");
            strBuilder.Append("</div>");
            
            strBuilder.Append(General.AppendUtilityButtons(AllowPrint, "_onChange()"));
        }
        else
        {
            strBuilder.Append("<span class='style24'>Sorry, database error...</span>");
        }
        return strBuilder.ToString();
    }
    #endregion

}
