/*
 * Lists the students of one course, branch, semester and section for promotion as HTML, and
 * promotes the students the client posts back, both through Ajax methods on this page. Page_Load
 * registers the class for Ajax calls and, on first load, attaches a client onload script to the
 * master page body. GetStudentsList returns table markup in which each row carries a checkbox and
 * a hidden cell holding the student id and, in its title, the detained-by code. StudentsPromotion
 * calls the data layer once with true and once with false, and between the two calls
 * SavePreviousAttendance copies per-section attendance totals into the table the first call names.
 * The dalAdmin field is assigned by each Ajax method and then used by SavePreviousAttendance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using NsCAPDAL;

public partial class Promotions : System.Web.UI.Page
{
    /// <summary>
    /// Data access helper for this page; the load handler does nothing with it.
    /// </summary>
    db_operations dataaccess = new db_operations();

    /// <summary>
    /// Assigned at the start of each Ajax method; SavePreviousAttendance relies on
    /// StudentsPromotion having set it first.
    /// </summary>
    private CAPAdminDAL dalAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        // Runs on every request, postbacks included, so the methods marked AjaxMethod stay
        // callable from client script.
        Ajax.Utility.RegisterTypeForAjax(typeof(Promotions));
        if (!IsPostBack)
        {
            // If the master page has no MasterBody control, the cast yields null and the next line
            // throws.
            HtmlGenericControl bodyMaster = (HtmlGenericControl)Master.FindControl("MasterBody");
            bodyMaster.Attributes.Add("onload", "OnPromotionaOnLoad();");
        }
    }

    [Ajax.AjaxMethod()]
    public string GetStudentsList(int CourseId, int BranchId, int SemesterId, int Section,string Course,string BranchCode,string SemesterName)
    {
         dalAdmin = new CAPAdminDAL();
         DataTable dtSemesters = dalAdmin.getSemesters(CourseId);
         // Finds the selected semester's row so its accyear can seed the read-only year box below.
         DataRow[] drSemesters = dtSemesters.Select("semesterid=" + SemesterId);
         DataTable dtPromotions = dalAdmin.GetStudentsForPromotions(CourseId, BranchId, SemesterId, Section);
        System.Text.StringBuilder soHtml = new System.Text.StringBuilder();

        soHtml.Append("<table width='90%'>");
        // The year box shows the matched semester's accyear, or else the text of
        // General.AcadamicYear before its first hyphen when no semester row matched.
        soHtml.Append("<tr><td align='right' style='width:50%' class='style24'><b>" + HttpUtility.HtmlEncode(SemesterName) + " Studied In Acadamic Year</b></td><td align='left'><input type='text' value='" + (drSemesters.Length > 0 ? drSemesters[0]["accyear"].ToString() : General.AcadamicYear.Split('-')[0]) + "' id='txtaccyear' maxlength='4' onkeypress='validate(event)' style='width:100px;text-align:center' disabled='disabled'/></td></tr>");
        soHtml.Append("<tr><td align='center' colspan='2'><input type='checkbox' id='chkCheck' checked='checked'/>Check for students in next semester/year</td></tr>");
        soHtml.Append("</table>");
        soHtml.Append("<table width='90%' cellspacing='1' cellpadding='1' id='tblStudents' class='popupTable'>");
        soHtml.Append("<tr align='left' class='gvHeaderStyle'><td>S.No</td>");
        soHtml.Append("<td><input type='checkbox' onclick=\"OnClickHeaderCheckBox('tblStudents',1,this)\"/></td>");
        soHtml.Append("<td style='display:none'></td><td>Roll No</td><td >Student Name</td><td></td></tr>");
        int slNo = 1;
        foreach (DataRow drRow in dtPromotions.Rows)
        {
            // A null DetainedBy leaves '-'; any other value must convert to a single character, or
            // Convert.ToChar throws.
            Char detainedBy = '-';
            if (drRow["DetainedBy"] != System.DBNull.Value)
            {
                detainedBy = Convert.ToChar(drRow["DetainedBy"]);
            }
            soHtml.Append("<tr align='left'><td>" + slNo + "</td>");
            // Checkbox ids follow row order, chk1, chk2 and so on, because slNo starts at 1 and
            // rises by one per row.
            soHtml.Append("<td><input type='checkbox' onclick=\"OnClickRowCheckBox('tblStudents',1)\" id='chk" + slNo + "'");
            String RemarksElement = "<span class='spanLink'  title='" + HttpUtility.HtmlAttributeEncode(drRow["Remarks"].ToString()) + "'>Remarks</span>";
            // Students already marked "P" start checked and get no Remarks link; the others show
            // their remarks as the link's hover text.
            if (drRow["PromoteStatus"].ToString() == "P")
            {
                soHtml.Append(" checked='checked'");
                RemarksElement = "";
            }
            soHtml.Append("/></td>" +
                            "<td>" + HttpUtility.HtmlEncode(drRow["RollNo"].ToString()) + "</td>");
            soHtml.Append("<td>" + HttpUtility.HtmlEncode(drRow["StudentName"].ToString()) + "</td>" +
                        "<td>" + RemarksElement + "</td>");
            // The last, hidden cell keeps the detained-by code in its title and the StudentId as
            // its text.
            soHtml.Append("<td style='display:none' title='" + detainedBy + "'>" + drRow["StudentId"].ToString() + "</td></tr>");
            slNo++;
        }
        soHtml.Append("<tr><td colspan='6'>&nbsp;</td></tr>" +
                 "<tr><td align='center' colspan='5'><input type='button' id='btnSave' value='Promote' onclick='OnPromotionClick()' class='buttonStyle'/>" +
                 "&nbsp;<input type='button' id='btnCancel' value='Cancel' onclick='OnPromotionCancelClick()' class='buttonStyle'/></td></tr>");
        soHtml.Append("</table>");

        return soHtml.ToString();
    }

    [Ajax.AjaxMethod()]
    public string StudentsPromotion(int CourseId, int SemesterId, int BranchId, int Section, int[] arrId,string[] arrStatus,bool isCheckForStudents,int acadamicyear)
    {
        dalAdmin = new CAPAdminDAL();
        DataTable dtStudentsPromotions = new DataTable();
        // Create data table columns
        dtStudentsPromotions.Columns.Add("StudentId", Type.GetType("System.Int32"));
        dtStudentsPromotions.Columns.Add("DetainedBy", Type.GetType("System.Char"));
        // Index 0 of both arrays is never read, and arrStatus must have at least as many items as
        // arrId or the loop goes out of range.
        for (int i = 1; i < arrId.Length; i++)
        {
            DataRow drStudent = dtStudentsPromotions.NewRow();
            drStudent["StudentId"] = arrId[i];
            drStudent["DetainedBy"] = arrStatus[i];
            dtStudentsPromotions.Rows.Add(drStudent);
        }
        String PreviousAttendanceTable = "";
        int NoOfSections = 1;
        // The first call passes true and fills PreviousAttendanceTable and NoOfSections through
        // ref; an empty result string means success.
        string Result = dalAdmin.StudentsPromotion(CourseId, SemesterId, BranchId, Section, dtStudentsPromotions,true, ref PreviousAttendanceTable, ref NoOfSections,isCheckForStudents,acadamicyear);
        if (Result == "")
        {
            if (PreviousAttendanceTable != "")
            {
                // Attendance is copied only when the first call named a table to hold it.
                Result = SavePreviousAttendance(CourseId, BranchId, SemesterId, PreviousAttendanceTable, NoOfSections);
            }
            if (Result == "")
            {
                // The second call, with false, runs only if the first call and the attendance copy
                // both returned an empty string.
                Result = dalAdmin.StudentsPromotion(CourseId, SemesterId, BranchId, Section, dtStudentsPromotions,false, ref PreviousAttendanceTable, ref NoOfSections,isCheckForStudents,acadamicyear);
            }
        }

        return Result;
    }

    /// <summary>
    /// Builds one row per student and subject with held and attended counts, section by section
    /// from 1 to NoOfSections, and saves it to TableName. It returns an empty string on success, or
    /// an error message for the first section that fails, which stops the later sections. With
    /// NoOfSections at 0 the loop does not run and it returns an empty string.
    /// </summary>
    private string SavePreviousAttendance(int CourseId, int BranchId, int SemesterId,String TableName,int NoOfSections)
    {
        String ExceptionStatus = "";
        for (int SectionNo = 1; SectionNo <= NoOfSections; SectionNo++)
        {
            DataSet dsPrevClassAttendance = dalAdmin.GetClassAttendance(CourseId, BranchId, SemesterId, SectionNo, "", "");
            // A null data set, or one with fewer tables, ends the method with an error for this
            // section.
            if (dsPrevClassAttendance != null && dsPrevClassAttendance.Tables.Count >= 4)
            {
                DataTable dtClassHeld = dsPrevClassAttendance.Tables[0];
                DataTable dtLabClassHeld = dsPrevClassAttendance.Tables[1];
                DataTable dtClassAttended = dsPrevClassAttendance.Tables[2];
                DataTable dtStudents = dsPrevClassAttendance.Tables[3];
                DataTable dtStudentAttendance = dsPrevClassAttendance.Tables[4];
                DataTable dtSubjectsOffered = dsPrevClassAttendance.Tables[5];
                DataTable dtElectives = dsPrevClassAttendance.Tables[6];
                System.Text.StringBuilder soSqlCreateTables = new System.Text.StringBuilder();
                // The batch creates the target table when it does not exist; otherwise it deletes
                // this section's students, so running it again replaces their rows instead of
                // adding copies.
                soSqlCreateTables.Append("If Not Exists(Select [Id] From Sysobjects Where [Name]='" + TableName + "' And [xtype]='U')  begin ");
                soSqlCreateTables.Append("Create Table " + TableName + "(StudentId Int not null,subjectid smallint not null,classesheld varchar(3) not null,classesattend varchar(3) not null");
                soSqlCreateTables.Append(") end else delete from " + TableName + " Where StudentId In(Select StudentId From tblRollNumbers Where CId=" + CourseId);
                soSqlCreateTables.Append(" And BranchId=" + BranchId + " And SemesterId=" + SemesterId + " And SectionId=" + SectionNo + ")");
                DataTable dtStudentAttendanceSummary;
                dtStudentAttendanceSummary = new DataTable();
                dtStudentAttendanceSummary.Columns.Add("StudentId", typeof(int));
                dtStudentAttendanceSummary.Columns.Add("subjectid", typeof(short));
                dtStudentAttendanceSummary.Columns.Add("classesheld", typeof(short));
                dtStudentAttendanceSummary.Columns.Add("classesattend", typeof(short));
                foreach (DataRow drStudent in dtStudents.Rows)
                {
                    int StudentId = Convert.ToInt32(drStudent["StudentId"]);
                    //For Held
                    foreach (DataRow drSubject in dtClassHeld.Rows)
                    {
                        int classesheld = 0;
                        int classesattended = 0;
                        int subjectId = Convert.ToInt16(drSubject["SubjectId"]);
                        char SubjectType = Convert.ToChar(drSubject["SubjectType"]);
                        bool Status = true;
                        // A 'Z' subject counts only when a matching electiveid row exists;
                        // otherwise Status stays false, both counts remain 0 and no row is added.
                        if (SubjectType == 'Z')
                        {
                            DataRow[] drElective = dtElectives.Select("electiveid=" + drSubject["subjectid"].ToString());
                            if (drElective.Length == 0)
                            {
                                Status = false;
                            }
                        }
                        if (Status)
                        {
                            // The held count comes first from the per-student table; only when
                            // that has no row does it fall back to dtLabClassHeld.
                            DataRow[] drclassHeld = dtClassAttended.Select("StudentId=" + StudentId + " And SubjectId=" + subjectId);
                            if (drclassHeld.Length == 0)
                            {
                                //Theory No Attendance
                                if (SubjectType != 'L')
                                {
                                    // Check Without Batch
                                    drclassHeld = dtLabClassHeld.Select("SubjectId=" + subjectId);
                                }
                                else
                                {
                                    // 'L' subjects match the student's BatchId or batch 0; other
                                    // subjects match on subject alone.
                                    drclassHeld = dtLabClassHeld.Select("SubjectId=" + subjectId + " And (Batch=" + drStudent["BatchId"].ToString()+" or batch=0)");
                                }
                            }
                            if (drclassHeld.Length > 0)
                            {
                                // Only the first matching row is read, and a DBNull count leaves
                                // the value at 0.
                                if (drclassHeld[0]["HeldCount"] != System.DBNull.Value)
                                {
                                    classesheld = Convert.ToInt16(drclassHeld[0]["HeldCount"]);
                                }
                            }
                            DataRow[] drClassAttend = dtStudentAttendance.Select("StudentId=" + StudentId + " And SubjectId=" + subjectId);
                            if (drClassAttend.Length > 0)
                            {
                                if (drClassAttend[0]["AttendCount"] != System.DBNull.Value)
                                {
                                    classesattended = Convert.ToInt16(drClassAttend[0]["AttendCount"]);
                                }
                            }
                        }
                        // Rows are kept only when classes were held: held 10 and attended 0 gives
                        // a row of 10 and 0, while held 0 is skipped whatever the attended count.
                        if (classesheld > 0)
                        {
                            DataRow drRow = dtStudentAttendanceSummary.NewRow();
                            drRow["StudentId"] = StudentId;
                            drRow["subjectid"] = subjectId;
                            drRow["classesheld"] = classesheld;
                            drRow["classesattend"] = classesattended;
                            dtStudentAttendanceSummary.Rows.Add(drRow);
                        }
                    }
                }
                // A section with no rows is skipped without saving; a save error returns at once
                // with ":Section-" and the section number added.
                if (dtStudentAttendanceSummary.Rows.Count > 0)
                {
                    ExceptionStatus = dalAdmin.SaveStudentsPreviousAttendance(TableName, dtStudentAttendanceSummary, soSqlCreateTables.ToString());
                    if (ExceptionStatus != string.Empty)
                    {
                        return ExceptionStatus + ":Section-" + SectionNo;
                    }
                }
            }
            else
            {
                return "Sorry,error when save section-" + SectionNo + " attendance";
            }
        }
        // Reached only when every section succeeded, so this is the last empty status.
        return ExceptionStatus;
    }

}
