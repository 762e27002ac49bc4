/*
 * Serves a project search that client script calls through the Ajax library and that returns an
 * HTML fragment. Page_Load registers the page so script can call ShowSearchResults. That method
 * runs CAPAdminDAL.ProjectSearch with the search word and the session's user code. It returns a
 * results table, a "No data found" span, or the single letter "E" when no user is in session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;


public partial class Academics_projectsearch : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        // Registering on each load makes the Ajax client proxy for this page's Ajax methods
        // available to the rendered page.
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_projectsearch));
    }

    /// <summary>
    /// Session access is requested so the method can read the user code.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string ShowSearchResults(string SearchWord)
    {
        System.Text.StringBuilder soHtml = new System.Text.StringBuilder();
        if (Session["UserCode"] != null)
        {
            CAPAdminDAL dblayer = new CAPAdminDAL();
            DataTable dtStudentProjects = dblayer.ProjectSearch(SearchWord,Session["userCode"].ToString());
            if (dtStudentProjects != null && dtStudentProjects.Rows.Count > 0)
            {
                
                soHtml.Append("<table width='100%' class='popupTable' cellspacing='0'>");
                soHtml.Append("<tr class='gvHeaderStyle'><td style='width:5%'>Sl.No</td><td style='width:75%'>Title</td><td style='width:10%'>Batch</td><td>Abstract</td></tr>");
                // Serial numbers count from 1 in row order, so the third result shows 3.
                int slNo = 1;
                foreach (DataRow drRow in dtStudentProjects.Rows)
                {
                    soHtml.Append("<tr>");
                    soHtml.Append("<td>" + slNo + "</td>");
                    soHtml.Append("<td>" + HttpUtility.HtmlEncode(drRow["ProjectName"].ToString()) + "</td>");
                    soHtml.Append("<td>" + drRow["Batch"].ToString() + "</td>");
                    soHtml.Append("<td>");
                    // A download link appears only when an extension is stored. ProjectId 12 with
                    // ".doc" links to abstract_12.doc.
                    if (drRow["AbstractFileExt"] != System.DBNull.Value)
                    {
                        soHtml.Append("<a title='download' target='_blank' href='../ProjectAbstracts/abstract_" + drRow["ProjectId"].ToString() + drRow["AbstractFileExt"].ToString()+"'/>"
                                       + "<img border='0' src='../Images/_worddoc.jpg'></img></a>");
                    }
                    soHtml.Append("</td>");
                    soHtml.Append("</tr>");
                    slNo++;
                }
                soHtml.Append("</table>");
            }
            else
            {
                soHtml.Append("<span class='style24'>No data found !</span>");
            }
        }
        else
        {
            // "E" is a short marker the caller can tell apart from any HTML result.
            soHtml.Append("E");
        }
        return soHtml.ToString();
    }
}
