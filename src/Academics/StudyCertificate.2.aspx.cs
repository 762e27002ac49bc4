using System;
using System.Data;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Norvenex;
using System.Text;
using System.Security.Principal;
using System.Web.Services;
using CAPDAL;
using Institute;
using NsCAPDAL;
using Ajax;


 
public partial class Academics_StudyCertificate : System.Web.UI.Page
{
    string course, semester, roll;
    string tblReportBody = "", reportHead = "";
    students obj = new students();
    attendance objatt = new attendance();
    General gen = new General();
    CAPEmpDAL objEmp = new CAPEmpDAL();

    protected void Page_Load(object sender, EventArgs e)
    {
        Page.Form.Attributes.Add("autocomplete", "off");
        if (Session["UserCode"] == null)
        {
            Response.Write("<script language='javascript'>alert('Session expired.');self.close();</script>");
            return;
        }
        if (!IsPostBack)
        {
            GeneralParams.MaintainMenuHistory(Session["UserId"].ToString(), "Student Credentials");
        }
        Page.Title = "Exam Details";
        reportHead = General.ReportHead("Best Exam Order");
        if (!Page.IsPostBack)
        {
            _InitializePage();
        }
    }

    #region Public functions
    [Ajax.AjaxMethod]
    public string ShowPeopleInGroup(int cbsId, int batchId, bool bShowAdd, bool bShowEdit)
    {
        string course, sem, abbr, semType;
        bool showCbs, showBatch;
       
        StringBuilder sb = new StringBuilder(2000);
        tblReportBody = "";
        try
        {
            General gen = new General();
            if (!gen.IsActivePeriod())
                return "Cannot view people. Not an active academic period";


            gen.GetCourseBranchYearSemester(cbsId, out course, out sem, out abbr, out semType, out showCbs, out showBatch);

            string reportBody = "<tr><td align='center' class='reportHeading2'> S.No.</td>";

            reportBody += gen.GetReportNarration("<td align='left' class='reportHeading2'>Roll No</td>");
            reportBody += "<td align='left' class='reportHeading2'> Name</td>";
            tblReportBody = "<div style='background-color:White'><table id='tblReport' class='reportStyle' width='95%' cellspacing='0' cellpadding='2'>";

            DataSet ds = gen.ReadActiveStudents(cbsId, batchId);
            DataTable dt = ds.Tables[0];

            int serialNo = 0;
            bool bShowRemarks = true;
            string _rType;
            foreach (DataRow dr in dt.Rows)
            {
                if (dr["leftTheCollege"] != DBNull.Value)
                {
                    if ((bool)dr["leftTheCollege"] == true)
                        continue;
                }
                RecordType recType = (RecordType)General.GetEnum(typeof(RecordType), dr["recordType"].ToString());
                switch (recType)
                {
                    case RecordType.NoReport:
                        sb.Append("<tr>");
                        sb.Append("<td class = 'cellBorder' align='center'> " + (serialNo + 1) + "</td>");
                        sb.Append("<td align='left'>&nbsp; -  </td>");
                        sb.Append("<td align='left' class = 'cellBorder'>" + dr["Lname"].ToString() + ", " + dr["Fname"].ToString() + "</td>");

                        sb.Append("</tr>");
                        continue;

                    case RecordType.OverWritten:
                        if (bShowRemarks) reportBody += "<td width='25%' class='reportHeading2'>Remarks</td>";
                        tblReportBody += "<tr><td> </td><td colspan='6' height='40px' align='center' class='cellBorder'>(Entry in this cell has been changed)</td></tr>";
                        break;
                    case RecordType.NoReportOnPreviousRecords:
                        if (bShowRemarks) reportBody += "<td width='25%' class='reportHeading2'>Remarks</td>";
                        tblReportBody += "<tr><td> </td><td colspan='6' height='40px' align='center' class='cellBorder'>(Sorry. Entry in the previous record(s) has been changed)</td></tr>";
                        break;
                }

                _rType = ((int)recType).ToString();

                serialNo++;
                bool bStarred = false;
                if (objEmp.isWardenStarred(roll = dr["RollNo"].ToString()))
                    bStarred = true;

                tblReportBody += "<tr><td align='center' class='cellBorder'>" + serialNo + "</td>";

                tblReportBody += gen.GetNarration(roll);
                tblReportBody += "<td class='cellBorder'>" + roll + "</td>";
                tblReportBody += "<td class='cellBorder'>" + dr["Lname"].ToString() + ", " + dr["Fname"].ToString() + "</td>";

                DateTime _dt = (DateTime)dr["DOB"];
                EncodeDecode en = new EncodeDecode();
                String dob = en.Encode(_dt.ToShortDateString());
                string _dates = dob.Substring(1);
                tblReportBody += "<td align='left' class='cellBorder'>" + dr["CourseName"].ToString() + " - " + dr["BranchName"].ToString() + "</td>";
                tblReportBody += "<td align='left' class='cellBorder'>" + dr["White_Department"].ToString() + "</td>";
                
                 tblReportBody += "<td width='0%'  class='cellBorder'>" + (dr["RootId"] == DBNull.Value ? "NA" : dr["RootId"].ToString()) + "</td>";
                tblReportBody += "<td width='0%'  class='cellBorder'>" + (dr["Semester"].ToString()) + "</td>";
                tblReportBody += "<td style='display:none' id='" + roll + "'>" + _dates + "</td>";

                if (dr["cgpa"] != System.DBNull.Value )
                {
                    for (int i = 0; i < dt.Columns.Count; ++i)
                    {
                        if (dt.Columns[i].ToString() == "cgpa")
                        {
                            DataRow[] csgrow = dt.Select("cgpa is not NULL and rollNo='" + dr["RollNo"].ToString() + "'", dt.Columns[i].ToString() + " DESC");
                            if (csgrow.Length > 0)
                                tblReportBody += "<td align='center' class='cellBorder'>" + (csgrow[0]["cgpa"] == System.DBNull.Value ? "NA" : csgrow[0]["cgpa"].ToString()) + "</td>";
                        }
                    }
                }
              else
                    tblReportBody += "<td align='center' class='cellBorder'>NA</td>";

               

                tblReportBody += "<td align='center' class='cellBorder'><img border='0' src='../Images/_edit.gif' onclick='_onPeopleClick(this)' link='" + dr["RollNo"].ToString() + "' /></td>";
                

                tblReportBody += "</tr>";
            }
            if (tblReportBody.Length > 0)
            {
                sb.Append("<div id='divReportBorder' style='background-color:White; overflow:scroll; border-color:Black; border-width:0px; width:95%;'  >");
                sb.Append("<table class='reportStyle'><tr><td width='60'></td><td width='300' align='center' valign='top' colspan='3'>Contoso Approval Status</td><td width= '400' align='left'> <input type='radio' name='r1' checked='checked' value='Approve' />Approve</br><input type='radio' name='r1' value='Not Approve' />Not Approve</br><input type='radio' name='r1' value='Release' />Release</td><td align='left'>Enter Died Details:<input type='textbox' name='txtOthDetails' id='txtOthDetails'/></td><td align='left'>Remarks:<input type='textbox' name='txtRemarks' id='txtRemarks'/></td></tr></table>");
                sb.Append("<table cellpadding='2' cellspacing='0'>");

                sb.Append(reportHead);

                sb.Append(reportBody + "</td>");

                sb.Append(tblReportBody + "</table></div>");
                sb.Append("<br/>");
                sb.Append("<table width='95%'><tr><td align='center'>");

                string[] narrations = gen.GetReportNarrations();
                if (narrations.Length > 0)
                {
                    sb.Append("Narrations:");
                    int _counter = 1;
                    foreach (string s in narrations)
                    {
                        sb.Append("<br/>" + _counter.ToString() + ". " + s);
                        _counter++;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            sb.Append(ex.Message);
        }

        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string ShowFeeDetails(string xmlDetails, string remarks, string otherdetails)
    {
        General gen = new General();
        char boysGirlsStatus = 'M';
        StringBuilder sb = new StringBuilder(1000);
        string tableStyle = "<Style>.grid tr { border: 0px solid #534A87; }  </Style>";
        string tableheadstyle = "<Style>th {border: 1px  solid black; }</Style>";
        string textstyle = "<Style>.word { white-space:pre-line; color: black; padding: 8px; font-family: Arial, Helvetica, sans-serif; font-size: 16px; line-height: 25px;   width: 700px; text-align:center; }  </Style>";
        string textstyle1 = "<Style>.word1 { white-space:pre-line; color: black; padding: 8px; font-family: Arial, Helvetica, sans-serif; font-size: 14px; line-height: 25px;   width: 700px; text-align:center; }  </Style>";
        string tableSty = "<style> .Table, .Table TD, .Table TH {border: 1px solid black; background-color: White;color:black;font-family: Arial, Helvetica, sans-serif; font-size: 12px;}</style>";
        string top = "<style>.div-1 {position:absolute;top:125px;left:253px;}.div-image1 {position:absolute;top:0px;left:250px;}</style>";
        string printedBy = "";
        printedBy = gen.GetLoginName();
        string fromdate="";
        string todate="";
        string wardenSign = "";
        string toSem="";
        string tec="";
        string boys = "";

        if (boysGirlsStatus == 'B')
            boys = " (BOYS)";
        else
            boys = " (GIRLS)";
        try
        {
            DAO dao = new DAO();
            DataSet ds = dao.GetStudyCertificateDetails(xmlDetails);
            DataTable dt = ds.Tables[1];
            DataTable dt1 = ds.Tables[2];
            DataTable dt3 = ds.Tables[5];
            DataTable dt4 = ds.Tables[6];
            DataTable dt5 = ds.Tables[7];
            if (ds.Tables[0] != null)
            {
                if (dt1.Rows.Count > 0)
                {
                    DataRow dr1 = dt1.Rows[0];
                    DataRow dr = dt.Rows[0];
                    DataRow dr3 = dt3.Rows[0];
                    DataRow dr4 = dt4.Rows[0];
                    DataRow dr5 = dt5.Rows[0];
                    fromdate = dr1["fromdate"].ToString();
                    tec = dr1["tec"].ToString();
                    todate = dr1["todate"].ToString();
                    DateTime fdate = Convert.ToDateTime(fromdate);
                    toSem = dr1["toSem"].ToString();
                    DateTime toDate = Convert.ToDateTime(todate);
                    fromdate = fdate.ToShortDateString();
                    todate = toDate.ToShortDateString();
                    sb.Append(tableStyle);
                    sb.Append(tableheadstyle);
                    sb.Append(Share.ReportHeading());
                    sb.Append("<br/>");
                    sb.Append("<div class='div-1'>");
                    sb.Append("<table class='Table' width=700px>");
                    sb.Append("<tr>");
                    sb.Append("<th  Width='600px' colspan='10' align='center'>OFFICE OF THE PRINCIPAL</th>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td class = 'word' width='600px' colspan='10' align='center'><u><font size='5'><b> Study Certificate</b></font></u>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10' align='right' width='180px'> Date:" + dr["Today"].ToString() + "&nbsp;&nbsp;");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr><td>");
                    sb.Append("</td></tr><tr><td>");
                    sb.Append("</td></tr>");
                    sb.Append("<tr><td style='height:20px'>To</br>");
                    sb.Append("</td></tr><tr>");
                    sb.Append("<td style='height:20px'>" + dr1["administrator"].ToString() + "<br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px'>" + dr["companyName"].ToString() + ",");
                    sb.Append("</td></tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px'>" + dr["companyplace"].ToString() + "<br/>");
                    sb.Append("</td></tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px'><br/>");
                    sb.Append("</td></tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px'>Mr."+dt1.Rows[0]["rollNo"].ToString()+","+dt1.Rows[0]["Lname"].ToString()+" "+dt1.Rows[0]["Fname"].ToString() + ",<br/>");
                    sb.Append("</tr><tr>");
                    sb.Append("<td style='height:20px'>" + dr1["branchname"].ToString() + "  -" +"("+ dr1["rootid"].ToString() +")"+ "<br/>");
                    sb.Append("</td></tr>");
                    sb.Append("<tr><td><br/>");
                    sb.Append("</td></tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:100px'>Sir,<br/><br/> ");
                    sb.Append("      &nbsp;&nbsp;&nbsp;&nbsp;  This is certified that the above mentioned Person is a regular student of Example Institute of Technology. She was enrolled in our college for <b>" + gen.ConvertToRoman(gen.GetCurYear()) + "</b> Year of <b>" + dr["CourseName"].ToString() + "</b> in the branch of <b>" + dr1["branchname"].ToString() + "</b> During the Academic Year <b>" + dr["sameDuration"].ToString() + "</b>. And She was completed <b>"+dr5["ExamName"]+"</b> <b>" + gen.ConvertToRoman(dt3.Rows.Count) + "</b> Year of <b>" + dr["CourseName"].ToString() + " </b> in the branch of <b>" + dr1["branchname"].ToString() + " </b> During the Academic Year <b>" + fromdate + " </b> to <b>" + todate + " </b> in the college and the performance of the student in his past " + dr3["ExamName"] + ",<b> " + dr4["ExamName"] + "</b> And <b>" + dr5["ExamName"] + "</b> is as follows:");
                    sb.Append("<tr colspan='10'>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10'>");
                    sb.Append("<table width='600px' class='Table' align='center'>");
                    sb.Append("<tr>");
                    sb.Append("<Th align='center' rowspan='2' width='45px'>SNo</Th>");
                    sb.Append("<Th align='center' rowspan='1' colspan='2' width='90px'>Name of Examination</Th>");
                    sb.Append("<Th align='center' rowspan='2' colspan='1' width='30px'>Max.Marks</Th>");
                    sb.Append("<Th align='center' rowspan='2' colspan='1' width='30px' >Min Marks to pass</Th>");
                    sb.Append("<Th align='center' rowspan='2' colspan='1' width='90px'>Marks obtained by the Candidate</Th>");
                    sb.Append("<Th align='center' rowspan='1' colspan='2' width='150px' >In Semester</Th>");
                    sb.Append("<Th align='center' rowspan='1' colspan='3' width='150px' >In Academic Year</th>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<th align='center' colspan='1' width='45px'>Branch</th>");
                    sb.Append("<th align='center' colspan='1' width='45px'>Course</th>");
                    sb.Append("<th align='center' colspan='1' width='75px'>Result</th>");
                    sb.Append("<th align='center' colspan='1' width='75px'>Class</th>");
                    sb.Append("<th align='center' colspan='1' width='50px'>Result</th>");
                    sb.Append("<th align='center' colspan='1' width='50px'>Class</th>");
                    sb.Append("<th align='center' colspan='1' width='50px'>Rank</th>");
                    sb.Append("</tr>");
                    for (int exam = 0; exam <= dt3.Rows.Count - 1; exam++)
                    {
                        sb.Append("<tr>");
                       
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + (exam+1) + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='2' width='90px'>" + dt3.Rows[exam]["ExamName"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + dr3["maxMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='64px'>" + dr3["minMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='90px'>" + dr1["branchmarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='30px'>" + dr3["Sem1Class"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr3["Sem1Result"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr3["SemAv"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr3["SemClass"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>--</td>");
                        sb.Append("</tr>");
                    }
                    for (int exam = 0; exam <= dt4.Rows.Count - 1; exam++)
                    {
                        sb.Append("<tr>");

                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + (exam + 2) + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='2' width='90px'>" + dt4.Rows[exam]["ExamName"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + dr4["maxMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='64px'>" + dr4["minMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='90px'>" + dr1["marks"].ToString () + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='75px'>" + dr4["Sem1Class"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='50px'>" + dr4["Sem1Result"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr4["SemAv"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr4["SemClass"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>--</td>");
                        sb.Append("</tr>");
                    }
                    for (int exam = 0; exam <= dt5.Rows.Count - 1; exam++)
                    {
                        sb.Append("<tr>");

                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + (exam + 3) + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='2' width='90px'>" + dt5.Rows[exam]["ExamName"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + dr5["maxMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='64px'>" + dr5["minMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='90px'>" + dr1["mark"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='75px'>" + dr5["Sem1Class"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='50px'>" + dr5["Sem1Result"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr5["SemAv"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dr5["SemClass"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='50px'>--</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("</tr></table></td></tr>");    
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10'>");
                    sb.Append("</tr>");
                    sb.Append(" <tr>");
                    sb.Append(" <td colspan='10' TEXT-ALIGN: left style='height:100px'>&nbsp;&nbsp;&nbsp;&nbsp; This is further certified that the Candidate is not reported to be involved in any unfair activities  <If there is an exception/s write down>  for which he has been awarded punishment by the College. To the best of my knowledge and belief there are no disciplinary cases pending against her. <Other Details here(if any)> Hence this is issued for the purpose of <b>" + remarks + "</b>.<br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='10'><br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='10'><br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='10'><br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='10'><br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='10'><br/>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='8' style='height:20px'>");
                    sb.Append("</td>");
                    sb.Append("<td colspan='1' style='height:20px'>Dr.J.Doe");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10' style='height:20px'>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='9' style='height:20px'>");
                    sb.Append(" </td>");
                    sb.Append("<Td colspan='1' style='height:20px'> PRINCIPAL");
                    sb.Append(" </td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' rowspan='2' colspan='10'>");
                    sb.Append("<br>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='1'>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10' style='height:20px'>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td colspan='2' style='height:20px'>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' rowspan='2' colspan='10'>");
                    sb.Append("<br>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("<tr>");
                    sb.Append("<td style='height:20px' colspan='2'>");
                    sb.Append("</td>");
                    sb.Append("</tr>");
                    sb.Append("</table>");
                    sb.Append("</div>");
                    sb.Append("<br>");
                    sb.Append("</div>");
                    sb.Append(General.Underline(false));
                    sb.Append(General.AppendUtilityButtons(true, "_onSave()"));
                }
            }
            else
                sb.Append(ds.Tables[0].Rows[0]["returnValue"].ToString());
        }
        catch (Exception ex)
        {
            sb.Append(ex.Message);
        }
        return sb.ToString();
    }

    [Ajax.AjaxMethod]
    public string CheckForVacations(DateTime toDate)
    {
        do
        {
            if (!IsDate(toDate.ToShortDateString()))
                break;
            if (toDate == DateTime.MinValue)
                break;

            General gen = new General();
            if (!gen.IsActivePeriod(toDate))
                break;
            string vacation = gen.IsVacationDate(toDate);
            if (vacation != null)
                break;

            return "";
        }
        while (false);

        return "Sorry. " + toDate.ToShortDateString() + " is an invalid date";
    }

    [Ajax.AjaxMethod]
    public string SaveDetails(string xmlType, string xmlDetails, int decision)
    {
        char boysGirlsStatus = 'M';
        string msg = "";
        DAO dao1 = new DAO();
        StringBuilder sb = new StringBuilder(2000);
        try
        {
            General gen = new General();
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            gen.validateRollNumbers(xmlDetails, "Details");
            
            string image="<div class='image1' style='position:absolute;left:1700;top:2970'><img src='images/eitlogoorig.jpg'/></div>";
            string remarks = "", loginName = gen.GetLoginName(), inXml;
            if (decision == 0)
            {

            DAO dao = new DAO();
            try
            {

                dao.StartTransaction();
                inXml = xmlDetails;
                 ds = dao.SaveStudyCertificate(inXml);
                if (ds.Tables[0].Rows[0]["returnvalue"].ToString() == "t")
                {
                    dao.CommitTransaction();
                }
                 dt = ds.Tables[1];
                dao.RollbackTransaction();
            }
            finally
            {
                dao.DisposeTransaction();
            }
            }
            else
            {
                dt = ds.Tables[1];
            }
            string tableStyle = "<Style>.grid tr { border: 0px solid #534A87; }  </Style>";
            string tableheadstyle = "<Style>th {border: 1px  solid black; }</Style>";
            string textstyle = "<Style>.word { white-space:pre-line; color: black; padding: 8px; font-family: Arial, Helvetica, sans-serif; font-size: 16px; line-height: 25px;   width: 700px; text-align:center; }  </Style>";
            string textstyle1 = "<Style>.word1 { white-space:pre-line; color: black; padding: 8px; font-family: Arial, Helvetica, sans-serif; font-size: 14px; line-height: 25px;   width: 700px; text-align:center; }  </Style>";
            string tableSty = "<style> .Table, .Table TD, .Table TH {border: 1px solid black; background-color: White;color:black;font-family: Arial, Helvetica, sans-serif; font-size: 12px;}</style>";
            string top = "<style>.div-1 {position:absolute;top:125px;left:253px;}.div-image1 {position:absolute;top:0px;left:250px;}</style>";
            string printedBy = "";
            printedBy = gen.GetLoginName();

            string fromdate = "";
            string todate = "";
            string wardenSign = "";
            string toSem = "";
            string tec = "";
            string boys = "";
            string name = "";
            string rollno = "";
            string studyDetails = "", workingDetails = "", expPeriodFrom = "", expPeriodTo = "";
            string releaseManner = "";
            string previousOrder = "", CgpaGread = "", prevOrderorg="";
            string da = "Dated";
            string sem = "";
            string myear = "";

            if (boysGirlsStatus == 'B')
                boys = " (BOYS)";
            else
                boys = " (GIRLS)";
            try
            {
                if (ds.Tables[0] != null)
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr1 = dt.Rows[0];

                        fromdate = dr1["fromdate"].ToString();
                        tec = dr1["tec"].ToString();
                        todate = dr1["toyear"].ToString();
                        DateTime fdate = Convert.ToDateTime(fromdate);
                        toSem = dr1["toSem"].ToString();
                        myear = dr1["toyear"].ToString();
                        DateTime toDate = Convert.ToDateTime(todate);
                        fromdate = fdate.ToShortDateString();
                        todate = toDate.ToShortDateString();

                        rollno = dr1["Lname"].ToString() + "," + dr1["Fname"].ToString() + "<br/>" + "(" + dr1["rollNo"].ToString() + ")";

                        sb.Append(image);
                        sb.Append(tableStyle);
                        sb.Append(tableheadstyle);


                        sb.Append("<div class='div-1'>");
                        sb.Append("<table class='Table'  width='700px'>");
                        sb.Append("<tr><br/><br/><br/><br/><br/><br/><br/><br/></tr>");
                        sb.Append("<tr>");
                        sb.Append("<th  colspan='10' align='center'>OFFICE OF THE PRINCIPAL</th>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                         if (dr1["order"].ToString() == "P")
                         {
                             CgpaGread = "cgpaGrade";
                             previousOrder = "Progress Report";
                         }
                         else if (dr1["order"].ToString() == "O")
                         {
                             CgpaGread = "cgpa";
                             previousOrder = "Performance Report";
                         }
                         else
                         {
                             CgpaGread="cgpaGrade";
                             previousOrder = "Previous Order";
                         }
                        if (dr1["additional"].ToString() == "1")
                        {
                            prevOrderorg = "Revised" + previousOrder;
                            previousOrder = "Previous Order";
                        }
                        else
                        {
                            prevOrderorg = previousOrder;
                        }
                        if (dr1["CGPA"].ToString() != "NULL")
                        {  
                            sem = gen.ConvertToRoman(dr1["toSem"].ToString());
                            sb.Append("<td class = 'word' colspan='10' align='center'><u><font size='5'><b> Study Certificate</b></font></u>");
                            sb.Append("<br>");
                            sb.Append("<td colspan='5' align='center' width='350px'> ");
                            sb.Append("</td>");
                            sb.Append("<td colspan='5' align='right' width='350px'> Date:" + dr1["date"].ToString() + "&nbsp;&nbsp;");
                            sb.Append("</td>");
                        }
                        else
                        {
                            if(dr1["DiscontinueDate"].ToString()=="")
                            {
                              da="Dated";  
                            sb.Append("<td class = 'word' colspan='10' align='center'><u><font size='5'><b> Study Certificate</b></font></u>");
                            sb.Append("<br>");
                            sb.Append("<td colspan='5' align='center' width='350px'> ");
                            }
                             else
                              {
                                  da="";
                              sem = gen.ConvertToRoman(gen.GetCurSemester());
                            sb.Append("<td class = 'word' colspan='10' align='center'><u><font size='5'><b> Certificate of Discontinuity </b></font></u>");
                            sb.Append("<br>");
                            sb.Append("<td colspan='5' align='center' width='350px'> ");
                              }
                            sb.Append("</td>");
                            sb.Append("<td colspan='5' align='right' width='350px'> Date:" + dr1["date"].ToString() + "&nbsp;&nbsp;");
                            sb.Append("</td>");
                        }
                        sb.Append("</tr>");
                        sb.Append("<tr><td colspan='9'><br><br>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='9' align='left' width='600px'>No.EIT/SC/" + dr1["year"].ToString() + "/03<br><br><br><br><br>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        if (dr1["DiscontinueDate"].ToString() == "")
                        {
                            sb.Append("<tr><td style='height:20px' colspan='9'>To</br>");
                            sb.Append("</td></tr><tr>");
                            sb.Append("</td>");
                            sb.Append("</tr>");
                            sb.Append("<tr>");
                            sb.Append("</td></tr>");
                            sb.Append("<tr>");
                            sb.Append("</td></tr>");
                            sb.Append("<tr>");
                            sb.Append("<td style='height:20px' colspan='9'><br/>");
                            sb.Append("</td></tr>");
                        }
                        sb.Append("<tr>");
                        sb.Append("<td style='height:20px' colspan='9'> " + rollno + " <br/><br/>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("</td></tr>");
                        sb.Append("<tr><td><br/>");
                        sb.Append("</tr>");

                        sb.Append("<tr>");
                        if (dr1["Release"].ToString() == "1")
                        {
                            sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:50px'>" + dr1["administrator"].ToString() + " , <br/>" + dr1["companyName"].ToString() + ", " + dr1["companyplace"].ToString() + "<br><br>");
                            sb.Append("<tr>");
                            sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:100px'>Sir,<br/><br/> ");
                            sb.Append("      &nbsp;&nbsp;&nbsp;&nbsp; Mr."+ name +" has joined Example Institute of Technology in "+ sem +" Yr B.Tech Degree Course in "+ dr1["branchname"].ToString() +" Branch in the Academic Year "+ dr1["sameDuration"].ToString() +" under Jawaharlal Nehru Technological University – Hyderabad. This certificate is issued to the above mentioned student as per his request and her details are as under:");
                        }
                        else
                        {
                            sb.Append("<tr><td><br></td></tr>");
                            if (dr1["DiscontinueDate"].ToString() == "")
                            {
                                sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:100px'>Sir,<br/><br/> ");
                                sb.Append("      &nbsp;&nbsp;&nbsp;&nbsp;  This is certified that the above mentioned Person was a regular student of Example Institute of Technology. She was enrolled in our college for <b>" + gen.ConvertToRoman(gen.GetCurYear()) + "</b> Year of <b>" + dr1["CourseName"].ToString() + "</b> in the branch of <b>" + dr1["branchname"].ToString() + "</b> During the Academic Year <b>" + dr1["sameDuration"].ToString() + "</b>. And She was completed <b>" + dr1[CgpaGread].ToString() + "</b> <b>" + gen.ConvertToRoman(myear) + "</b> Year of <b>" + dr1["CourseName"].ToString() + " </b> in the branch of <b>" + dr1["branchname"].ToString() + " </b> During the Academic Year <b>" + fromdate + " </b> to <b>" + todate + " </b> in the college and the performance of the student in her " + previousOrder + " is as follows:");
                            
                            }
                            else
                            {
                                sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:100px'>Sir,<br/><br/> ");
                                sb.Append("His/Her admission was Cancelled due to continuous absence for more than 10 days without permission/information, Hence, the certificate of discontinuity is hereby issued. However,He/She has completed <b>" + dr1[CgpaGread].ToString()+"</b> own branch and his/her previous " + previousOrder +" are as follows:");
                            }
                        }
                        sb.Append("<tr colspan='10'>");

                        sb.Append("<tr colspan='10'>");
                        sb.Append("</tr>");
                        sb.Append("<td colspan='10' align='center'>");
                        sb.Append("<table style='width:100%;' class='Table' align=center >");
                        sb.Append("<tr>");
                        sb.Append("<th colspan='1' width='0px'>Name of the Examination</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>marks</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>Credits</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>ClassResult</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>Course</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>" + CgpaGread + "</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>ClassResult</th>");
                        sb.Append("<th align='center' colspan='2' width='100px'>AggreateResult</th>");

                        sb.Append("<th align='center' rowspan='2' colspan='1' width='0px'>Month-Year of Passing</th>");
                        sb.Append("</tr>");

                        sb.Append("<tr>");

                        sb.Append("<th align='center' colspan='1' width='0px'>Result</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>Class</th>");
                        sb.Append("</tr>");
                        if (dr1["order"].ToString() == "P")
                        {
                            for (int exam = 0; exam <= dt.Rows.Count - 1; exam++)
                            {
                                string status = "Completed";
                                if (dt.Rows[exam]["Sem1Class"].ToString()== "FAIL")
                                {
                                    status="";
                                }
                                sb.Append("<tr>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Branch"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>"  +dt.Rows[exam]["SemTotal"].ToString()+ "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["TotalCredits"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Sem1Class"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["CourseName"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Cgpa"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["cgpaClass"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + (dt.Rows[exam]["graduateClass"].ToString()) + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + (dt.Rows[exam]["monthYear"].ToString()) + "</td>");


                                sb.Append("</tr>");
                            }
                        }
                        else
                        {
                            for (int exam = 0; exam <= dt.Rows.Count - 1; exam++)
                            {
                                string status = "Completed";
                                if (dt.Rows[exam]["Sem1Class"].ToString()== "FAIL")
                                {
                                    status="";
                                }
                                sb.Append("<tr>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Branch"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["marks"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Credits"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Sem1Class"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["CourseName"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["Cgpa"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + dt.Rows[exam]["cgpaClass"].ToString() + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + (dt.Rows[exam]["graduateClass"].ToString()) + "</td>");
                                sb.Append("<td align='center' colspan='1' width='0px'>" + (dt.Rows[exam]["monthYear"].ToString()) + "</td>");


                                sb.Append("</tr>");
                            }
                        }
                        sb.Append("</tr></table></td></tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:100px'><br/>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='10'>");
                        sb.Append("</tr>");
                        sb.Append(" <tr>");
                        if (dr1["DiscontinueDate"].ToString() == "")
                        {
                            sb.Append(" <td colspan='10' TEXT-ALIGN: left style='height:100px'>This is further certified that <b>" + name + " </b> is not reported to be involved in any unfair practices and/or malpractice and that there were no disciplinary actions pending against them nor has been awarded punishment by the College. The above said information has been written from the original records of the college and certified that the details furnished above are true to the best of my knowledge and this certificate is issued on her request for the same. <br/>");
                        }
                        else
                        {
                            sb.Append(" <td colspan='10' TEXT-ALIGN: left style='height:100px'>This is further certified that  <b>" + name + "</b> is not reported to be involved in any unfair practices and/or malpractice and that ,there were no disciplinary action pending against him nor has been awarded any punishment by the College. <br/>");
                        }
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='10' style='height:20px'>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='10' style='height:20px'>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='10' style='height:20px'>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='5' style='height:20px'>");
                        sb.Append("</td>");
                        sb.Append("<td colspan='5' style='height:20px' align='center'>Dr.JOHN DOE");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='6' style='height:20px'>");
                        sb.Append(" </td>");
                        sb.Append("<td colspan='3' style='height:20px'> PRINCIPAL");
                        sb.Append(" </td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style='height:20px' colspan='10'>");
                        sb.Append("<br>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td style='height:20px' colspan='10'>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("<tr>");
                        sb.Append("<td colspan='5' style='height:20px'>");
                        sb.Append("</td>");
                        sb.Append("<td colspan='5' style='height:20px'>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        sb.Append("</table>");
                        sb.Append("</div>");
                        sb.Append("<br>");
                        sb.Append("</div>");
                        if (dr1["cgpa"].ToString() != "NULL")
                        sb.Append("<center><div class='utilityDivision'><input type='button' value='Print' onclick='window.parent.top.SaveFeeDetails(" + "\"SP\"" + "," + dr1["serialNo"].ToString() + ");' class='controlButton4' />");
                        else
                               sb.Append("<center><div class='utilityDivision'><input type='button' value='Print' onclick='window.parent.top.SaveFeeDetails(" + "\"STD\"" + "," + dr1["serialNo"].ToString() + ");' class='controlButton4' />");
                        if (dr1["release"].ToString() == "1")
                        {
                            sb.Append("<input type='button' value='Done' onclick='window.parent.top.clearfunction();' class='controlButton4' />");
                        }
                        sb.Append("</div></center>");
                    }
                }
                else
                    sb.Append(ds.Tables[0].Rows[0]["returnValue"].ToString());
            }
            catch (Exception ex)
            {
                sb.Append(ex.Message);
            }
           
        }
        catch (Exception ex)
        {
            sb.Append(ex.Message);
        }
       
        return sb.ToString();
    }

    #endregion
    
    public void _InitializePage()
    {
        CourseBranchSemester1._InitializeControl(Page.Master);
        CourseBranchSemester1._SetScrollStatus(true);
    }

}
