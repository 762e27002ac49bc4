/*
 * Records extra class periods through Ajax calls from client script. Page_Load registers the page
 * and AjaxGeneral for Ajax and points the course, branch and semester selectors at one client
 * handler. FillSubjects and FillBatches return HTML built by General. SaveExtraClassWorkDetails
 * and DeleteExtraClassWork pass the request to CAPAdminDAL and return its string.
 * ShowSearchDetails lists the saved records as a table whose edit and delete cells call client
 * functions with each record's serial number.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;
using System.Text;
using System.Data;

public partial class Academics_extraclasses : System.Web.UI.Page
{
    #region Declarations

    CAPAdminDAL objAdmin;

    /// <summary>
    /// Data access helper; the load handler does nothing with it.
    /// </summary>
    db_operations dataaccess = new db_operations();

    #endregion 

    #region Events


    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_extraclasses));
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));

        if (!IsPostBack)
        {
            HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }

            // All three selectors call the same client _fillSubjects function, so any change
            // refreshes the subject list.
            CourseBranchSemester1.CourseMethods = "_fillSubjects()";
            CourseBranchSemester1.BranchMethods = "_fillSubjects()";
            CourseBranchSemester1.SemesterMethods = "_fillSubjects()";
        }
    }

    /// <summary>
    /// The HTML comes from General.ShowSubjects, with "_onChangeSubject()" passed in as the client
    /// handler.
    /// </summary>
    [AjaxMethod]
    public string FillSubjects(int courseId, int branchId, int semesterId)
    {
        General gn = new General();
        return gn.ShowSubjects(courseId, branchId, semesterId, true, "_onChangeSubject()", true);
    }

    [AjaxMethod]
    public string SaveExtraClassWorkDetails(int serialNo, string classOn, int sectionId, int subjectId, int noOfPeriods, int batchId, int noOfBatches)
    {
        objAdmin = new CAPAdminDAL();
        // The date string goes through General.DateConversion before it reaches
        // SaveExtraClassWork.
        classOn = General.DateConversion(classOn);
        return objAdmin.SaveExtraClassWork(serialNo, classOn, sectionId, subjectId, noOfPeriods, batchId, noOfBatches);
    }

    [AjaxMethod]
    public string ShowSearchDetails(int courseId, int branchId, int semesterId, int section, string classOn)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetExtraClassWorks(courseId, branchId, semesterId, section, classOn);
        // A null table gives the database error message, while an empty one gives "No data found".
        if (dt!=null)
        {
            if (dt.Rows.Count!=0)
            {
                sb.Append("<table width='100%' class='popupTable' cellpadding='2' cellspacing='0' id='tblDetails'>");
                sb.Append("<tr align='left' class='gvHeaderStyle'>");
                sb.Append("<td>Sl.No</td>");
                sb.Append("<td align='left'>Subject</td>");
                sb.Append("<td>Batch</td>");
                sb.Append("<td>No.Of.Periods</td>");
                sb.Append("<td>Edit</td>");
                sb.Append("<td>Delete</td>");
                sb.Append("</tr>");
                int i = 1;
                int serialNo;
                short batchId;
                foreach (DataRow dr in dt.Rows)
                {
                    serialNo = Convert.ToInt32(dr["SerialNo"]);
                    batchId = 0;
                    // A NULL BatchId becomes 0, which is shown as "All".
                    if (dr["BatchId"] != DBNull.Value)
                    {
                        batchId = Convert.ToInt16(dr["BatchId"]);
                    }

                    sb.Append("<tr align='left' title='" + serialNo + "'>");
                    sb.Append("<td>" + i + "</td>");
                    sb.Append("<td align='left'>" + dr["SubjectName"].ToString() + "</td>");
                    // A batchId of 2 shows "Batch-2"; 0 shows "All".
                    sb.Append("<td>" + (batchId == 0 ? "All" : "Batch-"+batchId) + "</td>");
                    sb.Append("<td>" + dr["NoOfPeriods"].ToString() + "</td>");
                    // Passes serial number, subject id, period count and batch id to the client
                    // for editing; the row title also holds the serial number.
                    sb.Append("<td><div class='editimage' onclick='_onSelectClick(" + serialNo + "," + dr["SubjectId"].ToString() + "," + dr["NoOfPeriods"].ToString() + "," + batchId + ")'></div></td>");
                    // The delete call passes the serial number and the row's display number i.
                    sb.Append("<td><div class='deleteimage' onclick='_onDeleteClick(" + serialNo + "," + i + ")'></div></td>");
                    sb.Append("</tr>");
                    i++;
                }
                sb.Append("</table>");
            }
            else
            {
                sb.Append("No data found ");
            }
        }
        else
        {
            sb.Append("Sorry, database error !");
        }

        return sb.ToString();
    }

    [AjaxMethod]
    public string DeleteExtraClassWork(int serialNo)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.DeleteExtraClassWork(serialNo);
    }

    [AjaxMethod]
    public string FillBatches(int courseId, int branchId, int semesterId, int section)
    {
        General gn = new General();
        // The HTML comes from General.ShowBatches, with "All" passed in as its last argument.
        return gn.ShowBatches(courseId, branchId, semesterId, section,"All");
    }

    #endregion
}
