/*
 * Serves a counselling-comments screen through Ajax calls, each of which returns an HTML fragment
 * for the browser to insert. On the client, the calls run as a chain: departments, then staff,
 * then students, then the comments table, with each select's onchange calling the next client
 * function. The table's edit, delete and Add New controls lead back into InsertUpdateComments and
 * deleteComments. Every method that reads Session["UserId"] replies with a plain session-expired
 * sentence instead of markup when that key is missing, so the client must cope with a non-HTML
 * reply.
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

public partial class Academics_PostCounsellingComments : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // This registers the client proxies for every AjaxMethod below. It runs on every request,
        // postbacks included, so the proxies are always emitted.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_PostCounsellingComments));
        if (!IsPostBack)
        {
            HtmlGenericControl body1;
            body1 = (HtmlGenericControl)Master.FindControl("MasterBody");

            // If the master page has no MasterBody control, the onload hook is skipped instead of
            // throwing.
            if (body1 != null)
                body1.Attributes.Add("onload", "_onBodyLoad()");
        }
    }
    #region AJaxmethods
    [Ajax.AjaxMethod]
    public String FillDepartments()
    {
        StringBuilder strBuilder = new StringBuilder();

        CAPAdminDAL objAdminDal = new CAPAdminDAL();
        DataTable dtDepartment = objAdminDal.GetDepartments(0);

        // The id ddlDepartments and the handler fillEmployees must match the page script that
        // reads this select and reacts to its change.
        strBuilder.Append("<select onchange='fillEmployees()' id='ddlDepartments'>");
        foreach (DataRow dr in dtDepartment.Rows)
        {
            strBuilder.Append("<option value='" + dr["DepartmentId"].ToString() + "'  >");
            strBuilder.Append(dr["DepartmentName"].ToString());
            strBuilder.Append("</option>");
        }

        strBuilder.Append("</select>");
        return strBuilder.ToString();

    }

    [Ajax.AjaxMethod]
    public String FillEmployees(int DeptId)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        StringBuilder strBuilder = new StringBuilder();
        // The char 'T' is passed to GetEmployeeList alongside the department id. The rows must
        // carry EmployeeId, EmployeeName and EmployeeCode.
        DataTable dtEmployee = objEmp.GetEmployeeList(DeptId, 'T');

        strBuilder.Append("<select onchange='fillStudents()' id='ddlStaff'>");
        foreach (DataRow dr in dtEmployee.Rows)
        {
            strBuilder.Append("<option value='" + dr["EmployeeId"].ToString() + "'  >");

            // Name and code are encoded as one string, so a name A&B with code 7 appears as
            // A&amp;B [ 7  ] in the option text.
            strBuilder.Append(HttpUtility.HtmlEncode(dr["EmployeeName"].ToString() + " [ " + dr["EmployeeCode"].ToString() + "  ] "));

            strBuilder.Append("</option>");
        }

        strBuilder.Append("</select>");
        return strBuilder.ToString();

    }

    /// <summary>
    /// Read access makes Session available to this call. The students listed come from the
    /// logged-in user's id, not from the option chosen in ddlStaff.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public String FillStudents()
    {
        StringBuilder strBuilder = new StringBuilder();
        if (Session["UserId"] != null)
        {
            CAPAdminDAL objDal = new CAPAdminDAL();
            String strMessage = "";
            DataTable dtStudents = objDal.getCounsellingStudentsByEmployee(Convert.ToInt32(Session["UserId"].ToString()), ref strMessage);

            strBuilder.Append("<select onchange='getCounsellingComments()' id='ddlStudents'>");



            // A null or empty table still yields a valid select with one option of value 0.
            // getCounsellingComments answers that value with the assign-students message, because
            // it only queries when StdId > 0.
            if (dtStudents != null && dtStudents.Rows.Count > 0)
            {

                foreach (DataRow dr in dtStudents.Rows)
                {
                    strBuilder.Append("<option value='" + dr["StudentId"].ToString() + "'  >");
                    strBuilder.Append(HttpUtility.HtmlEncode(dr["SName"].ToString()));
                    strBuilder.Append("</option>");
                }
            }
            else
            {
                strBuilder.Append("<option value='0' >- no students -</option>");
            }


            strBuilder.Append("</select>");

        }
        else
        {
            strBuilder.Append("Your sesson has been expired. Please login again.");
        }

        return strBuilder.ToString();
    }

    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public String getCounsellingComments(int StdId)
    {
        CAPAdminDAL objDal = new CAPAdminDAL();

        StringBuilder strBuilder = new StringBuilder();

        if (Session["UserId"] != null)
        {
            String strMessage = "";
            // Convert.ToInt32 throws if the stored session value is not numeric text.
            int StaffId = Convert.ToInt32(Session["UserId"].ToString());

            if (StdId > 0)
            {
                DataTable dtComments = objDal.getCounsellingComments(StaffId, StdId, ref strMessage);

                strBuilder.Append("<table id='tblCounsellingComments' class='popupTable' width='100%'>");
                strBuilder.Append("<tr class='gvHeaderStyle'>");
                strBuilder.Append("<td>Staff Query</td>");
                strBuilder.Append("<td>Student Response</td>");
                strBuilder.Append("<td>Comment Date</td>");

                strBuilder.Append("<td></td>");
                strBuilder.Append("<td></td>");
                strBuilder.Append("</tr>");




                if (dtComments != null && dtComments.Rows.Count > 0)
                {
                    // slNo is the 1-based display position, counted separately from the record key
                    // slno.
                    int slNo = 1;
                    foreach (DataRow dr in dtComments.Rows)
                    {

                        strBuilder.Append("<tr class='gvRowStyle'>");
                        strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["StaffComments"].ToString()) + "</td>");
                        strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["StdComments"].ToString()) + "</td>");
                        strBuilder.Append("<td>" + HttpUtility.HtmlEncode(dr["StaffComDate"].ToString()) + "</td>");
                        // Edit receives both the position and the key, so the third row calls
                        // _OnEditClick(3, key). Delete receives only the key.
                        strBuilder.Append("<td><div onclick='_OnEditClick(" + slNo + "," + dr["slno"].ToString() + ")' class='editimage'  ></div></td>");
                        strBuilder.Append("<td><div onclick='_OnDeleteClick(" + dr["slno"].ToString() + ")'  class='deleteimage' ></div></td>");
                        strBuilder.Append("</tr>");
                        slNo++;
                    }
                }
                else
                {
                    strBuilder.Append("<tr>");
                    // colspan 5 spans the five header cells written above.
                    strBuilder.Append("<td colspan='5'>Sorry! no data found.</td>");
                    strBuilder.Append("</tr>");

                }

                strBuilder.Append("</table>");


                // Add New is written for any student id above 0, even when the student has no
                // comments yet.
                strBuilder.Append("<table><tr><td><input type='button' value='Add New' onclick='showCommentsPopup()' class='buttonStyle' ></td></tr></table>");

            }
            else
            {
                strBuilder.Append("<table id='tblCounsellingComments' class='popupTable' width='100%'>");
                strBuilder.Append("<tr><td> Please Assign students first.</td></tr>");
                strBuilder.Append("</table>");
            }
        }
        else
        {
            strBuilder.Append("Your sesson has been expired. Please login again.");
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Add and edit share this call. The outcome is decided by the data layer's
    /// InsertUpdateComments, whose result string is returned unchanged with the session user as
    /// staff.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public String InsertUpdateComments(int CommentId,
               int StudentId, String Comments, String stdRespon, String CommentDate)
    {
        StringBuilder strBuilder = new StringBuilder();

        if (Session["UserId"] != null)
        {
            CAPAdminDAL objAdmin = new CAPAdminDAL();
            int StaffId = Convert.ToInt32(Session["UserId"].ToString());

            // CommentDate is converted by General.DateConversion before storage, so the client
            // must send a format that helper accepts.
            String strDate = General.DateConversion(CommentDate);

            String strResult = objAdmin.InsertUpdateComments(CommentId, StudentId, StaffId, Comments, stdRespon, strDate);

            strBuilder.Append(strResult);
        }
        else
        {
            strBuilder.Append("Your sesson has been expired. Please login again.");
        }

        return strBuilder.ToString();
    }

    /// <summary>
    /// Read access is enough because the session is only read, to pass the current user along with
    /// the comment id to DeleteComments.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.Read)]
    public String deleteComments(int CommentId)
    {
        if (Session["UserId"] == null)
            return "Your sesson has been expired. Please login again.";
        CAPAdminDAL objDal = new CAPAdminDAL();

        string strResult = objDal.DeleteComments(CommentId, Convert.ToInt32(Session["UserId"].ToString()));

        return strResult;

    }
    #endregion

    

}
