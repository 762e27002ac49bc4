/*
 * Lets a user map, for students of a chosen course, branch and semester, each regular subject to a
 * substitute subject, and save that mapping. FillStudentsAndSubjects reads subjects, students and
 * existing mappings in one data set. It returns an HTML grid with a row per student and a
 * drop-down per regular subject, plus Save or Update and Cancel buttons. The grid keeps ids in
 * name attributes: batch on the table, student on rows, subject on header cells, and saved
 * substitute on data cells. SaveSubstitueSubjects takes parallel arrays of student, regular and
 * substitute subject ids and hands the DAL a delete statement for the class together with a table
 * of new rows.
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
using Ajax;
using NsCAPDAL;
public partial class Academics_setsubstitutesubject : System.Web.UI.Page
{
    #region Properties

    private CAPAdminDAL objdal;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration exposes the Ajax methods to client script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_setsubstitutesubject));
       
    }

    [AjaxMethod]
    public string FillStudentsAndSubjects(int courseid, int branchid, int semesterid)
    {

        
        StringBuilder strData = new StringBuilder();
        objdal = new CAPAdminDAL();

        DataSet ds = objdal.GetStudentsForSubjectSubstitute(courseid, branchid, semesterid);
        // Three tables are needed, in the order subjects, students, saved mappings; anything less
        // returns the error message.
        if (ds != null && ds.Tables.Count > 2)
        {
            
            DataTable dtsubjects = ds.Tables[0];
            DataTable dtstudents = ds.Tables[1];
            DataTable dtalreadysaved = ds.Tables[2];
            // Subjects with regulation 'SS' are the substitute choices; all others become grid
            // columns.
            DataRow[] drsubjects = dtsubjects.Select("regulation<>'SS'");
            DataRow[] drss = dtsubjects.Select("regulation='SS'");
            // The checks run in the order students, regular subjects, substitute subjects, and the
            // first empty one decides which message is returned.
            if (dtstudents.Rows.Count > 0)
            {
                if (drsubjects.Length > 0)
                {
                    if (drss.Length > 0)
                    {
                       
                       
                        StringBuilder strSubstituteSubjects = new StringBuilder();
                        // The drop-down markup is built once and repeated in every cell; its first
                        // option has value 0 and text -Select-.
                        strSubstituteSubjects.Append("<select><option value='0'>-Select-</option>");
                        foreach (DataRow dr in drss)
                        {
                            strSubstituteSubjects.Append("<option value='" + dr["subjectid"].ToString() + "'>" + dr["shortform"].ToString() + "</option>");
                        }
                        strSubstituteSubjects.Append("</select>");

                        strData.Append("<div style='width:1000px;overflow-x:scroll'>");

                        // Only the first student row's batch is written as the table's name
                        // attribute.
                        strData.Append("<table width='80%' id='tblstudents' cellpadding='2' cellspacing='0' class='popupTable' name='" + dtstudents.Rows[0]["acadamicbatch"].ToString() + "'>");
                        strData.Append("<tr class='gvHeaderStyle'>");
                        strData.Append("<td>Sl.No</td>");
                        strData.Append("<td align='left'>Roll.No</td>");
                        strData.Append("<td align='left'>Student Name</td>");
                        
                        foreach (DataRow dr in drsubjects)
                        {
                            strData.Append("<td name='"+dr["subjectid"]+"'>"+dr["shortform"]+"</td>");
                        }
                        strData.Append("</tr>");
                        int icount = 1;
                        bool isupdated = false;
                        foreach (DataRow studentdr in dtstudents.Rows)
                        {
                            strData.Append("<tr name='" + studentdr["studentid"].ToString() + "'>");
                            strData.Append("<td>" + icount + "</td>");
                            strData.Append("<td align='left'>"+studentdr["rollno"].ToString()+"</td>");
                            strData.Append("<td align='left'>" + studentdr["studentname"].ToString() + "</td>");
                            foreach (DataRow dr in drsubjects)
                            {
                                // Looks up a saved mapping for this student and regular subject;
                                // the first match's substitute id goes into the cell's name
                                // attribute, otherwise 0. The select itself carries no selected
                                // option.
                                DataRow[] drStudentSub= dtalreadysaved.Select("studentid=" + studentdr["studentid"].ToString() + " and regulationsubject=" + dr["subjectid"].ToString());
                                strData.Append("<td name='");
                                if (drStudentSub.Length > 0)
                                {
                                    strData.Append(drStudentSub[0]["substitutesubject"].ToString());
                                    // A single saved mapping anywhere in the grid switches the
                                    // button label from Save to Update.
                                    isupdated = true;
                                }
                                else
                                {
                                    strData.Append("0");
                                }
                                strData.Append("'>" + strSubstituteSubjects.ToString() + "</td>");
                                
                            }
                            strData.Append("</tr>");
                            icount++;
                          
                        }
                        strData.Append("</table></div><br/>");
                        strData.Append("<div style='float:left'><input type='button' value='" + (isupdated==false?"Save":"Update") + "' class='buttonStyle' onclick='onSubstituteSubjectSaveClick(this)'/></div>");
                        strData.Append("<div style='float:left;width:5px'></div>");
                        strData.Append("<div style='float:left'><input type='button' value='Cancel' class='buttonStyle' onclick=\"$('#divstudents').html('');ResizeIFrame();\"/></div>");

                        
                       
                    }
                    else
                    {
                        strData.Append("<span class='style24'>No substitute subjects</span>");
                    }
                    
                }
                else
                {
                    strData.Append("<span class='style24'>No subjects </span>");
                }
            }
            else
            {
                strData.Append("<span class='style24'>No detained students </span>");
            }
            
        }
        else
        {
            strData.Append("<span class='style24'>Error while getting data </span>");
        }
        return strData.ToString();

    }

    [AjaxMethod]
    public string SaveSubstitueSubjects(int acadamicbatch, int[] arrstudentid, int[] arrregularsibject, int[] arrsubstitutesubject, int courseid, int branchid, int semesterid)
    {
        DataTable dt = new DataTable();
        // The delete text targets substitute rows of every student in tblrollnumbers for this
        // course, branch and semester whose semester row has this batch; it is passed to the DAL
        // along with the new rows.
        string strdeletequery = "delete from tblsubstitutesubjects where studentid in(select studentid from tblrollnumbers t1 inner join tblsemesters t2 on t1.semesterid=t2.semesterid where cid=" + courseid + " and branchid=" + branchid + " and t1.semesterid=" + semesterid + " and t2.batch=" + acadamicbatch + ")";
        objdal = new CAPAdminDAL();
        
        // semesterid must fit a byte, and the subject and batch ids must fit an Int16, or
        // assigning them to the row fails.
        dt.Columns.Add("studentid", typeof(Int32));
        dt.Columns.Add("semesterid", typeof(byte));
        dt.Columns.Add("regulationsubject", typeof(Int16));
        dt.Columns.Add("substitutesubject", typeof(Int16));
        dt.Columns.Add("acadamicbatch", typeof(Int16));

        // The three arrays are read by the same index, so the subject arrays must be at least as
        // long as arrstudentid; entries with a student id of 0 or less are skipped.
        for (int i = 0; i < arrstudentid.Length; i++)
        {
            if (arrstudentid[i] > 0)
            {
                DataRow dr = dt.NewRow();
                dr["studentid"] = arrstudentid[i];
                dr["semesterid"] = semesterid;
                dr["regulationsubject"] = arrregularsibject[i];
                dr["substitutesubject"] = arrsubstitutesubject[i];
                dr["acadamicbatch"] = acadamicbatch;
                dt.Rows.Add(dr);
            }
        }
        // Returns whatever string the DAL produces for the save.
        return objdal.SaveStudentsSubstituteSubjects(strdeletequery, dt);
       
    }
}
