/*
 * Shows an academic calendar for staff, or a student's own calendar. Page_Load sends users with no
 * UserCode in session back to the default page. Users with no DepartmentId get the student
 * calendar HTML from General and nothing else. Other users get the Ajax registration, a visible
 * calendar area and a course list whose change event runs client script. The browser then calls
 * ShowAcademicCalender through Ajax, which turns the semester and calendar tables for a course
 * into HTML.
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
using NsCAPDAL;

public partial class Academics_AcademicCalenderReport : System.Web.UI.Page
{

    protected void Page_Load(object sender, EventArgs e)
    {
        // Clears any earlier error text on every load, including postbacks.
        lblErr.Text = "";
        if (Session["UserCode"] != null)
        {
            CAPAdminDAL objDal = new CAPAdminDAL();
            // The early return below skips the Ajax registration and the course binding, so these
            // users only see the pre-rendered student calendar.
            if (Session["DepartmentId"] == null)
            {
                General objGen = new General();
                divstudent.InnerHtml = objGen.ShowStudentAcadamicCalender(Session["UserCode"].ToString());
                return;
            }
            // Registration is what lets client script call the [Ajax.AjaxMethod] members of this
            // page, and it happens only on the staff path.
            Ajax.Utility.RegisterTypeForAjax(typeof(Academics_AcademicCalenderReport));
            
            divCalendar.Style.Add("display", "block");

            ddlCourse.DataTextField = "CourseName";
            ddlCourse.DataValueField = "CourseId";
            DataTable dt = objDal.GetCourses(false).Tables[0];
            // The placeholder row takes CourseId 0, and inserting it at index 0 makes it the first
            // dropdown item.
            DataRow dr = dt.NewRow();
            dr["CourseId"] = 0;
            dr["CourseName"] = "-Select-";
            dt.Rows.InsertAt(dr, 0);
            ddlCourse.DataSource = dt;
            ddlCourse.DataBind();


            // A course change is handled in the browser rather than by a postback.
            ddlCourse.Attributes.Add("onchange", "showCalender()");

        }
        else
        {
            Response.Redirect(@"..\default.aspx");
        }

    }


    [Ajax.AjaxMethod()]
    public string ShowAcademicCalender(int CourseId)
    {
        StringBuilder strTable = new StringBuilder();

        CAPAdminDAL objDal = new CAPAdminDAL();

        DataSet ds = objDal.GetAcademicCalender(CourseId, -1);

        
        if (ds != null)
        {
            // Output is built only when exactly two tables come back and the second has rows; in
            // every other case the method returns an empty string.
            if (ds.Tables.Count == 2)
            {
                DataTable dtSem = ds.Tables[0];
                DataTable dtCalendar = ds.Tables[1];

                if (dtCalendar.Rows.Count > 0)
                {
                    strTable.Append("<table width='100%' class='popupTable' id='tblCalendar'>");
                    strTable.Append("<tr class='gvHeaderStyle'><td style='width:50%;' align='left'>Semester</td><td align='left'>Calendar</td></tr>");

                    int semId;
                    DataRow[] drs;
                    foreach (DataRow dr in dtSem.Rows)
                    {

                        // The id is read as a 16-bit value, so an id outside the Int16 range
                        // throws OverflowException.
                        semId = Convert.ToInt16(dr["SemesterId"]);

                        strTable.Append("<tr>");
                        strTable.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["SemesterName"].ToString()) + "</td>");
                        strTable.Append("<td align='left'><table cellpadding='2' cellspacing='0' width='100%'>");

                        // Filters the calendar rows in memory by semester; a semester with no
                        // entries still gets a row, with an empty nested table.
                        drs = dtCalendar.Select("SemesterId=" + semId);
                        foreach (DataRow dr1 in drs)
                        {
                            strTable.Append("<tr><td>" + dr1["StartDate"].ToString() + "</td><td>To</td><td>" + dr1["EndDate"].ToString() + "</td><td align='left'>" + HttpUtility.HtmlEncode(dr1["InstructionDescription"].ToString()) + "</td></tr>");
                        }

                        strTable.Append("</table></td>");

                        strTable.Append("</tr>");
                    }
                    strTable.Append("</table>");
                }
            }
        }

        return strTable.ToString();
    }

}
