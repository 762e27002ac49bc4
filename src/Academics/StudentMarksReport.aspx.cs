/*
 * Builds a student's marks report as one HTML string that client script requests on page load
 * through the Ajax method ShowMarks. ShowMarks takes the roll number from the session and joins
 * two parts. The first is the present marks table, built here from the DataSet that
 * ShowStudentPresentPerformance returns. The second is the past-performance HTML that
 * General.StudentPastPerformance produces. In the present table, each exam listed in the totals
 * table gets its own header row of subject short forms (theory, then lab, then test subjects) and
 * a row of marks with a total.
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
using NsCAPDAL;
using System.Text;
using Ajax;

public partial class Academics_StudentMarksReport : System.Web.UI.Page
{
    /// <summary>
    /// Holds a CAPAdminDAL that PresentPerformance replaces on each call.
    /// </summary>
    CAPAdminDAL objDal;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_StudentMarksReport));
        // The onload hook is set on every request, postbacks included, so the report is fetched
        // each time the page renders.
        HtmlGenericControl _hgMenu = (HtmlGenericControl)this.Master.FindControl("MasterBody");
        _hgMenu.Attributes.Add("onload", "GetMarksReport()");
    }

    /// <summary>
    /// Asks the Ajax library for read-write session access, which lets the method read
    /// Session["UserCode"].
    /// </summary>
    [Ajax.AjaxMethod(Ajax.HttpSessionStateRequirement.ReadWrite)]
    public string ShowMarks()
    {
        StringBuilder sb = new StringBuilder();
        if (Session["UserCode"] != null)
        {
            string roll = Session["UserCode"].ToString();

            // The present section always comes before the past one, and both are appended even
            // when one of them is empty.
            sb.Append(PresentPerformance(roll));
            sb.Append(PastPerformance(roll));
        }
        else
        {
            sb.Append("<span class='style24'>Sorry, session expired");
        }
        return sb.ToString();
    }

    StringBuilder PresentPerformance(string RollNo)
    {
        StringBuilder sb = new StringBuilder();
        objDal = new CAPAdminDAL();
        DataSet ds = objDal.ShowStudentPresentPerformance(RollNo);
        // The DataSet must hold at least eight tables; otherwise nothing is built and the present
        // section, heading included, is empty.
        if (ds != null && ds.Tables.Count >= 8)
        {
            DataTable dtPerformance = ds.Tables[2];
            DataTable dtExamsOnly = ds.Tables[5];
            DataTable dtSubject = ds.Tables[6];
            DataTable dtTotal = ds.Tables[7];

            // SubjectType splits subjects into three groups by the codes L, T and Z. A subject
            // with any other code gets no column.
            DataRow[] drsLab = dtSubject.Select("SubjectType='L'");
            DataRow[] drsTheory = dtSubject.Select("SubjectType='T'");
            DataRow[] drsTest = dtSubject.Select("SubjectType='Z'");

            sb.Append("<div class='reportHeading2WithBackground'>Present Marks" + "</div>");
            sb.Append("<div align='left'><table width='100%' cellspacing='0' cellpadding='2' >");

            // The totals table decides which exams are shown and in what order. An exam with no
            // performance rows at all is skipped.
            foreach (DataRow dr1 in dtTotal.Rows)
            {
                DataRow[] drPerFormance1 = dtPerformance.Select("ExamId=" + dr1["ExamId"].ToString());
                if (drPerFormance1.Length > 0)
                {
                    sb.Append("<tr class='reportHeading2WithBackground'>");
                    sb.Append("<td >Subject</td>");

                    // Headers are written in theory, lab, test order, and the marks loops below
                    // use the same order, so every mark sits under its subject.
                    foreach (DataRow dr in drsTheory)
                    {
                        sb.Append("<td >" + dr["ShortForm"].ToString() + "</td>");
                    }
                    foreach (DataRow dr in drsLab)
                    {
                        sb.Append("<td>" + dr["ShortForm"].ToString() + "</td>");
                    }
                    foreach (DataRow dr in drsTest)
                    {
                        sb.Append("<td>" + dr["ShortForm"].ToString() + "</td>");
                    }
                    sb.Append("<td>Total</td></tr>");
                    sb.Append("<tr>");
                    sb.Append("<td class='headcellBorder'>" + dr1["ExamName"].ToString() + "</td>");
                    // The running total and the found flag are reset for each exam, so totals
                    // never carry over between exams.
                    int _marks = 0, _total = 0;
                    bool bFoundSomeMarks = false;

                    foreach (DataRow dr in drsTheory)
                    {
                        _marks = 0;
                        // Looks up the mark for this exam and subject. If several rows match, only
                        // the first is read.
                        DataRow[] drPerFormance = dtPerformance.Select("ExamId=" + dr1["ExamId"].ToString() + " And SubjectId=" + dr["SubjectId"].ToString());
                        if (drPerFormance.Length > 0&&drPerFormance[0]["Marks"] != System.DBNull.Value )
                        {
                            // A negative mark shows as A and is left out of the total. For
                            // example, marks 45, -1 and 30 show as 45, A and 30, with a total of
                            // 75.
                            _marks = Convert.ToInt16(drPerFormance[0]["Marks"]);
                            if(_marks>=0)
                            {
                            sb.Append("<td  class='cellBorder'>" + _marks + "</td>");
                            _total = _total + _marks;
                            }
                            else
                                sb.Append("<td  class='cellBorder'>A</td>");
                            // An absent mark still counts as found, so an exam where every mark is
                            // negative shows a total of 0 rather than a blank.
                            bFoundSomeMarks = true;
                        }
                        else
                            sb.Append("<td  class='cellBorder'>-</td>");
                    }
                    foreach (DataRow dr in drsLab)
                    {
                        _marks = 0;
                        DataRow[] drPerFormance = dtPerformance.Select("ExamId=" + dr1["ExamId"].ToString() + " And SubjectId=" + dr["SubjectId"].ToString());
                        if (drPerFormance.Length > 0 && drPerFormance[0]["Marks"] != System.DBNull.Value)
                        {
                            _marks = Convert.ToInt16(drPerFormance[0]["Marks"]);
                            if (_marks >= 0)
                            {
                                sb.Append("<td   class='cellBorder'>" + _marks + "</td>");
                                _total = _total + _marks;
                            }
                            else
                                sb.Append("<td   class='cellBorder'>A</td>");
                            bFoundSomeMarks = true;
                        }
                        else
                            sb.Append("<td   class='cellBorder'>-</td>");
                    }
                    foreach (DataRow dr in drsTest)
                    {
                        _marks = 0;
                        DataRow[] drPerFormance = dtPerformance.Select("ExamId=" + dr1["ExamId"].ToString() + " And SubjectId=" + dr["SubjectId"].ToString());
                        if (drPerFormance.Length > 0 && drPerFormance[0]["Marks"] != System.DBNull.Value)
                        {
                            _marks = Convert.ToInt16(drPerFormance[0]["Marks"]);
                            if (_marks >= 0)
                            {
                                sb.Append("<td   class='cellBorder'>" + _marks + "</td>");
                                _total = _total + _marks;
                            }
                            else
                                sb.Append("<td   class='cellBorder'>A</td>");
                            bFoundSomeMarks = true;
                        }
                        else
                            sb.Append("<td   class='cellBorder'>-</td>");
                    }

                    // The total cell is left blank (a non-breaking space) when every subject had
                    // no row or a null mark.
                    sb.Append("<td class='cellBorder'>&nbsp;");
                    if (bFoundSomeMarks) 
                        sb.Append(_total.ToString());
                    sb.Append("</td>");
                    sb.Append("</tr>");
                }
            }
            sb.Append("</table></div><br/>");
        }
        return sb;
    }

    string PastPerformance(string RollNo)
    {
        General gen = new General();
        // boysGirlsStatus goes in by ref starting as 'M', and whatever the call leaves in it is
        // not used afterwards.
        char boysGirlsStatus = 'M';
       
        // The four flags are passed by position; what each one means is set inside
        // General.StudentPastPerformance.
        return gen.StudentPastPerformance(RollNo, false, false, true, true, ref boysGirlsStatus);
    }
}
