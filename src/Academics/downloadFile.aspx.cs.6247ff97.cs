using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Web.UI.Design;
using NsCAPDAL;

public partial class Employee_downloadFile : System.Web.UI.Page
{
    private String type;
    private String folder;
    protected void Page_Load(object sender, EventArgs e)
    {
        int assigmentId = Convert.ToInt32(Request.QueryString["aid"]);
        char[] value = new char[15];
        type = new string(value);
        folder = new string(value);
        type = Request.QueryString["type"];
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
                FileInfo f = new FileInfo(Server.MapPath("~/Academics/"+folder+"/" + file));
                dt1.Rows.Add(f.Name,f.Length);
                
            }
         
        }

        GridView1.DataSource = dt1;
        GridView1.DataBind();
    }
    protected void GridView1_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        if (e.CommandName == "Download")
        {
            string pdfname = Convert.ToString(e.CommandArgument);
            string baseFolder = Path.GetFullPath(Server.MapPath("~/Academics/" + folder + "/"));
            if (!baseFolder.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                baseFolder += Path.DirectorySeparatorChar;
            }
            string filePath = Path.GetFullPath(Path.Combine(baseFolder, pdfname));
            if (!filePath.StartsWith(baseFolder, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            Response.Clear();
            Response.ContentType = "application/octect-stream";
            int indexindex = Convert.ToString(e.CommandArgument).IndexOf("_");
            String actualfileame = (e.CommandArgument.ToString().Substring(0, indexindex));
            Response.AppendHeader("content-disposition", "filename=" + actualfileame);
            Response.TransmitFile(filePath);
            Response.End();
        }
    }
}
