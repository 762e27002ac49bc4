/*
 * Supports choosing a course, then a semester and branch, and ticking which elective subjects each
 * student takes. The first load binds the course list and wires the client handlers. After that
 * the browser calls the Ajax methods, which return HTML fragments or a save result instead of
 * posting back. FillSemesters fills the two dropdowns, ShowStudentElectives builds the
 * student-by-subject checkbox grid, and SaveStudentElectives turns the ticked ids into a
 * StudentId/ElectiveId table for CAPAdminDAL. Each method assigns objAdmin itself before using it,
 * and Encode wraps the text values placed into markup.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

using Ajax;
using NsCAPDAL;

public partial class Academics_stuspecializations : System.Web.UI.Page
{
    /// <summary>
    /// Set only on the first load and again inside each Ajax method; a page instance lives for one
    /// request, so the value is not carried between calls.
    /// </summary>
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, System.EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_stuspecializations));

       if (!IsPostBack)
       {
           objAdmin = new CAPAdminDAL();

            try
            {
                // The master page's body tag is optional; when no MasterBody control exists, the
                // onload hook is simply skipped.
                System.Web.UI.HtmlControls.HtmlGenericControl body = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
                if (body != null)
                {
                    body.Attributes.Add("onload", "_onBodyLoad()");
                }
                // Only the first table of the returned set is bound; it must have CourseName and
                // CourseId columns.
                DataTable dt = objAdmin.GetCourses(false).Tables[0];
                ddlCourse.DataTextField = "CourseName";
                ddlCourse.DataValueField = "CourseId";
                ddlCourse.DataSource = dt;
                ddlCourse.DataBind();
                ddlCourse.Attributes.Add("onchange", "_fillSemesters()");

            }
            catch (Exception ex)
            {
                // A failure while loading or binding courses shows up as a label message and does
                // not stop the page from rendering.
                lblError.Text = "Error : " + ex.Message;
            }
        }
    }

    [Ajax.AjaxMethod()]
    public string[] FillSemesters(int courseId)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder branches = new StringBuilder();
        StringBuilder semesters = new StringBuilder();
        
        DataSet ds = objAdmin.GetBranches(courseId);
        DataTable dtBranches = ds.Tables[0];
        DataTable dtSemesters = ds.Tables[1];

        semesters.Append("<select id='ddlSemester' onchange='_showStudents()'>");
        // The -1 placeholder value marks "nothing chosen", because real ids come from the
        // SemesterId column.
        semesters.Append("<option value='-1'>-Select-</option>");
        foreach (DataRow dr in dtSemesters.Rows)
            semesters.Append("<option value='" + dr["SemesterId"].ToString() + "' title='" + Encode(dr["Batch"]) + "'>"
                + Encode(dr["SemesterName"]) + "</option>");
        semesters.Append("</select>");
        
        // When the course has no branches, element [1] stays an empty string rather than an empty
        // select.
        if (dtBranches.Rows.Count > 0)
        {
            branches.Append("<select id='ddlBranch' onchange='_showStudents()'><option value='-1'>-Select Branch-</option>");
            foreach (DataRow dr in dtBranches.Rows)
                branches.Append("<option value='" + dr["BranchId"].ToString() + "'>"
                    + Encode(dr["BranchName"]) + "</option>");
            branches.Append("</select>");
        }
        string[] arr = { semesters.ToString(), branches.ToString() };
        return arr;
    }

    /// <summary>
    /// HtmlEncode leaves apostrophes as they are, and every attribute here is single-quoted, so '
    /// is turned into &amp;#39;. Without that, a name such as O'Neil would end the attribute early.
    /// Convert.ToString turns null and DBNull into an empty string.
    /// </summary>
    private static string Encode(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }
    [Ajax.AjaxMethod()]
    public string ShowStudentElectives(int batch,int SemesterId,int courseId,int branchId)
    {
        StringBuilder sbData = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.GetStudentsElectives(courseId, batch,branchId, SemesterId);
        // A null set reports a database error. With data, "no students" is checked before "no
        // electives".
        if (ds != null)
        {
            DataTable dtElectives = ds.Tables[0];
            DataTable dtStuds = ds.Tables[1];
            DataTable dtStudSel = ds.Tables[2];
            DataTable dtDetails = ds.Tables[3];

            if (dtStuds.Rows.Count > 0)
            {
                if (dtElectives.Rows.Count > 0)
                {
                    sbData.Append("<div style='width:1000px;overflow-x:scroll'>");
                    sbData.Append("<table width='95%' id='tblStudents' class='popupTable' cellspacing='0' cellpadding='2'>");
                    sbData.Append("<tr class='gvHeaderStyle'>");
                    sbData.Append("<td align='left'>Sl.No</td>");
                    sbData.Append("<td align='left'>Roll.No</td>");
                    sbData.Append("<td align='left'>Student Name</td>");
                    DataRow[] drs = null;
                    // Holds each elective's subject rows at the same index as the elective's row
                    // in dtElectives. The second header and every student row walk dtElectives in
                    // that order and reuse these arrays, so the indexes must stay aligned.
                    DataRow[][] drsBranches = new DataRow[dtElectives.Rows.Count][];
                    int i = 0;
                    foreach (DataRow dr in dtElectives.Rows)
                    {
                        drsBranches[i] = dtDetails.Select("electiveid=" + dr["electiveid"].ToString());
                        // The elective header spans its subjects. For example, 3 subject rows give
                        // colspan='3', while 1 subject row adds no colspan.
                        sbData.Append("<td " + (drsBranches[i].Length > 1 ? "colspan='" + drsBranches[i].Length.ToString() + "'" : string.Empty) + " >" + Encode(dr["ElectiveArea"]) + "</td>");
                        i++;
                    }
                    sbData.Append("</tr>");
                    sbData.Append("<tr class='gvHeaderStyle'>");
                    sbData.Append("<td></td><td></td><td></td>");
                    i = 0;
                    foreach (DataRow dr in dtElectives.Rows)
                    {
                        foreach (DataRow drBranch in drsBranches[i])
                        {
                            sbData.Append("<td >");
                            sbData.Append(Encode(drBranch["shortform"]));
                            sbData.Append("<br/><input type='checkbox' id='" + drBranch["subjectid"].ToString() + "' onclick='onEHeadCBClick(this)'/>");
                            sbData.Append("</td>");
                        }
                        i++;
                    }
                    sbData.Append("</tr>");
                    // i is reused as the 1-based serial number shown in the first column.
                    i = 1;
                    foreach (DataRow drStu in dtStuds.Rows)
                    {
                        // Reset for each student so every row starts the same. The colour flips
                        // after each elective group: for electives A, B, C the groups are
                        // lightorange, lightpurple, lightorange.
                        string color = "lightorange";
                        sbData.Append("<tr name='" + drStu["studentid"].ToString() + "' title='" + Encode(drStu["rollno"]) + ", " + Encode(drStu["studentname"]) + "'>");
                        sbData.Append("<td >" + (i).ToString() + "</td>");
                        sbData.Append("<td align='left' >" + Encode(drStu["RollNo"]) + "</td>");
                        sbData.Append("<td align='left'>" + Encode(drStu["StudentName"]) + "</td>");
                        DataRow[] drSel = dtStudSel.Select("StudentId=" + drStu["StudentId"].ToString());
                        
                            int j = 0;
                            foreach (DataRow drElective in dtElectives.Rows)
                            {
                                foreach (DataRow drBranch in drsBranches[j])
                                {
                                    // Stored selections are matched by putting the subject id into
                                    // the electiveid column. A box is ticked when a row such as
                                    // studentid=12 and electiveid=40 exists for subject 40.
                                    drs = dtStudSel.Select("studentid=" + drStu["studentid"].ToString()+" and electiveid="+drBranch["subjectid"].ToString());
                                    sbData.Append("<td class='" + color + "'>");
                                    // The checkbox name is the subject id, so the same name
                                    // repeats down the column for every student.
                                    sbData.Append("<input type='checkbox' name='" + drBranch["subjectid"].ToString() + "' " + (drs.Length > 0 ? "checked='checked'" : string.Empty) + "/></td>");
                                }
                                j++;
                                color = (color == "lightorange" ? "lightpurple" : "lightorange");
                            }
                        

                        
                        i++;
                        sbData.Append("</tr>");
                    }

                    //table
                    sbData.Append("</table>");
                    sbData.Append("</br><input type='button' value='Save' class='buttonStyle' onclick='_saveStudentsElectives()'/>&nbsp;");
                    sbData.Append("<input type='button' value='Cancel' class='buttonStyle' onclick='_onCancelClick()' />");
                    sbData.Append("</div>");
                }
                else
                    sbData.Append("<span class='style24'>No electives to this batch, please set !</span>");
            }
            else
                sbData.Append("<span class='style24'>No students !</span>");
        }
        else
            sbData.Append("<span class='style24'>Sorry, database error !</span>");
        return sbData.ToString();
    }

    [Ajax.AjaxMethod()]
    public string SaveStudentElectives_Old(int SemesterId, string[] _arrIds, int[] _arrElectives,int NoOfElectives, int branchid)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("StudentId", System.Type.GetType("System.Int32"));
        dt.Columns.Add("ElectiveId", System.Type.GetType("System.Byte"));

        for (int i = _arrIds.Length, j = 0; j < i; j++)
        {
            DataRow dr = dt.NewRow();
            dr["StudentId"] = _arrIds[j];
            dr["ElectiveId"] = _arrElectives[j];
            dt.Rows.Add(dr);
        }

        objAdmin = new CAPAdminDAL();
        return objAdmin.SaveStudentsElectives(branchid, SemesterId, dt);
    }

    [Ajax.AjaxMethod()]
    public string SaveStudentElectives(int SemesterId, int[] _arrIds, string[] _arrElectives, int branchid)
    {
        DataTable dt = new DataTable();
        dt.Columns.Add("StudentId", typeof(System.Int32));
        dt.Columns.Add("ElectiveId", typeof(System.Int16));

        for (int i = _arrIds.Length, j = 0; j < i; j++)
        {
            string[] arr = _arrElectives[j].TrimEnd(',').Split(',');//remove last , then split
            for(int k=0;k<arr.Length;k++)
            {
                if(arr[k]!="0")
                {
                    DataRow dr = dt.NewRow();
                    dr["StudentId"] = _arrIds[j];
                    // The string id is converted by the DataTable into the Int16 column when it is
                    // assigned.
                    dr["ElectiveId"] = arr[k];
                    dt.Rows.Add(dr);
                }
            }
        }

        objAdmin = new CAPAdminDAL();
        // The data layer's result string goes back to the browser unchanged.
        return objAdmin.SaveStudentsElectives(branchid, SemesterId, dt);
    }
}
