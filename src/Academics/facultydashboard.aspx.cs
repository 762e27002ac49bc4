/*
 * Backs a faculty dashboard whose client script fetches data through two Ajax methods, each
 * answering "SE" when the session lacks LevelId or UserId. GetStudentsAttendance gathers the
 * logged-in employee's subjects and joins them with the previous day's dashboard data. It adds the
 * leave history and returns everything as one JSON object keyed by table name. GetToDayClasses
 * returns the schedule string General builds for the employee for today's date in Indian time.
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
using Ajax;
using NsCAPDAL;
using Newtonsoft;
using Newtonsoft.Json;

public partial class Academics_facultydashboard : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration makes the two Ajax methods callable from the page.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_facultydashboard));
        
    }
    /// <summary>
    /// ReadWrite session access is requested so the method can read the Session values it checks.
    /// </summary>
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string GetStudentsAttendance()
    {
        
        if (Session["LevelId"] != null && Session["UserId"] != null)
        {
            string strErrmsg = "";
            CAPEmpDAL objEmp = new CAPEmpDAL();
            
            DataSet dsJsonData = new DataSet();
            // The session UserId is the employee id used by every query below.
            int iLogEmpId = Convert.ToInt32(Session["UserId"]);

            DataTable dtJsonTable = null;
            DataTable dtSubjects;
            DataTable dtLeaveHistory;

            dtSubjects = objEmp.GetEmployeeSubjects(iLogEmpId, ref strErrmsg);
            // Attendance, assignments and achievements are added only when the subjects load with
            // no error message and at least one row; otherwise the JSON holds just the leave
            // history.
            if (strErrmsg == "" && dtSubjects.Rows.Count > 0)
            {
                CAPAdminDAL oAdmin = new CAPAdminDAL();
                // The absentee date is yesterday in Indian time, formatted by
                // General.IndianDateFormat; the same string is stored on every students row as
                // absenteeson.
                string strAbsenteesDate = General.IndianDateFormat(General.ConvertUTCTimeToIndianTime().AddDays(-1));
                DataSet dsAttendance = oAdmin.GetFacultyDashBoardData(iLogEmpId,strAbsenteesDate);
                if (dsAttendance != null && dsAttendance.Tables.Count >= 2)
                {

                    DataTable dtAttendance = dsAttendance.Tables[0];
                    DataTable dtAssignments = dsAttendance.Tables[1];

                    DataTable dtStudents = new DataTable();
                    dtStudents.TableName = "students";
                    dtStudents.Columns.Add("subjectname", typeof(string));
                    dtStudents.Columns.Add("noofstudents", typeof(Int16));
                    dtStudents.Columns.Add("noofabsentees", typeof(Int16));
                    dtStudents.Columns.Add("absenteeson", typeof(string));
                    dtStudents.Columns.Add("intimesessions", typeof(Int16));
                    dtStudents.Columns.Add("leadingsessions", typeof(Int16));
                    dtStudents.Columns.Add("laggingsessions", typeof(Int16));
                    General objg = new General();

                    foreach(DataRow drSub in dtSubjects.Rows)
                    {
                        Int32 iNoOfStudents = 0;
                        // subjectvalue holds fields separated by '~'; only the first one, the
                        // subject id, is used.
                        string[] strArrSubjectValue = drSub["subjectvalue"].ToString().Split('~');
                        Int16 iSubjectid = Convert.ToInt16(strArrSubjectValue[0]);
                        // The call is made for its out value: the number of students for this
                        // subject and section.
                        objg.ShowClassSubjectAtendance(0, 0, -1, Convert.ToInt16(drSub["sectionname"]), iSubjectid,"","",false,false,"","","","",false, out iNoOfStudents);
                        // Only the first matching row is used; when none matches, the absentee and
                        // session columns of the new row stay DBNull.
                        DataRow[] drStudentAttendance = dtAttendance.Select("subjectid=" + iSubjectid + " and sectionname=" + drSub["sectionname"].ToString());

                        DataRow drSubjectAttendance = dtStudents.NewRow();
                        // Label example: shortform "DS", yearcode "II", branch "CSE" gives "DS: II
                        // CSE- " followed by the section character General returns.
                        drSubjectAttendance["subjectname"] = drSub["shortform"].ToString() + ": " + drSub["yearcode"].ToString() + " " + drSub["branch"].ToString() + "- " + General.GetSectionCharacter(Convert.ToInt16( drSub["sectionname"]));
                        drSubjectAttendance["noofstudents"] = iNoOfStudents;

                        if (drStudentAttendance.Length > 0)
                        {
                            drSubjectAttendance["noofabsentees"] = drStudentAttendance[0]["noofabsentees"];
                            drSubjectAttendance["intimesessions"] = drStudentAttendance[0]["intimesessions"];
                            drSubjectAttendance["leadingsessions"] = drStudentAttendance[0]["leadingsessions"];
                            drSubjectAttendance["laggingsessions"] = drStudentAttendance[0]["laggingsessions"];
                        }
                        drSubjectAttendance["absenteeson"] = strAbsenteesDate;
                        dtStudents.Rows.Add(drSubjectAttendance);

                        DataRow[] drAssignments = dtAssignments.Select("subjectid=" + iSubjectid + " and sectionid=" + drSub["sectionname"].ToString());
                        if (drAssignments.Length > 0)
                        {
                            // The matching assignment row's subjectname is overwritten with the
                            // same label plus its internal type in parentheses; this filter
                            // matches on sectionid, the attendance one on sectionname.
                            drAssignments[0]["subjectname"] = drSub["shortform"].ToString() + ": " + drSub["yearcode"].ToString() + " " + drSub["branch"].ToString() + "- " + General.GetSectionCharacter(Convert.ToInt16(drSub["sectionname"])) + "(" + drAssignments[0]["internaltype"].ToString() +")";
                        }
                    }
                    // Commits the in-place edits to the assignment rows before the table is
                    // copied.
                    dtAssignments.AcceptChanges();
                    dsJsonData.Tables.Add(dtStudents);

                    // A DataTable can belong to only one DataSet, so tables taken from other sets
                    // are copied before being added under new names.
                    dtJsonTable = dtAssignments.Copy();
                    dtJsonTable.TableName = "assignments";
                    dsJsonData.Tables.Add(dtJsonTable);
                    
                    //faculty achievements

                    dtJsonTable = dsAttendance.Tables[2].Copy();
                    dtJsonTable.TableName = "achievements";
                    dsJsonData.Tables.Add(dtJsonTable);
                    
                }
            }

            dtLeaveHistory = objEmp.GetEmployeeLeaveHistory(iLogEmpId);
            dtJsonTable = dtLeaveHistory.Copy();
            dtJsonTable.TableName = "leavehistory";
            dsJsonData.Tables.Add(dtJsonTable);

            // Json.NET writes the DataSet as an object whose property names are the table names:
            // students, assignments, achievements and leavehistory.
            return JsonConvert.SerializeObject(dsJsonData, Formatting.Indented);

        }
        else
        {
            return "SE";
        }
    }
    [AjaxMethod(HttpSessionStateRequirement.ReadWrite)]
    public string GetToDayClasses()
    {
        if (Session["LevelId"] != null && Session["UserId"] != null)
        {
            General objGen = new General();
            // Today's date in Indian time is passed as dd-MMM-yyyy text.
            return objGen.GenerateEmployeeSchedule(Convert.ToInt32(Session["UserId"]), General.ConvertUTCTimeToIndianTime().ToString("dd-MMM-yyyy"),false);
        }
        else
        {
            return "SE";
        }
    }
}
