/*
 * Lists the students matching one roll number so some of them can be selected, then sends the
 * selection back to be stored. Page_Load registers the class's Ajax methods and makes the master
 * page's body run the client function _onBodyLoad on load. The browser calls getTcIssueDetails
 * with a roll number and gets back HTML: either a checkbox table of the matching rows or a "no
 * data" message. It then calls SaveTcIssueDetails with a roll-number string and gets back whatever
 * string the data layer returns. Both methods create their own data-access object, so calls share
 * no state.
 */
using System;
using System.Text;
using System.Data;
using System.Web;
using System.Web.Profile;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using NsCAPDAL;

public partial class Academics_TCIssueDetails : System.Web.UI.Page
{
    #region Declarations

    /// <summary>
    /// Each Ajax method assigns a new instance here, so nothing carries over from one call to the
    /// next.
    /// </summary>
    CAPAdminDAL objAdmin;

    #endregion

    #region Events

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_TCIssueDetails));
        // The master page must have a control with id MasterBody; if it doesn't, body is null and
        // the next line throws.
        HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
        body.Attributes.Add("onload", "_onBodyLoad()");
    }

    #endregion 

    #region Ajax Methods

    [AjaxMethod]
    public string getTcIssueDetails(string RollNo)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dt = objAdmin.GetStudentsTcIssueDetails(RollNo);
        int count = 0;
        // A null table leaves count at 0, so a failed query shows the same "no data" message as an
        // empty result.
        if (dt != null)
        {
            count = dt.Rows.Count;
        }
        if (count > 0)
        {
            sb.Append("<table id='tblStudent' width='85%' cellpadding='2' cellspacing='0' class='popupTable'>");
            sb.Append("<tr align='left' class='gvHeaderStyle'>");
            // A hidden first column in every row holds StudentId, which puts the checkboxes at
            // column index 1, the index passed to both click handlers.
            sb.Append("<td style='display:none'></td>");
            sb.Append("<td style='width:10%'><input type='checkbox' id='chkAll' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudent',1,this)\"/>All</td>");
            sb.Append("<td style='width:20%'>Roll No</td>");
            sb.Append("<td style='width:20%'>TC Date</td>");
            sb.Append("<td style='width:20%'>Date Of Leaving</td>");
            sb.Append("<td style='width:20%'>Appl. For TC Date</td>");
            sb.Append("<td>Name</td>");
            sb.Append("</tr>");
            for (int i = 0; i < count; i++)
            {
                DataRow dr = dt.Rows[i];

                sb.Append("<tr align='left'>");
                sb.Append("<td style='display:none'>" + dr["StudentId"].ToString() + "</td>");
                // Row checkboxes get the ids chk0, chk1 and so on, and all start checked, so
                // saving without changes covers every listed row.
                sb.Append("<td><input type='checkbox' id='chk" + i.ToString() + "' checked='checked' onclick=\"OnClickRowCheckBox('tblStudent',1)\"/></td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(dr["RollNo"].ToString()) + "</td>");
                sb.Append("<td>" + dr["TCDate"].ToString() + "</td>");
                sb.Append("<td>" + dr["DateOfLeaving"].ToString() + "</td>");
                sb.Append("<td>" + dr["AppForTCDate"].ToString() + "</td>");
                sb.Append("<td>" + HttpUtility.HtmlEncode(dr["StudentName"].ToString()) + "</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
            // The Save button is only written when at least one row exists.
            sb.Append("<br><div><input type='button' id='btnGo' value='Save' class='buttonStyle' onclick='_onSaveClick()' /></div>");
        }
        else
        {
            sb.Append("<span class='style24'>Sorry! No data found.</span>");
        }
        return sb.ToString();
    }


    [AjaxMethod]
    public string SaveTcIssueDetails(string strRollNos)
    {
        objAdmin = new CAPAdminDAL();
        return objAdmin.InsertTCIssueDetails(strRollNos);
    }

    #endregion
}
