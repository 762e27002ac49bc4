/*
 * Lists, saves and deletes conference records for the user whose id is held in session, as three
 * methods that client script calls through the Ajax library once Page_Load has registered the
 * page. Each method first reads Session["UserId"]; when there is no usable id it returns the
 * marker string SE instead of touching data, so callers must check for that before using the
 * result. FillFacultyConferences returns ready-made HTML whose buttons call client functions.
 * SaveFacultyConference and DeleteConference pass through the result strings from CAPAdminDAL and
 * General unchanged.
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

public partial class Academics_facultyconferences : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registration makes the methods marked AjaxMethod callable from client script; it runs on
        // every load, postbacks included.
        Utility.RegisterTypeForAjax(typeof(Academics_facultyconferences));
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string FillFacultyConferences(bool allowedit,bool allowdelete)
    {
        StringBuilder sb = new StringBuilder();
        // userid stays 0 when the session has no UserId, and the check below then sends back SE; a
        // non-numeric session value would make Convert.ToInt32 throw.
        int userid = 0;
        if (Session["UserId"] != null)
        {
            userid= Convert.ToInt32(Session["UserId"]);
        }
        if (userid > 0)
        {
            CAPAdminDAL objdal = new CAPAdminDAL();
            // A null table yields only the error span; a table with no rows yields just the Add
            // New button, with no grid.
            DataTable dt = objdal.GetFacultyConferences(userid);
            if (dt != null)
            {
                sb.Append("<table width='90%' cellpadding='2' cellspacing='0'>");
                // Passing null opens the dialog empty, while the edit icon below passes its own
                // element.
                sb.Append("<tr><td align='center'><input type='button' value='Add New' class='newbuttonStyle' onclick='onShowConferenceDialogClick(null)'/></td></tr>");
                sb.Append("</table>");
                if (dt.Rows.Count > 0)
                {
                    sb.Append("</br><table width='90%' cellpadding='2' cellspacing='0' class='popupTable' id='tblconferences'>");
                    sb.Append("<tr class='gvHeaderStyle'>");
                    sb.Append("<td align='center'>Sl.No</td>");
                    sb.Append("<td align='center'>Type</td>");
                    sb.Append("<td align='left'>Theme</td>");
                    sb.Append("<td align='center'>From Date</td>");
                    sb.Append("<td align='center'>To Date</td>");
                    sb.Append("<td align='left'>Organized By</td>");
                    sb.Append("<td align='left'>Venue</td>");
                    sb.Append("<td align='left'>Title</td>");
                    sb.Append("<td></td>");
                    sb.Append("<td></td>");
                    sb.Append("</tr>");
                    // slno is a display counter running 1, 2, 3… and is unrelated to serialno.
                    int slno = 1;
                    foreach (DataRow dr in dt.Rows)
                    {
                        // The row and several cells keep stored values in name attributes
                        // (serialno, type code, organizer and venue ids) beside the text shown, so
                        // they stay in the markup that the edit handler receives.
                        sb.Append("<tr name='" + dr["serialno"].ToString() + "'>");
                        sb.Append("<td align='center'>" + slno + "</td>");
                        // Only the code "I" displays as International; any other value, empty
                        // included, displays as National.
                        sb.Append("<td align='center' name='" + HttpUtility.HtmlEncode(dr["conferencetype"].ToString ()) + "'>" + (dr["conferencetype"].ToString() == "I" ? "International" : "National") + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["theme"].ToString()) + "</td>");
                        sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(dr["fdate"].ToString()) + "</td>");
                        sb.Append("<td align='center'>" + HttpUtility.HtmlEncode(dr["tdate"].ToString()) + "</td>");
                        sb.Append("<td align='left' name='" + HttpUtility.HtmlEncode(dr["organizedby"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["organization"].ToString()) + "</td>");
                        sb.Append("<td align='left' name='" + HttpUtility.HtmlEncode(dr["venue"].ToString()) + "'>" + HttpUtility.HtmlEncode(dr["venuename"].ToString()) + "</td>");
                        sb.Append("<td align='left'>" + HttpUtility.HtmlEncode(dr["title"].ToString()) + "</td>");
                        sb.Append("<td align='center'>");
                        if (allowedit)
                        {
                            sb.Append("<div class='editimage' onclick='onShowConferenceDialogClick(this)'></div>");
                        }
                        sb.Append("</td>");
                        sb.Append("<td align='center'>");
                        if (allowdelete)
                        {
                            sb.Append("<div class='deleteimage' onclick='onConferenceDeleteClick(" + dr["serialno"].ToString() + ")'></div>");
                        }
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        slno = slno + 1;
                    }
                    sb.Append("</table>");
                }
            }
            else
            {
                sb.Append("<span class='style24'>Error while getting data</span>");
            }
        }
        else
        {
            // Here SE replaces the whole HTML string.
            sb.Append("SE");
        }
        return sb.ToString();
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveFacultyConference(int serialno,string theme, string fromdate, string todate,int organizedby,string organization, int venueid,string venuename,string title,string conferencetype,string paperfilename,string certfilename)
    {
        CAPAdminDAL objdal = new CAPAdminDAL();
        int userid = 0;
        if (Session["UserId"] != null)
        {
            userid = Convert.ToInt32(Session["UserId"]);
        }
        string strResult = string.Empty;
        if (userid > 0)
        {
            // File names pair by index with folder names: both the paper file and the certificate
            // file go under "conferences".
            string[] arrFileNames = new string[2] {paperfilename, certfilename };
            string[] arrFolderNames = new string[2] { "conferences", "conferences" };
            fromdate = General.DateConversion(fromdate);
            todate= General.DateConversion(todate);
            // Char.Parse succeeds only when conferencetype is exactly one character; otherwise it
            // throws and nothing here catches it. The DAL result string is returned as is.
            strResult = objdal.InsertUpdateFacultyConference(serialno,userid,theme,fromdate, todate,organizedby, organization,venueid,venuename,title,Char.Parse(conferencetype),arrFileNames,arrFolderNames);
        }
        else
        {
            strResult = "SE";
        }
        return strResult;
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string DeleteConference(int serialno)
    {
        string strResult = string.Empty;
        if (Session["UserId"] != null)
        {
            CAPAdminDAL objdal = new CAPAdminDAL();
            // The serial number must appear among this session user's own conferences, found by
            // filtering the rows with "serialno=N"; otherwise nothing is deleted.
            if (objdal.GetFacultyConferences(Convert.ToInt32(Session["UserId"])).Select("serialno=" + serialno).Length == 0)
                return "No such conference";
            strResult= objdal.DeleteFacultyConference(serialno);
            // An empty string from the DAL counts as success; any other text is returned unchanged
            // and files are left alone.
            if (strResult == string.Empty)
            {
                // Files in "conferences" named with the prefix CN plus the serial number plus an
                // underscore are removed, e.g. serial 42 gives "CN42_". The underscore keeps that
                // prefix distinct from the one for 420. The result of this step becomes the return
                // value.
                strResult = General.DeleteFilesInFolder("conferences", "CN" + serialno + "_");
            }
        }
        else
        {
            strResult = "SE";
        }
        return strResult;
    }
}
