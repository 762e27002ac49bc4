/*
 * Lists the sessions held for a branch, semester, section and date as an HTML table, with a verify
 * checkbox, a remarks box and an Update button on each row, and saves one row's verification at a
 * time. The first load hooks the body's onload to _onBodyLoad. GetConductedSessions builds the
 * table. Each Update button passes itself and the row's SerialNo to the client _onUpdateClick, and
 * UpdateVerification sends the serial number, flag and remarks to CAPEmpDAL.
 */
using System;
using System.Data;
using System.Text;
using System.Web;

using Ajax;
using NsCAPDAL;

public partial class Academics_tpverify : System.Web.UI.Page
{
    CAPEmpDAL objEmp;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_tpverify));
        if (!IsPostBack)
        {
            System.Web.UI.HtmlControls.HtmlGenericControl body = (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            if (body != null)
            {
                body.Attributes.Add("onload", "_onBodyLoad()");
            }
        }
    }

    [Ajax.AjaxMethod()]
    public string GetConductedSessions(int branchId, int semesterId, int sectionId, string conductedOn)
    {
        StringBuilder sb = new StringBuilder();

        objEmp = new CAPEmpDAL();
        // conductedOn is passed to the data layer as the raw string, without parsing.
        DataTable dt = objEmp.GetConductedSessions(branchId,semesterId, sectionId, conductedOn);

        // A null table reports a database error, while an empty one reports that no sessions were
        // held.
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<table width='95%' class='popupTable' cellspacing='0' cellpadding='2'>");
                sb.Append("<tr class='gvHeaderStyle' align='left'><td align='center'>Sl.No</td><td>Subject</td><td>Faculty</td>" +
                    "<td>Session</td><td>Verify</td><td>Remarks</td><td>Updated</td></tr>");

                // Starts false, so rows 1, 3, 5 have no class and rows 2, 4, 6 get evenRow.
                bool _bAlt = false;
                int _iSno = 1;
                foreach (DataRow dr in dt.Rows)
                {
                    bool _verified = Convert.ToBoolean(dr["VerifiedByHOD"]);
                    
                    sb.Append("<tr align='left' " + ((_bAlt) ? "class='evenRow'" : "") + " align='left'>");
                    sb.Append("<td align='center' align='center'>" + _iSno + "</td>");
                    sb.Append("<td>" + Encode(dr["SubjectName"]) + "</td>");
                    sb.Append("<td>" + Encode(dr["EmployeeName"]) + "</td>");
                    sb.Append("<td>" + dr["SessionId"].ToString() + "</td>");
                    sb.Append("<td><input type='checkbox' " + (_verified ? "checked='checked'" : "") + " /></td>");
                    // Stored remarks are encoded because they sit inside a single-quoted value
                    // attribute, and input is capped at 100 characters.
                    sb.Append("<td><input type='text' value='" + Encode(dr["Remarks"]) + "' maxlength='100'></td>");
                    sb.Append("<td><input type='button' value='Update' class='buttonStyle' " +
                        "onclick='_onUpdateClick(this," + dr["SerialNo"].ToString() + ")'></td>");
                    sb.Append("</tr>");

                    _iSno++;
                    _bAlt = !_bAlt;
                }
                sb.Append("</table>");
            }
            else
                sb.Append("<span class='style24'>No sessions are conducted</span>");
        }
        else
            sb.Append("<span class='style24'>Sorry, database error</span>");

        return sb.ToString();
    }

    private static string Encode(object value)
    {
        return HttpUtility.HtmlEncode(Convert.ToString(value)).Replace("'", "&#39;");
    }

    [Ajax.AjaxMethod()]
    public string UpdateVerification(int serialNo, bool verify, string remarks)
    {
        objEmp = new CAPEmpDAL();
        return objEmp.UpdateSubjectSessionVerified(serialNo, verify, remarks);
    }
}
