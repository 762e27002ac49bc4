using System;using System.Web.UI;using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using iTextSharp.text.pdf;
using Ajax;

public partial class AttendanceOffLine : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    CAPEmpDAL objEmp;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(AttendanceOffLine));

        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            try
            {
                HtmlGenericControl body = (HtmlGenericControl)Master.FindControl("MasterBody");
                if (body != null)
                {
                    body.Attributes.Add("onload", "_onBodyLoad()");
                }
            }
            catch (Exception ex)
            {
                lblErr.Text = "Error : " + ex.Message;
            }
        }
    }

    protected void ExportAttendance(object sender, EventArgs e)
    {
        CAPEmpDAL objEmp = new CAPEmpDAL();
        string err_msg = string.Empty;
        string fname=fuAttendance.PostedFile.FileName.Trim();

        if (fname.EndsWith(".csv"))
        {
            int len=fuAttendance.PostedFile.ContentLength;
            byte[] bytea=new byte[len];
            fuAttendance.PostedFile.InputStream.Read(bytea,0,len);
            string rptype;
            switch(hdnRptType.Value.ToString())
            {
                case "Attendance":
                    rptype="OFFLINEATTENDANCE";
                    break;
                case "Lesson Plan":
                    rptype="OFFLINELP";
                    break;
                case "Marks":
                    rptype="OFFLINEMARKS";
                    break;
            default:
                    rptype="Invalid";
                    break;
            }
            if(rptype!="Invalid")
            {
                err_msg = objEmp.ExportFile(rptype, fname, bytea);
                lblErr.Text = err_msg;
            }
            else
                lblErr.Text="Invalid Request arrived";
        }
        else
        {
            lblErr.Text = "Invalid file, please browse again"+fname;
        }
    }
}
