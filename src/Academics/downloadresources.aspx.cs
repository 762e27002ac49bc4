/*
 * Lists downloadable resources for the signed-in user and streams a chosen resource file.
 * Page_Load registers the page for Ajax on every request. On first load it sets the master body's
 * onload to OnLoad() when that control exists, and fills the resource type list with "-All-" as
 * value "0". getResources reads the user id from session and queries by type and keyword. It
 * returns an HTML table of numbered titles, each linking to a file under ../resources/.
 * DownloadFile writes a file from that folder directly into the response, and on failure returns
 * the exception message instead.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using System.Text;
using System.IO;

using NsCAPDAL;
using Ajax;

public partial class Academics_downloadresources : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Ajax.Utility.RegisterTypeForAjax(typeof(Academics_downloadresources));
        if (!IsPostBack)
        {
            System.Web.UI.HtmlControls.HtmlGenericControl Body =
            (System.Web.UI.HtmlControls.HtmlGenericControl)Master.FindControl("MasterBody");
            if (Body != null)
            {
                Body.Attributes.Add("onload", "OnLoad()");
            }
            General objgen = new General();
            objgen.FillResourceTypes(ddlResType, "0", "-All-", "");        
        
        }
    }

    /// <summary>
    /// The method reads Session["UserId"]; if that entry is null, ToString throws, and int.Parse
    /// throws if the value is not a number.
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string getResources(string Keyword,int ResourceType)
    {
        StringBuilder strTable=new StringBuilder();
        CAPAdminDAL objAdDAL = new CAPAdminDAL();
        DataTable dtable = objAdDAL.getResources(int.Parse(Session["UserId"].ToString()),ResourceType,Keyword);
        // The header row is always written, so an empty or null result still returns a table: the
        // header plus one "no data" row.
        strTable.Append("<table width='100%' border='0' id='TblEmpLeaves' cellspacing='0' cellpadding='2' class='popupTable'>");
        strTable.Append("<tr align='left' class='gvHeaderStyle'>");
        strTable.Append("<td>Sl.No</td>");
        strTable.Append("<td>Title</td>");
        strTable.Append("<td></td>");
        strTable.Append("</tr>");
        if (dtable != null && dtable.Rows.Count > 0)
            {
                // Serial numbers count from 1 in row order, e.g. the third row shows "3.".
                int SlNo = 1;
                foreach (DataRow dr in dtable.Rows)
                {
                    strTable.Append("<tr align='left'>");
                    strTable.Append("<td>" + SlNo.ToString() + ".</td>");
                    strTable.Append("<td>" + HttpUtility.HtmlEncode(dr["resourcetitle"].ToString()) + "</td>");


                    // The stored file name is title, underscore, id, then the FileName column,
                    // which is compared as an extension below. Example: title "Notes", id 7,
                    // FileName ".pdf" gives "Notes_7.pdf".
                    string resname = dr["resourcetitle"].ToString() + "_" + dr["resourceid"].ToString() + dr["FileName"].ToString();

                    // The PDF icon is the default; only an exact ".doc" match, case-insensitive,
                    // switches to the Word icon, so ".docx" still shows the PDF icon.
                    string link_Image = "<img src='../Images/pdficon.jpg' border='0'>";

                    if (dr["filename"].ToString().ToLower() == ".doc")
                    {
                        link_Image = "<img src='../Images/docicon.gif' border='0'>";
                    }

                    // Attribute encoding keeps quotes or angle brackets in a title from ending the
                    // href value early.
                    strTable.Append("<td style='white-space:nowrap'><a href='../resources/" + HttpUtility.HtmlAttributeEncode(resname) + "' target='_blank'>"+ link_Image +"</a></td>");

                    strTable.Append("</tr>");
                    SlNo++;
                }
            }
            else
            {
                strTable.Append("<tr><td colspan='3'>");
                strTable.Append("<span class='subMainHead'>Sorry! No data found.</span>");
                strTable.Append("</td></tr>");
            }
        strTable.Append("</table>");
        return strTable.ToString();
    }

    [Ajax.AjaxMethod()]
    public string DownloadFile( string fname, bool forceDownload)
    {
        string ret = "";
        try
        {
            // GetFileName keeps only the last path segment of fname, e.g. "a/b/x.pdf" becomes
            // "x.pdf", before the name is mapped into the resources folder.
            string path = Server.MapPath("../resources/" + System.IO.Path.GetFileName(fname));
            string name = System.IO.Path.GetFileName(path);
            string ext = System.IO.Path.GetExtension(path);
            string type = "";
            // set known types based on file extension  
            if (ext != null)
            {
                // An extension not listed here leaves type empty, so ContentType is not set and
                // the response keeps its default.
                switch (ext.ToLower())
                {
                    case ".htm":
                    case ".html":
                        type = "text/HTML";
                        break;
                    case ".txt":
                        type = "text/plain";
                        break;
                    case ".doc":
                    case ".rtf":
                        type = "Application/msword";
                        break;
                    case ".pdf":
                        type = "Application/pdf";
                        break;
                }
            }

            if (forceDownload)
            {
                // An attachment disposition asks the browser to save the file instead of showing
                // it inline.
                System.Web.HttpContext.Current.Response.AppendHeader("content-disposition",
                    "attachment; filename=" + name);
            }
            if (type != "")
                System.Web.HttpContext.Current.Response.ContentType = type;

            System.Web.HttpContext.Current.Response.WriteFile(path);
            // In ASP.NET, Response.End stops the request by raising ThreadAbortException, which
            // the catch below also sees.
            System.Web.HttpContext.Current.Response.End();
        }
        catch (Exception ex)
        {
            // Any failure, such as a missing file, comes back to the caller as the exception text
            // rather than as a thrown error.
            ret = ex.Message;
        }
        return ret;
    }
}
