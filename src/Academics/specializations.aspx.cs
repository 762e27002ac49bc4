using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class Academics_specializations : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_specializations));
    }

    [Ajax.AjaxMethod]
    public string ShowSpecializations(bool allowNew, bool allowEdit, bool allowDelete)
    {
        StringBuilder sb = new StringBuilder();

        objAdmin = new CAPAdminDAL();

        DataTable dtSpecialization = objAdmin.GetSpecializations();

        sb.Append("<table width='80%' class='popupTable' cellpadding='2' cellspacing='0' id='tblData'>");
        sb.Append("<tr class='gvHeaderStyle'>");
        sb.Append("<td>Sl.No</td>");
        sb.Append("<td align='left'>Specialization</td>");
        sb.Append("<td></td>");
        sb.Append("<td></td>");
        sb.Append("</tr>");
        int i = 1;
        foreach (DataRow dr in dtSpecialization.Rows)
        {
            sb.Append("<tr name='" + dr["serialno"].ToString() + "'>");
            sb.Append("<td>" + i + "</td>");
            sb.Append("<td title='" + dr["specialization"].ToString() + "' align='left'>" + dr["specialization"].ToString() + "</td>");
            sb.Append("<td>"); if (allowEdit) sb.Append("<span class='spanLink' onclick=\"onSpeEditClick(this)\">Edit</span>"); sb.Append("</td>");
            sb.Append("<td>"); if (allowDelete) sb.Append("<span class='spanLink' onclick=\"onSpeSaveClick(this,'D')\" >Delete</span>"); sb.Append("</td>");
            sb.Append("</tr>");
            i++;
        }
        if (allowNew)
        {
            sb.Append("<tr>");
            sb.Append("<td align='left' colspan='4'>");
            sb.Append("<span class='spanLink' onclick='onSpeNewClick(this)'>New Specialization</span>");
            sb.Append("</td>");
            sb.Append("</tr>");
        }
        sb.Append("</table>");

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string SaveSpecialization(string mode, int serialNo, string specialization)
    {
        objAdmin = new CAPAdminDAL();

        return objAdmin.InsertUpdateSpecialization(Char.Parse(mode), serialNo, specialization);
    }
}
