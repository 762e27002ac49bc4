/*
 * Serves a download page in two modes. When the query string carries aid, Page_Load lists, on
 * every request, the attachment files that exist on disk under Academics/Assignments or
 * Academics/Responses. The folder it picks then routes the grid's Download command to
 * DownloadAssignmentAttachment. Without aid, the first load lists the leave attachments that match
 * the session's category, id and username, and Download streams the named file from the leave
 * attachments folder. Both download paths resolve the requested name to a full path and end the
 * request, writing nothing, unless that path lies inside their base folder.
 */
using System;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.Design;
using NsCAPDAL;


public partial class Employee_downloadFile : System.Web.UI.Page
{
    db_operations dataaccess = new db_operations();
    private String type;
    /// <summary>
    /// type and folder are set only by ShowAssignmentAttachments. Page fields do not last between
    /// requests, so these hold values only because Page_Load runs before RowCommand on the same
    /// request.
    /// </summary>
    private String folder;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Opened for an assignment (aid, type a) or its responses: their attachments, on every request
        if (Request.QueryString["aid"] != null)
        {
            ShowAssignmentAttachments();
            // Returning here skips the leave-attachment query, so the grid shows only assignment
            // files.
            return;
        }
        // The leave list is bound only on the first load; on postback it is not rebound here.
        if (!IsPostBack)
        {
            DataSet dsFiles = new DataSet();
            
                // Single quotes are doubled so that each session value stays inside its quoted SQL
                // literal.
                string category = Session["category"].ToString().Replace("'", "''");
                string id = Session["id"].ToString().Replace("'", "''");
                string htnoorempid = Session["username"].ToString().Replace("'", "''");
                dsFiles = dataaccess.getdataset("select * from leave_attachments where category='"+category+"' and "+DBOperations.LeaveAttachmentsFK()+"='"+id+"' and " + DBOperations.EmployeeStudentId() + "='" + htnoorempid + "'");
                GridView1.DataSource = dsFiles;
                GridView1.DataBind();
            
        }

    }

    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)

    {
        // A non-null folder means the request carried aid, so the command refers to an assignment
        // or response file.
        if (folder != null)
        {
            DownloadAssignmentAttachment(e);
            return;
        }
        if (e.CommandName == "Download")
        {
            string filePath = (string)e.CommandArgument;
            Download(filePath);
        }

    }

    private void Download(string filePath)

    {
        // A name that resolves outside the leave attachments folder ends the method with no
        // response written.
        if (!IsInAttachmentsFolder(filePath))
        {
            return;
        }
       
        Response.ContentType = "image/jpeg";
        Response.AppendHeader("Content-Disposition", "attachment; filename=" + filePath);
        Response.WriteFile(LeaveConstants.LEAVE_ATTACHMENTS_FOLDER + filePath);
        // End stops page processing, so nothing else is appended after the file bytes.
        Response.End();

    }

    private bool IsInAttachmentsFolder(string filePath)
    {
        if (string.IsNullOrEmpty(filePath))
        {
            return false;
        }
        string folder = LeaveConstants.LEAVE_ATTACHMENTS_FOLDER;
        // Appending a name and taking its directory gives the folder's full path. For example,
        // "C:\att\" + "a" becomes "C:\att".
        string baseDir = Path.GetDirectoryName(Path.GetFullPath(folder + "a"));
        string fullPath = Path.GetFullPath(folder + filePath);
        if (!baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()))
        {
            baseDir += Path.DirectorySeparatorChar;
        }
        // The trailing separator added above keeps a sibling such as "C:\att2\x" from matching
        // base "C:\att\". The comparison ignores case.
        return fullPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase);
    }

    private void ShowAssignmentAttachments()
    {
        // A non-numeric aid makes Convert.ToInt32 throw.
        int assigmentId = Convert.ToInt32(Request.QueryString["aid"]);
        type = Request.QueryString["type"];
        // Any type other than "a" selects Responses. A missing type makes Equals throw on null.
        if (type.Equals("a"))
        {   
            folder = "Assignments";
        }
        else
        {
            folder = "Responses";
        }
       CAPAdminDAL dblayer = new CAPAdminDAL();
       DataTable dt = dblayer.getStudentsAssigmentsAttachments(assigmentId, type);
       DataTable dt1 = new DataTable();
       dt1.Columns.Add("File", typeof(string));
       dt1.Columns.Add("Size", typeof(string));
        if (dt != null && dt.Rows.Count>0)
        {
       
            foreach (DataRow row in dt.Rows)
            {
                string file = row["Attachment"].ToString();
                // Files are looked up under the application's Academics folder, and rows whose
                // file does not exist are left out of the grid.
                FileInfo f = new FileInfo(Server.MapPath("~/Academics/"+folder+"/" + file));
                if (f.Exists)
                    dt1.Rows.Add(f.Name,f.Length);
                
            }
         
        }

        GridView1.DataSource = dt1;
        GridView1.DataBind();
    }
    private void DownloadAssignmentAttachment(GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Download")
        {
            string pdfname = Convert.ToString(e.CommandArgument);
            string baseFolder = Path.GetFullPath(Server.MapPath("~/Academics/" + folder + "/"));
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            // If pdfname is rooted, Combine returns it unchanged, and the StartsWith check below
            // then rejects it.
            string filePath = Path.GetFullPath(Path.Combine(baseFolder, pdfname));
            if (!filePath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            Response.Clear();
            Response.ContentType = "application/octet-stream";
            int underscoreIndex = Convert.ToString(e.CommandArgument).IndexOf("_");
            // The download name is the text before the first underscore, so "notes_17.pdf" is sent
            // as "notes". An argument with no underscore gives IndexOf -1, and Substring then
            // throws.
            String actualFileName = (e.CommandArgument.ToString().Substring(0, underscoreIndex));
            Response.AppendHeader("content-disposition", "filename=" + actualFileName);
            Response.TransmitFile(filePath);
            Response.End();
        }
    }
}
