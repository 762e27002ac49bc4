using System.Data;
using System.Text;
using System.Web;
using Ajax;

/// <summary>
/// Ajax methods shared by the pages (registered by them with Utility.RegisterTypeForAjax)
/// </summary>
public class AjaxGeneral
{
    /// <summary>
    /// A class's subjects as check boxes (value: subject id, title: subject name)
    /// </summary>
    [AjaxMethod]
    public string GetSubjects(int courseId, int branchId, int semesterId)
    {
        StringBuilder sb = new StringBuilder();
        foreach (DataRow dr in new NsCAPDAL.CAPAdminDAL().GetSubjects(courseId, branchId, semesterId).Tables[0].Rows)
            sb.Append("<label><input type='checkbox' name='chkSubject' value='" + dr["subjectid"] + "' title='" + HttpUtility.HtmlAttributeEncode(dr["subjectname"].ToString()) + "'/>"
                + HttpUtility.HtmlEncode(dr["subjectname"].ToString()) + "</label><br/>");
        return sb.ToString();
    }
}
