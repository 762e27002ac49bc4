using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Ajax;
using System.Text;
using NsCAPDAL;
public partial class Academics_rptfeedbackpast : System.Web.UI.Page
{
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_rptfeedbackpast));
    }
    [AjaxMethod]    
    public string ShowAlumniFeedbackReport(string reporttype, int courseid, int branchid, int batch, int forthesemester, int sectionid, int termid, string courseandbranch)
    {
        string sreport = string.Empty;
        courseandbranch = courseandbranch + ", " + General.GetSectionCharacter(sectionid);
        if (reporttype == "D")
        {
            sreport = ShowDetailedReport(courseid, branchid, batch, forthesemester, sectionid, termid, courseandbranch);
            
        }
        else if (reporttype == "G")
        {
            sreport = ShowGroupReport(courseid, branchid, batch, forthesemester, sectionid, termid, courseandbranch);
        }
        return sreport;
    }
    private string ShowDetailedReport(Int32 courseid, Int32 branchid, Int32 batch, Int32 forthesemester, Int32 sectionid, Int32 termid, string reporthead)
    {
        StringBuilder sbreport = new StringBuilder();
        CAPAdminDAL capdal = new CAPAdminDAL();
        DataSet dsreport = capdal.GetAlumniFeedback(courseid, branchid, batch, forthesemester, sectionid, termid);
        if (dsreport != null && dsreport.Tables.Count >= 4)
        {
            General objgeneral = new General(); 
            reporthead = "<span class='reportHeading2'>" + reporthead + "</span>";
            sbreport.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            sbreport.Append(objgeneral.GenerateDetailedFeedbackReport(dsreport, reporthead));
                sbreport.Append("</div><br/>");
            sbreport.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
        }
        else
        {
            sbreport.Append("<span class='style24'>Error while getting data</span>");
        }
      return sbreport.ToString();
    }

     private string ShowGroupReport(Int32 courseid, Int32 branchid, Int32 batch, Int32 forthesemester, Int32 sectionid, Int32 termid, string reporthead)
    {
        StringBuilder sbreport = new StringBuilder();
        CAPAdminDAL capdal = new CAPAdminDAL();
        DataSet dsreport = capdal.GetAlumniFeedback(courseid, branchid, batch, forthesemester, sectionid, termid);
        if (dsreport != null && dsreport.Tables.Count >= 4)
        {
            General objgeneral = new General(); 
            reporthead = "<span class='reportHeading2'>" + reporthead + "</span>";
            sbreport.Append("<div id='tblReport' style='background-color:White;width:1000px;overflow-x:scroll'>");
            sbreport.Append(objgeneral.GenerateGroupFeedbackReport(dsreport, reporthead));
                sbreport.Append("</div><br/>");
            sbreport.Append(General.AppendUtilityButtons(true, "$('#divreport').html('');ResizeIFrame();"));
        }
        else
        {
            sbreport.Append("<span class='style24'>Error while getting data</span>");
        }
      return sbreport.ToString();
    }
}
