/*
 * Produces, on an Ajax request, an HTML report of the extra classes held on a given day.
 * ShowReport passes the date text to GetExtraClassWorkReport and renders one table row per
 * returned row, with a heading from General.ReportHead and buttons from
 * General.AppendUtilityButtons. If the DAL returns null the result is an empty string; if it
 * returns no rows the result is a short message.
 */
using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using Ajax; 

public partial class Academics_rptextraclass : System.Web.UI.Page
{
    #region Declarations

    CAPAdminDAL objAdmin;

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_rptextraclass));
    }

    [Ajax.AjaxMethod]
    public string ShowReport(string classesOn)
    {
        StringBuilder sb = new StringBuilder();

        CAPAdminDAL objAdmin = new CAPAdminDAL();

        DataTable dt = objAdmin.GetExtraClassWorkReport(classesOn);
        if (dt != null)
        {
            if (dt.Rows.Count > 0)
            {
                sb.Append("<div id='tblReport' style='background-color:White'>");
                // classesOn is HTML-encoded before it goes into the heading, and the same is done
                // in the no-rows message.
                sb.Append(General.ReportHead("EXTRA CLASSES ON " + HttpUtility.HtmlEncode(classesOn)));

                int _serialNo = 1;

                sb.Append("<table width='95%' cellspacing='0' cellpadding='2' border='1'>");
                sb.Append("<tr class='reportHeading2WithBackground'>");
                sb.Append("<td class='headcellBorder' align='center'>Sl.No</td>");
                sb.Append("<td class='headcellBorder' align='left'>Course Semeste, Branch</td>");
                sb.Append("<td class='headcellBorder' align='center'>Batch</td>");
                sb.Append("<td class='headcellBorder' align='left'>Subject</td>");
                sb.Append("<td class='headcellBorder' align='center'>No.Periods</td>");
                sb.Append("</tr>");

                string csbs, branch;
                foreach (DataRow dr in dt.Rows)
                {
                    // SectionId is converted to Int16 for General.GetSectionName. For example, a
                    // branch CSE gives "CSE (Section-" plus the section name plus ")".
                    branch = dr["Branch"].ToString() + " (Section-" + General.GetSectionName((Int16)Convert.ToInt16(dr["SectionId"])) + ")";

                    csbs = dr["CourseName"].ToString() + ", " + dr["SemesterName"].ToString() + " " + branch;

                    sb.Append("<tr >");
                    sb.Append("<td align='center' class='cellBorder'>" + _serialNo + "</td>");
                    sb.Append("<td align='left' class='cellBorder'>" + csbs + "</td>");
                    // A null BatchId shows as All; a BatchId of 3 shows as Batch-3.
                    sb.Append("<td align='left' class='cellBorder'>" + (dr["BatchId"] == System.DBNull.Value ? "All" : "Batch-" + dr["BatchId"].ToString()) + "</td>");
                    sb.Append("<td>" + dr["SubjectName"].ToString() + "</td>");
                    // Each row counts as one period, and rows are not grouped, so two periods of
                    // the same subject appear as two rows.
                    sb.Append("<td>1</td>");
                    sb.Append("</tr>");
                    _serialNo++;
                }
                sb.Append("</table>");
                sb.Append("</div>");
                sb.Append("<br/>" + General.AppendUtilityButtons(true, ""));
            }
            else
                sb.Append("<span class='style24'>No extra classes on " + HttpUtility.HtmlEncode(classesOn) + "</span>");
        }
        return sb.ToString();
    }
}
