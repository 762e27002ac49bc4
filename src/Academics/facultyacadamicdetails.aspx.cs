/*
 * Serves a page where a user picks a department and then an employee, and gets back an HTML report
 * of that faculty member's academic record, built on the server and returned to client script as a
 * string. Page_Load registers the class for Ajax calls. On first load only, it also wires the body
 * onload script and fills the department drop-down. ShowPresentDetails and ShowAllDetails each
 * build one outer table of report sections in a StringBuilder, pulling rows from CAPAdminDAL and
 * ready-made fragments from General. Both fields are reassigned inside every method before use, so
 * no method relies on a value left by another call.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Ajax;
using NsCAPDAL;

public partial class Academics_facultyacadamicdetails : System.Web.UI.Page
{
    private CAPAdminDAL objAdmin;
    private General objGen;
    protected void Page_Load(object sender, EventArgs e)
    {

        // Registration lets the client-side proxy call the [AjaxMethod] members below; it runs on
        // every request, postback or not.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_facultyacadamicdetails));

            if (!IsPostBack)
            {
                // FindControl returns null when the master has no control with that ID, so the
                // onload attribute is only added when the body element is found.
                HtmlGenericControl mbody = (HtmlGenericControl)Master.FindControl("MasterBody");
                if (mbody != null)
                {
                    mbody.Attributes.Add("onload", "_onBodyLoad()");
                }
                objGen = new General();
                // The third argument names the client script that runs when the department
                // selection changes.
                objGen.FillDepartmentDropDown(ddlDept, "-Select Department-", "_fillEmployees(this)");
            }
    }

    [AjaxMethod]
    public string FillEmployees(int deptId)
    {
        objGen = new General();
        // The string built by General for this department is returned directly to the Ajax caller.
        return objGen.EmployeesListBox(deptId, 40, "");
    }
    [AjaxMethod]
    public string ShowPresentDetails(int empId,string empCode,string empName,string deptName)
    {

        // Every section is appended in order into one string, so the order of the Append calls is
        // the order of the sections in the output; the outer div and table opened here are closed
        // only at the end.
        StringBuilder strReport = new StringBuilder();
        strReport.Append("<div id='tblReport' style='background-color:White'>");
        strReport.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        // Name and department are HTML-encoded before they go into the heading.
        string strHeading = "CURRENT ACADAMIC DETAILS OF " + HttpUtility.HtmlEncode(empName) + " (" + HttpUtility.HtmlEncode(deptName) + ")";
        strReport.Append("<tr><td>" + General.ReportHead(strHeading) + "</td></tr>");
        
        

        objGen = new General();

        strReport.Append("<tr><td class='reportHeading2WithBackground'>TIME TABLE</td></tr>");

        strReport.Append("<tr><td>");
        // The time-table section is looked up by employee code, while the other sections use the
        // numeric employee id.
        strReport.Append(objGen.FillEmployeeWorkOrder(empCode));
        strReport.Append("</td></tr>");    
        strReport.Append("<tr><td>&nbsp;</td></tr>");     
        
        //Theory Subjects
        int iSlno = 1;
        DataTable dt = null;

        strReport.Append("<tr><td class='reportHeading2WithBackground' align='left'>WORK LOAD</td></tr>");

        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.TeachingDistributionLoadByEmployee(empId);
        // Work-load rows come from the second table of the returned set; with fewer than two
        // tables, or no rows in it, only the WORK LOAD heading is written and no grid follows.
        if (ds != null && ds.Tables.Count > 1)
        {
            dt = ds.Tables[1];
            if (dt.Rows.Count > 0)
            {
                strReport.Append("<tr><td align='left'>");
                strReport.Append("<table width='100%' cellspacing='0' cellpadding='1' border='1'>");
                strReport.Append("<tr class='reportHeading2' align='left'>");
                strReport.Append("<td>Sl.No</td>");
                strReport.Append("<td>Subject</td>");
                strReport.Append("<td>Course</td>");
                strReport.Append("<td>Branch</td>");
                strReport.Append("<td>Semester</td>");
                strReport.Append("<td align='center'>Section</td>");
                strReport.Append("<td align='center'>Theory</td>");
                strReport.Append("<td align='center'>Lab</td>");
                strReport.Append("</tr>");
                

                foreach (DataRow dr in dt.Rows)
                {
                    strReport.Append("<tr class='reportData1'>");
                    strReport.Append("<td>" + iSlno + "</td>");
                    strReport.Append("<td>" + dr["SubjectName"].ToString() + "</td>");
                    strReport.Append("<td>" + dr["CourseName"].ToString() + "</td>");
                    strReport.Append("<td>" + dr["Branch"].ToString() + "</td>");
                    // Shortens labels, e.g. "I Semester" becomes "I Sem"; every occurrence of
                    // "Semester" in the value is replaced.
                    strReport.Append("<td>" + dr["SemesterName"].ToString().Replace("Semester", "Sem") + "</td>");
                    strReport.Append("<td align='center'>" + dr["SectionName"].ToString()+"</td>");
                    strReport.Append("<td align='center'>" + dr["TheorySessions"].ToString() + "</td>");
                    strReport.Append("<td align='center'>" + dr["LabSessions"].ToString() + "</td>");
                    strReport.Append("</tr>");
                    // The serial number runs 1, 2, 3 down this grid and is reset before the later
                    // sections.
                    iSlno++;
                }
                strReport.Append("</table>");
                strReport.Append("</td></tr>");
            }
        }
        strReport.Append("<tr><td>&nbsp;</td></tr>");   
     
        // The current year in Indian time is passed to the workshop and paper queries, so this
        // report narrows those two sections by year, unlike ShowAllDetails.
        int iYear = General.ConvertUTCTimeToIndianTime().Year;

        strReport.Append("<tr class='reportHeading2WithBackground'><td>ADDITIONAL RESPONSIBILITIES</td></tr>");
        strReport.Append("<tr><td align='left'>");
        strReport.Append(objGen.FillEmployeeAdditionalWork(empId));
        strReport.Append("</td></tr>");
        strReport.Append("<tr><td>&nbsp;</td></tr>");   
     

        // Reset so the workshop list numbers from 1 again.
        iSlno = 1;
        //Entering WorkShops
        strReport.Append("<tr class='reportHeading2WithBackground'><td>WORK SHOPS</td></tr>");
        dt = objAdmin.GetFacultyAchievements(empId,iYear );
        strReport.Append("<tr><td align='left'>");
        strReport.Append("<table width='100%' border='1' cellspacing='0' cellpadding='2'>");
        strReport.Append("<tr class='reportHeading2' align='left'>");
        strReport.Append("<td>Sl.No.</td>");
        strReport.Append("<td>Date</td>");
        strReport.Append("<td>Description</td>");
        strReport.Append("</tr>");
        // With no rows, only the header row of the workshop grid is emitted.
        foreach (DataRow dr in dt.Rows)
        {
            strReport.Append("<tr class='reportData1'>");
            strReport.Append("<td>" + iSlno + "</td>");
            strReport.Append("<td>" + dr["AchieveDate"].ToString() + "</td>");
            strReport.Append("<td>" + HttpUtility.HtmlEncode(dr["AchievementDescription"].ToString()) + "</td>");
            strReport.Append("</tr>");
            iSlno++;
        }
        strReport.Append("</table>");
        strReport.Append("</td></tr>");
        strReport.Append("<tr><td>&nbsp;</td></tr>");




        //Entering Research Papers
        dt = objAdmin.GetFacultyResearchPapers(empId, iYear);
        iSlno = 1;

        strReport.Append("<tr class='reportHeading2WithBackground'><td>PAPER PRESENTATIONS</td></tr>");
        strReport.Append("<tr><td align='left'>");
        strReport.Append("<table width='100%' cellspacing='1' border='1' cellpadding='2'>");
        strReport.Append("<tr class='reportHeading2' align='left'><td>Sl.No</td><td>Date</td><td>Type</td><td>Description</td></tr>");
        foreach (DataRow dr in dt.Rows)
        {
            strReport.Append("<tr class='reportData1' align='left'>");
            strReport.Append("<td>" + iSlno + "</td>");
            strReport.Append("<td>" + dr["ResearchDate"].ToString() + "</td>");
            // Only the exact value "I" shows International; any other value, including an empty
            // one or DBNull (which ToString gives as empty), shows National.
            if (dr["ResearchType"].ToString() == "I")
            {
                strReport.Append("<td>International</td>");
            }
            else
            {
                strReport.Append("<td>National</td>");
            }
            strReport.Append("<td>" + HttpUtility.HtmlEncode(dr["ResearchDescription"].ToString()) + "</td>");
            strReport.Append("</tr>");
            iSlno++;
        }
        strReport.Append("</table>");
        strReport.Append("</td></tr>");   

       

        // Closes the outer table and div opened at the top of the method.
        strReport.Append("</table>");
        strReport.Append("</div>");
        // The utility buttons carry client script that empties _divreport and calls ResizeIFrame.
        strReport.Append("</br>"+General.AppendUtilityButtons(true, "_divreport.innerHTML='';ResizeIFrame();"));
        return strReport.ToString();
    
    }
    [AjaxMethod]
    public string ShowAllDetails(int empId, string empCode, string empName, string deptName)
    {
      
        // Same layout as ShowPresentDetails with fewer sections: workshops, paper presentations,
        // then additional responsibilities.
        StringBuilder strReport = new StringBuilder();
        strReport.Append("<div id='tblReport' style='background-color:White'>");
        strReport.Append("<table width='100%' cellspacing='0' cellpadding='2'>");
        string strHeading = "ACADAMIC DETAILS OF " + HttpUtility.HtmlEncode(empName) + " (" + HttpUtility.HtmlEncode(deptName) + ")";
        strReport.Append("<tr><td>"+General.ReportHead(strHeading)+"</td></tr>");
        int iSlno = 1;
        DataTable dt = null;


        //Entering WorkShops
        objAdmin = new CAPAdminDAL();
        strReport.Append("<tr class='reportHeading2WithBackground'><td align='left'>WORK SHOPS</td></tr>");
        // The achievement and paper queries in this method are called without a year argument.
        dt = objAdmin.GetFacultyAchievements(empId);
        strReport.Append("<tr><td align='left'>");
        strReport.Append("<table width='100%' border='1' cellspacing='0' cellpadding='2'>");
        strReport.Append("<tr class='reportHeading2' align='left'>");
        strReport.Append("<td>Sl.No.</td>");
        strReport.Append("<td>Date</td>");
        strReport.Append("<td>Description</td>");
        strReport.Append("</tr>");
        foreach (DataRow dr in dt.Rows)
        {
            strReport.Append("<tr class='reportData1'>");
            strReport.Append("<td>" + iSlno + "</td>");
            strReport.Append("<td>" + dr["AchieveDate"].ToString() + "</td>");
            strReport.Append("<td>" + HttpUtility.HtmlEncode(dr["AchievementDescription"].ToString()) + "</td>");
            strReport.Append("</tr>");
            iSlno++;
        } 
        strReport.Append("</table>");
        strReport.Append("</td></tr>");
        strReport.Append("<tr><td>&nbsp;</td></tr>");

        dt = objAdmin.GetFacultyResearchPapers(empId);
        iSlno = 1;

        strReport.Append("<tr class='reportHeading2WithBackground'><td>PAPER PRESENTATIONS</td></tr>");
        strReport.Append("<tr><td align='left'>");
        strReport.Append("<table width='100%' cellspacing='1' border='1' cellpadding='2'>");
        strReport.Append("<tr class='reportHeading2' align='left'><td>Sl.No</td><td>Date</td><td>Type</td><td>Description</td></tr>");
        foreach(DataRow dr in dt.Rows)
        {
            strReport.Append("<tr class='reportData1' align='left'>");
            strReport.Append("<td>" + iSlno + "</td>");
            strReport.Append("<td>" + dr["ResearchDate"].ToString() + "</td>");
            if (dr["ResearchType"].ToString() == "I")
            {
                strReport.Append("<td>International</td>");
            }
            else
            {
                strReport.Append("<td>National</td>");
            }
            strReport.Append("<td>" + HttpUtility.HtmlEncode(dr["ResearchDescription"].ToString()) + "</td>");
            strReport.Append("</tr>");
            iSlno++;
        }
        strReport.Append("</table>");
        strReport.Append("</td></tr>");   
       
        strReport.Append("<tr><td>&nbsp;</td></tr>"); 
       
        //additionalwork responseibility
        objGen = new General();
        strReport.Append("<tr class='reportHeading2WithBackground'><td align='left'>ADDITIONAL RESPONSIBILITIES</td></tr>");
        strReport.Append("<tr><td align='left'>");
        strReport.Append(objGen.FillEmployeeAdditionalWork(empId));
        strReport.Append("</td></tr>");
       
        strReport.Append("</table>");
        strReport.Append("</div>");
        // Same close-report buttons as the other report.
        strReport.Append("</br>" + General.AppendUtilityButtons(true, "_divreport.innerHTML='';ResizeIFrame();"));
        return strReport.ToString();

    }
}
