using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using NsCAPDAL;
using System.IO;
using Ajax;
using System.Web.Services;
using iTextSharp;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data.Common;

public partial class Academics_StudyCertificate : System.Web.UI.Page
{
    CAPAdminDAL objAdmin;
    protected void Page_Load(object sender, EventArgs e)
    {
        Utility.RegisterTypeForAjax(typeof(Academics_StudyCertificate));

        if (!IsPostBack)
        {
            HtmlGenericControl MBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            MBody.Attributes.Add("onload", "_onBodyLoad()");

            if (Request.QueryString["ctype"] != null)
            {
                hdnType.Value=Request.QueryString["ctype"];
            }

            if (hdnType.Value == "SC")
            {
                lblHead.Text = "Study Certificate";
            }
            else if (hdnType.Value == "BC")
            {
                 lblHead.Text = "Bonafide Certificate";
            }
            else if (hdnType.Value == "CC")
            {
                lblHead.Text = "Custodian Certificate";
            }
            else if (hdnType.Value == "SL")
            {
                lblHead.Text = "Course Completion Certificate";
            }
            else if (hdnType.Value == "ND")
            {
                 lblHead.Text = "No Due Certificate";
            }
            else if (hdnType.Value == "FP")
            {
                 lblHead.Text = "FEE PAID LETTER";
            }
        }
    }

    [Ajax.AjaxMethod()]
    public string FillStudent(string RollNo)
    {
        objAdmin = new CAPAdminDAL();
        StringBuilder sb = new StringBuilder();
        string Message = "";
        DataSet dsStudent = objAdmin.GetParentsCorrespondenceDetails(RollNo,ref Message);
        if (Message == "")
        {
            if (dsStudent != null)
            {
                DataTable dt = dsStudent.Tables[0];
                DataTable dt2 = dsStudent.Tables[1];
                if (dt.Rows.Count == 1)
                {
                    DataRow dr = dt.Rows[0];

                    sb.Append("<br/><span id='spnRollNo' style='display:none'> " + dr["StudentId"].ToString() + "</span>" +
                         "<table id='tblStudent' border='0' width='90%' class='popupTable' cellpadding='2'>");
                    sb.Append("<tr align='left'><td style='width:20%' align='right'><b>Name :</b></td><td style='width:35%'>" + dr["StudentName"].ToString());
                    sb.Append("<td style='width:15%' align='right' valign='top'><b>Branch :</b></td><td>" + dr["BranchName"].ToString() + "</td></tr>");
                    sb.Append("<tr align='left'><td align='right'><b>Semester :</b></td><td>" + dr["SemesterName"].ToString() + "</td>");
                    sb.Append("<td align='right'><b>Section :</b></td><td align='left'>" + dr["SectionId"].ToString() + "</td></tr>");
                    sb.Append("</table>");
                }
                else
                {
                    sb.Append("<span class='subMainHead'>Invalid roll number</span>");
                }
            }
        }
        else
        {
            sb.Append("<span class='subMainHead'>Error :" + Message + "</span>");
        }
        return sb.ToString();
    }

    [Ajax.AjaxMethod()]
    public string FillStudents(int CourseId, int BranchId, int SemesterId, int SectionId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtclass = new DataTable();
        dtclass = objAdmin.GetStudentsByCourseBranch(CourseId, BranchId, SemesterId, SectionId, 'R');
        int Cnt = dtclass.Rows.Count;
        if (Cnt > 0)
        {
            sb.Append("<div style='height:400px;overflow-y:scroll'>");
            sb.Append("<table id='tblStudent' width='85%' cellpadding='2' cellspacing='0' class='popupTable'>");
            sb.Append("<tr align='left' class='gvHeaderStyle'><td style='display:none'></td><td style='width:10%'><input type='checkbox' id='chkAll' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudent',1,this)\"/>All</td>");
            sb.Append("<td style='width:20%'>Roll No</td><td>Name</td></tr>");
            for (int i = 0; i < Cnt; i++)
            {
                DataRow dr = dtclass.Rows[i];
                sb.Append("<tr align='left'><td style='display:none'>" + dr["StudentId"].ToString() +
                              "</td><td><input type='checkbox' id='chk" + i.ToString() + "' checked='checked' onclick=\"OnClickRowCheckBox('tblStudent',1)\"/></td>");

                sb.Append("<td>" + dr["RollNo"].ToString() + "</td><td>" + dr["StudentName"].ToString() + "</td></tr>");
            }
            sb.Append("</table>");
            sb.Append("</div>");
        }
        else
        {
            sb.Append("<span class='style24'>There are no students selected Course/Branch/Semester</span>");
        }
        return sb.ToString();
    }


    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCertificate(string strRollNos,bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "SC");
        DataTable DTStudentsData = new DataTable();
        DataTable dt2 = new DataTable();
        if (dSet != null)
        {
            if (dSet.Tables.Count > 1)
            {
                DTStudentsData = dSet.Tables[0];
                dt2 = dSet.Tables[1];
            }
        }
        if (DTStudentsData != null)
        {
            if (DTStudentsData.Rows.Count == 0)
            {
                Msg = "No data found";
            }
            else
            {
                #region "PDF Creation"

                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 50, 50, 20, 20);
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);
                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                //Getting folder...
                string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                String fileName = TicketPath + "\\sc.pdf";
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        int slno=0;
                        if(generateslno)
                        {
                         slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                             slno = 1;
                        }
                         

                        foreach (DataRow reader in DTStudentsData.Rows)
                        {
                            document.NewPage();

                            PdfPTable mastertable = new PdfPTable(1);
                            mastertable.TotalWidth = 490f;
                            mastertable.LockedWidth = true;
                            mastertable.DefaultCell.Border = 0;

                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                            PdfPCell Mpoints = new PdfPCell(new Phrase("STUDY CERTIFICATE", dotedlineFont));
                            Mpoints.Border = 0;
                            Mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(Mpoints);


                            if (generateslno)
                            {
                                top = new PdfPCell(new Phrase(string.Empty));
                                 top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0') ,headfont));
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                mastertable.AddCell(top);
                            }

                            top = new PdfPCell(new Phrase("Date :   " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 2;
                            mastertable.AddCell(top);


                            PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                            Chunk user = new Chunk("                  Certified  that  ", signfont);
                            Chunk firstname = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr.  ") + reader["studentname"].ToString(), headfont);
                            Chunk passwrd = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? " D/o " : " S/o  ") + reader["fathername"].ToString()  +",", headfont);
                            Chunk points = new Chunk("  is  a  student  of  ", signfont);
                            Chunk collegename = new Chunk(reader["yearcoursename"].ToString()+" -  ", headfont);
                            Chunk studytypename = new Chunk(reader["branch"].ToString()+" ", headfont);
                            Chunk course = new Chunk(" bearing  Pin  No.  ", signfont);
                            Chunk branch = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk joinedyear = new Chunk("  of  our  Institution  during  the  academic  year  ", signfont);
                            Chunk yearcourse = new Chunk(reader["batch"].ToString()+" .", headfont);

                            Phrase ph = new Phrase();
                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(passwrd);
                            ph.Add(points);
                            ph.Add(collegename);
                            ph.Add(studytypename);
                            ph.Add(course);
                            ph.Add(branch);
                            ph.Add(joinedyear);
                            ph.Add(yearcourse);

                            Paragraph paragraph = new Paragraph();
                            paragraph.Add(ph);
                            PdfPCell pc = new PdfPCell(paragraph);
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            pc.SetLeading(0, 3.25f);
                            pc.Border = 0;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            listcell = new PdfPCell(new Phrase(string.Empty));
                            listcell.FixedHeight = 43.65f;
                            listcell.Border = 0;
                            mastertable.AddCell(listcell);

                            PdfPTable ackno = new PdfPTable(1);

                            pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 2;
                            ackno.AddCell(pc);

                           
                            mastertable.AddCell(ackno);


                            document.Add(mastertable);//Finally add the table to the pdf
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;    
                        }
                        if (generateslno)
                        {
                            Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "SC");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Msg = ex.Message;
                    }
                    finally
                    {
                        document.Close();
                        if (Msg == string.Empty)
                        {
                            Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                            HttpContext.Current.Session["receiptno"] = "sc.pdf";
                        }
                    }
                }
                #endregion
            }
        }
        return Msg;
    }

    

    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCertificateLeaving(string strRollNos, string completedyear,bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "SL");
        DataTable DTStudentsData = new DataTable();
        DataTable dt2 = new DataTable();
        if (dSet != null)
        {
            if (dSet.Tables.Count > 1)
            {
                DTStudentsData = dSet.Tables[0];
                dt2 = dSet.Tables[1];
            }
        }
        if (DTStudentsData != null)
        {
            if (DTStudentsData.Rows.Count == 0)
            {                
                Msg = "No data found.";
            }
            else
            {
                #region "PDF Creation"

                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 50, 50, 20, 20);
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);
              
                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                //Getting folder...
                string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                String fileName = TicketPath + "\\sl.pdf";
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        int slno=0;
                        if(generateslno)
                        {
                         slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                             slno = 1;
                        }
                        foreach (DataRow reader in DTStudentsData.Rows)
                        {
                            document.NewPage();

                            PdfPTable mastertable = new PdfPTable(1);
                            mastertable.TotalWidth = 490f;
                            mastertable.LockedWidth = true;
                            mastertable.DefaultCell.Border = 0;

                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                            top = new PdfPCell(new Phrase(" Date : " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "                       ", headfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 2;
                            top.FixedHeight = 25f;
                            mastertable.AddCell(top);

                            PdfPCell Mpoints = new PdfPCell(new Phrase(" COURSE COMPLETION CERTIFICATE  ", greenfont));
                            Mpoints.Border = 0;
                            Mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(Mpoints);


                            if (generateslno)
                            {
                                top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0')));
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                top.FixedHeight = 25f;
                                mastertable.AddCell(top);
                            }


                            PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                            Chunk user = new Chunk("              This  is  to   certify  that  ", signfont);
                            Chunk firstname = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                            Chunk passwrd = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? " D/o " : " S/o ") + reader["fathername"].ToString() + "  ", headfont);
                            Chunk points = new Chunk(" is  a  student  of  ", signfont);
                            Chunk yearcourse = new Chunk(reader["course"].ToString()+" (", headfont);
                            Chunk branchtype = new Chunk(reader["branchname"].ToString() + ") ", headfont);
                            Chunk course = new Chunk(" bearing Pin No.  ", signfont);
                            Chunk branch = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk joinedyear = new Chunk("  of  our  Institution  has  completed  the  course  work  during  the  academic  period  ", signfont);
                            Chunk yearcouse = new Chunk(reader["joinedbatch"].ToString() + " - "+ completedyear, headfont);

                            Phrase ph = new Phrase();
                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(passwrd);
                            ph.Add(points);
                            ph.Add(yearcourse);
                            ph.Add(branchtype);
                            ph.Add(course);
                            ph.Add(branch);
                            ph.Add(joinedyear);
                            ph.Add(yearcouse);


                            Paragraph paragraph = new Paragraph();
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            paragraph.Add(ph);
                            PdfPCell pc = new PdfPCell(paragraph);

                            pc.SetLeading(0, 3.25f);
                            pc.Border = 0;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            listcell = new PdfPCell(new Phrase(string.Empty));
                            listcell.FixedHeight = 43.65f;
                            listcell.Border = 0;
                            mastertable.AddCell(listcell);

                            PdfPTable ackno = new PdfPTable(1);

                            pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 2;
                            ackno.AddCell(pc);

                            mastertable.AddCell(ackno);


                            document.Add(mastertable);//Finally add the table to the pdf
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;
                        }
                        if (generateslno)
                        {
                            Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "SL");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Msg = ex.Message;
                    }
                    finally
                    {
                        if (Msg == string.Empty)
                        {
                            Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                            HttpContext.Current.Session["receiptno"] = "sl.pdf";
                        }
                        document.Close();
                    }
                }
                #endregion
            }
        }
        return Msg;
    }


    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowBonafideCertificate(string strRollNos,string relievedyear,bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "BC");
        DataTable DTStudentsData = new DataTable();
        DataTable dt2 = new DataTable();
        if (dSet != null)
        {
            if (dSet.Tables.Count >= 2)
            {
                DTStudentsData = dSet.Tables[0];
                dt2 = dSet.Tables[1];
                if (DTStudentsData != null)
                {
                    if (DTStudentsData.Rows.Count == 0)
                    {
                        Msg = "No data found";
                    }
                    else
                    {
                        #region "PDF Creation"

                        Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 50, 50, 20, 20);
                        Font signfont = FontFactory.GetFont("Monotype Corsiva", 12, Font.NORMAL, BaseColor.BLACK);
                        Font headfont = FontFactory.GetFont("Arial", 12, Font.BOLD, BaseColor.BLACK);
                        Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                        Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                        Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                        Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);

                       
                       
                        Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                        Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                        Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                        //Getting folder...
                        string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                        String fileName = TicketPath + "\\bc.pdf";
                        using (FileStream stream = new FileStream(fileName, FileMode.Create))
                        {
                            PdfWriter writer = PdfWriter.GetInstance(document, stream);

                            try
                            {
                                document.Open();
                                #region "PRINTING"
                                int slno=0;
                        if(generateslno)
                        {
                         slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                             slno = 1;
                        }
                                foreach (DataRow reader in DTStudentsData.Rows)
                                {
                                    document.NewPage();

                                    PdfPTable mastertable = new PdfPTable(1);
                                    mastertable.TotalWidth = 490f;
                                    mastertable.LockedWidth = true;
                                    mastertable.DefaultCell.Border = 0;

                                    PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                                    space.FixedHeight = 117f;
                                    space.Border = 0;
                                    mastertable.AddCell(space);

                                    PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                                    PdfPCell Mpoints = new PdfPCell(new Phrase("BONAFIDE STUDENT CERTIFICATE", dotedlineFont));
                                    Mpoints.Border = 0;
                                    Mpoints.HorizontalAlignment = 1;
                                    mastertable.AddCell(Mpoints);


                                    if (generateslno)
                                    {
                                        top = new PdfPCell(new Phrase(string.Empty));
                                         top = new PdfPCell(new Phrase("No . " + slno.ToString().PadLeft(4, '0') ,headfont));
                                        top.Border = 0;
                                        top.HorizontalAlignment = 0;
                                        mastertable.AddCell(top);
                                    }

                                    top = new PdfPCell(new Phrase("Date : " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                                    top.Border = 0;
                                    top.HorizontalAlignment = 2;
                                    mastertable.AddCell(top);


                                    PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));


                                    Chunk user = new Chunk("                   Certified that ", signfont);
                                    Chunk firstname = new Chunk("   " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                    Chunk passwrd = new Chunk("  " + (reader["gender"].ToString().ToUpper() == "F" ? " D/o Sri  " : " S/o  Sri")  + reader["fathername"].ToString() + ",", headfont);
                                    Chunk points = new Chunk("  is  a  bonafide  student  of our  College,  bearing  Pin  No.  ", signfont);
                                    Chunk collegename = new Chunk(reader["rollno"].ToString(), headfont);
                                    Chunk studytypename = new Chunk("  of  ", signfont);
                                    Chunk course = new Chunk(reader["yearcoursename"].ToString() + "   ", headfont);
                                    Chunk branch = new Chunk(reader["branchname"].ToString(), headfont);
                                    Chunk joinedyear = new Chunk("   during  the  period  ", signfont);
                                    Chunk yearcourse = new Chunk(reader["joinedbatch"].ToString() + " - "+ relievedyear + ". ", headfont);

                                    Phrase ph = new Phrase();
                                    ph.Add(user);
                                    ph.Add(firstname);
                                    ph.Add(passwrd);
                                    ph.Add(points);
                                    ph.Add(collegename);
                                    ph.Add(studytypename);
                                    ph.Add(course);
                                    ph.Add(branch);
                                    ph.Add(joinedyear);
                                    ph.Add(yearcourse);

                                    Paragraph paragraph = new Paragraph();
                                    paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                                    paragraph.Add(ph);
                                    PdfPCell pc = new PdfPCell(paragraph);

                                    pc.SetLeading(0, 3.25f);
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 3;
                                    mastertable.AddCell(pc);

                                    ph = new Phrase();

                                    Chunk dobuser = new Chunk("               As  per the  SSC  Certificate, the  Date  of  Birth  of  the  candidate  is   " + reader["dob"].ToString() + " ( in words  ", signfont);
                                    Chunk dobbranch = new Chunk(General.ConvertDateToWords(reader["dob"].ToString())+" )", signfont);

                                    ph.Add(dobuser);
                                    ph.Add(dobbranch);

                                    paragraph = new Paragraph();
                                    paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                                    paragraph.Add(ph);
                                    pc = new PdfPCell(paragraph);

                                    pc.SetLeading(0, 3.25f);
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 3;
                                    mastertable.AddCell(pc);

                                    listcell = new PdfPCell(new Phrase(string.Empty));
                                    listcell.FixedHeight = 45f;
                                    listcell.Border = 0;
                                    mastertable.AddCell(listcell);

                                    PdfPTable ackno = new PdfPTable(1);

                                    pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 2;
                                    ackno.AddCell(pc);

                                    mastertable.AddCell(ackno);


                                    document.Add(mastertable);//Finally add the table to the pdf
                                    sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                                    if (generateslno) slno += 1;
                                }
                                if (generateslno)
                                {
                                    Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "BC");
                                }
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                Msg = ex.Message;
                            }
                            finally
                            {
                                if (Msg == string.Empty)
                                {
                                    Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                                    HttpContext.Current.Session["receiptno"] = "bc.pdf";
                                }
                                document.Close();
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                Msg = "Error while getting data";
            }
        }
        else
        {
            Msg = "Error while getting data";
        }

        return Msg;
    }


    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCustodianCertificate(string strRollNos)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "CC");
        DataTable dt2 = new DataTable();
        if (dSet != null)
        {
            if (dSet.Tables.Count >= 2)
            {
                DataTable DTStudentsData = dSet.Tables[0];
                if (DTStudentsData != null)
                {
                    if (DTStudentsData.Rows.Count == 0)
                    {
                        Msg = "No data found";
                    }
                    else
                    {
                        #region "PDF Creation"

                        Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 50, 50, 20, 20);
                        Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);
                        Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                        Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                        Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                        Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                        Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);



                        Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                        Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                        Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                        //Getting folder...
                        string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                        String fileName = TicketPath + "\\cc.pdf";
                        using (FileStream stream = new FileStream(fileName, FileMode.Create))
                        {
                            PdfWriter writer = PdfWriter.GetInstance(document, stream);

                            try
                            {
                                document.Open();
                                #region "PRINTING"
                                
                                foreach (DataRow reader in DTStudentsData.Rows)
                                {
                                    document.NewPage();

                                    PdfPTable mastertable = new PdfPTable(1);
                                    mastertable.TotalWidth = 490f;
                                    mastertable.LockedWidth = true;
                                    mastertable.DefaultCell.Border = 0;

                                    PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                                    space.FixedHeight = 117f;
                                    space.Border = 0;
                                    mastertable.AddCell(space);

                                    PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                                    top = new PdfPCell(new Phrase(" Date : " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()) + "                       ", headfont));
                                    top.Border = 0;
                                    top.HorizontalAlignment = 2;
                                    top.FixedHeight = 25f;
                                    mastertable.AddCell(top);

                                    PdfPCell Mpoints = new PdfPCell(new Phrase(" TO WHOM EVER IT MAY CONCERN  ", greenfont));
                                    Mpoints.Border = 0;
                                    Mpoints.HorizontalAlignment = 1;
                                    mastertable.AddCell(Mpoints);

                                    PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                                    char gender = Convert.ToChar(reader["gender"]);
                                    Chunk user = new Chunk("              This  is  to   certify  that  ", signfont);
                                    Chunk firstname = new Chunk(" " + (gender == 'F' ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                    Chunk passwrd = new Chunk(" " + (gender == 'F' ? " D/o  Sri  " : " S/o  Sri  ") + reader["fathername"].ToString() + "  ", headfont);
                                    Chunk points = new Chunk(" is  a  bonafide  student  of  our  college, ", signfont);
                                    Chunk collegename = new Chunk(" bearing  PinNo.  ", signfont);
                                    Chunk course = new Chunk(reader["rollno"].ToString()+"  of  ", headfont);
                                    Chunk studytypename = new Chunk(reader["YearCourseName"].ToString(), headfont);
                                    Chunk yearcourse = new Chunk(reader["branchname"].ToString() != string.Empty ? "( " + reader["branchname"].ToString() + ") ": string.Empty, headfont);
                                    Chunk completeyear = new Chunk("  during  the  academic  period  ", signfont);
                                    Chunk passingout = new Chunk(General.AcadamicYear + ".", headfont);
                                    Phrase ph = new Phrase();
                                    ph.Add(user);
                                    ph.Add(firstname);
                                    ph.Add(passwrd);
                                    ph.Add(points);
                                    ph.Add(collegename);
                                    ph.Add(course);
                                    ph.Add(studytypename);
                                    ph.Add(yearcourse);
                                    ph.Add(completeyear);
                                    ph.Add(passingout);

                                    Paragraph paragraph = new Paragraph();
                                    paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                                    paragraph.Add(ph);
                                    PdfPCell pc = new PdfPCell(paragraph);

                                    pc.SetLeading(0, 3.25f);
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 3;
                                    mastertable.AddCell(pc);

                                    listcell = new PdfPCell(new Phrase(string.Empty));
                                    listcell.FixedHeight = 15.65f;
                                    listcell.Border = 0;
                                    mastertable.AddCell(listcell);

                                    PdfPTable ackno = new PdfPTable(1);
                                    pc = new PdfPCell(new Phrase("             " + (gender == 'F' ? "She  " : "He  ") + "has  submitted  the  following  original  certificates  in  our  college  at  the  time  of  admission." , signfont));
                                    pc.FixedHeight = 20.65f;
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 0;
                                    ackno.AddCell(pc);

                                    pc = new PdfPCell(new Phrase("        1.  SSC  Marks Memo", headfont));
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 0;
                                    ackno.AddCell(pc);

                                    pc = new PdfPCell(new Phrase("        2.  Inter  Marks Memo", headfont));
                                    pc.FixedHeight = 20.65f;
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 0;
                                    ackno.AddCell(pc);

                                    pc = new PdfPCell(new Phrase("            This  certificate  is  issued  to " + (gender == 'F' ? "her  " : "him  ") + "for  the  purpose  of  applying  passport  at  the  request  of  the  candidate. ", signfont));
                                    pc.FixedHeight = 43.65f;
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 3;
                                    ackno.AddCell(pc);

                                    pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                                    pc.Border = 0;
                                    pc.FixedHeight = 40f;
                                    pc.HorizontalAlignment = 2;
                                    ackno.AddCell(pc);

                                    mastertable.AddCell(ackno);


                                    document.Add(mastertable);//Finally add the table to the pdf
                                    sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");

                                }
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                Msg = ex.Message;
                            }
                            finally
                            {
                                if (Msg == string.Empty)
                                {
                                    Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                                    HttpContext.Current.Session["receiptno"] = "cc.pdf";
                                }
                                document.Close();
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                Msg = "Error while getting data";
            }
        }
        else
        {
            Msg = "Error while getting data";
        }

        return Msg;
    }


    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowFeepaidLetter(string strRollNos,string purpose)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet dSetFees = objAdmin.GetStudentFees(strRollNos,true);
        if (dSetFees != null)
        {
            DataTable dtFees = dSetFees.Tables[0];
            DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "FP");
            if (dSet != null)
            {
                if (dSet.Tables.Count > 1)
                {
                    DataTable DTStudentsData = dSet.Tables[0];
                    if (DTStudentsData != null)
                    {
                        if (DTStudentsData.Rows.Count > 0)
                        {
                            #region "PDF Creation"

                            Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 40, 40, 20, 20);
                            Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);
                            Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                            Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                            Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                            Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                            Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);



                            Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                            Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                            Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                            //Getting folder...
                            string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                            String fileName = TicketPath + "\\fp.pdf";
                            using (FileStream stream = new FileStream(fileName, FileMode.Create))
                            {
                                PdfWriter writer = PdfWriter.GetInstance(document, stream);

                                try
                                {
                                    document.Open();
                                    #region "PRINTING"

                                    foreach (DataRow reader in DTStudentsData.Rows)
                                    {
                                        document.NewPage();

                                        PdfPTable mastertable = new PdfPTable(1);
                                        mastertable.TotalWidth = 510f;
                                        mastertable.LockedWidth = true;
                                        mastertable.DefaultCell.Border = 0;

                                        PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                                        space.FixedHeight = 117f;
                                        space.Border = 0;
                                        mastertable.AddCell(space);

                                        PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                                        top = new PdfPCell(new Phrase(" Date : " + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()) + "                       ", headfont));
                                        top.Border = 0;
                                        top.HorizontalAlignment = 2;
                                        top.FixedHeight = 25f;
                                        mastertable.AddCell(top);

                                        PdfPCell Mpoints = new PdfPCell(new Phrase(" TO WHOM EVER IT MAY CONCERN  ", greenfont));
                                        Mpoints.Border = 0;
                                        Mpoints.HorizontalAlignment = 1;
                                        mastertable.AddCell(Mpoints);

                                        char gender = Convert.ToChar(reader["gender"]);

                                        top = new PdfPCell(new Phrase(string.Empty));
                                        Chunk user = new Chunk("                This  is  to   certify  that  ", signfont);
                                        Chunk firstname = new Chunk(" " + (gender == 'F' ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                        Chunk passwrd = new Chunk(" " + (gender == 'F' ? " D/o Sri  " : " S/o Sri  ") + reader["fathername"].ToString() + "  ", headfont);
                                        Chunk points = new Chunk(" is  a  bonafide  student  of  our  institution  having  admitted  in  ", signfont);
                                        Chunk collegename = new Chunk(reader["yearcoursename"].ToString(), headfont);
                                        Chunk studytypename = new Chunk(reader["branchname"].ToString()!=string.Empty? " in " +  reader["branchname"].ToString() : string.Empty, headfont);
                                        Chunk course = new Chunk("  for  the  academic  year ", signfont);
                                        Chunk yearcourse = new Chunk(General.AcadamicYear, headfont);
                                        Chunk completeyear = new Chunk("  bearing  pin No.  ", signfont);
                                        Chunk passingout = new Chunk(reader["rollno"].ToString() + ".", headfont);
                                        Phrase ph = new Phrase();
                                        ph.Add(user);
                                        ph.Add(firstname);
                                        ph.Add(passwrd);
                                        ph.Add(points);
                                        ph.Add(collegename);
                                        ph.Add(studytypename);
                                        ph.Add(course);
                                        ph.Add(yearcourse);
                                        ph.Add(completeyear);
                                        ph.Add(passingout);

                                        Paragraph paragraph = new Paragraph();
                                        paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                                        paragraph.Add(ph);
                                        PdfPCell pc = new PdfPCell(paragraph);

                                        pc.SetLeading(0, 3.25f);
                                        pc.Border = 0;
                                        pc.HorizontalAlignment = 3;
                                        mastertable.AddCell(pc);

                                        PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));
                                        listcell.FixedHeight = 15.65f;
                                        listcell.Border = 0;
                                        mastertable.AddCell(listcell);

                                        pc = new PdfPCell(new Phrase((gender == 'F' ? "She  " : "He  ") + "has  paid  the  following  fee  for  the academic  year  " + General.AcadamicYear+".", signfont));
                                        pc.Border = 0;
                                        pc.HorizontalAlignment = 0;
                                        mastertable.AddCell(pc);

                                        listcell = new PdfPCell(new Phrase(string.Empty));
                                        listcell.FixedHeight = 20.65f;
                                        listcell.Border = 0;
                                        mastertable.AddCell(listcell);

                                        PdfPTable tblFees = new PdfPTable(new float[] { 10f, 40f, 30f });
                                        pc = new PdfPCell(new Phrase("S.No", msgfont));
                                        pc.HorizontalAlignment = Element.ALIGN_CENTER;
                                        tblFees.AddCell(pc);

                                        pc = new PdfPCell(new Phrase("Fee Type ", msgfont));
                                        pc.HorizontalAlignment = Element.ALIGN_LEFT;
                                        tblFees.AddCell(pc);

                                        pc = new PdfPCell(new Phrase("Amount paid Rs.", msgfont));
                                        pc.HorizontalAlignment = Element.ALIGN_RIGHT;
                                        tblFees.AddCell(pc);
                                        int S = 1;

                                        double total = 0;
                                        DataRow[] rows=dtFees.Select("paidamount>0");
                                        foreach (DataRow dr in rows)
                                        {
                                            double amount = Convert.ToDouble(dr["paidamount"]); 
                                            pc = new PdfPCell(new Phrase(S.ToString(), signfont));
                                            pc.HorizontalAlignment = Element.ALIGN_CENTER;
                                            pc.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            pc.FixedHeight = 25f;
                                            tblFees.AddCell(pc);

                                            pc = new PdfPCell(new Phrase(dr["feename"].ToString(), signfont));
                                            pc.HorizontalAlignment = Element.ALIGN_LEFT;
                                            pc.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            pc.FixedHeight = 25f;
                                            tblFees.AddCell(pc);

                                            pc = new PdfPCell(new Phrase(General.IndianCultureAmount(amount, false) + "/- ", signfont));
                                            pc.HorizontalAlignment = Element.ALIGN_RIGHT;
                                            pc.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            pc.FixedHeight = 25f;
                                            tblFees.AddCell(pc);

                                            total += amount;
                                            S++;
                                        }

                                        pc = new PdfPCell(new Phrase("Total", msgfont));
                                        pc.HorizontalAlignment = Element.ALIGN_CENTER;
                                        pc.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        pc.FixedHeight = 25f;
                                        pc.Colspan = 2;
                                        tblFees.AddCell(pc);

                                        pc = new PdfPCell(new Phrase(General.IndianCultureAmount(total, false) + "/- ", signfont));
                                        pc.HorizontalAlignment = Element.ALIGN_RIGHT;
                                        pc.VerticalAlignment = Element.ALIGN_MIDDLE;
                                        pc.FixedHeight = 25f;
                                        tblFees.AddCell(pc);
                                        tblFees.HorizontalAlignment = Element.ALIGN_CENTER;
                                        tblFees.TotalWidth = 300f;             
                                        tblFees.LockedWidth = true;
                                        pc.HorizontalAlignment = Element.ALIGN_CENTER;
                                        mastertable.AddCell(tblFees);
                                        
                                        PdfPTable ackno = new PdfPTable(1);

                                        AmountInWords.AmountInWords awords = new AmountInWords.AmountInWords();
                                        pc = new PdfPCell(new Phrase("( Rupees " + awords.ConvertIntoWords(Convert.ToDecimal(total)) + " )", headfont));
                                        pc.Border = 0;
                                        ackno.AddCell(pc);

                                        listcell = new PdfPCell(new Phrase(string.Empty));
                                        listcell.FixedHeight = 15.65f;
                                        listcell.Border = 0;
                                        ackno.AddCell(listcell);

                                        if (purpose != string.Empty)
                                        {
                                            pc = new PdfPCell(new Phrase("This certificate is issued at the request of the candidate  for the purpose of  " + purpose, signfont));
                                            pc.Border = 0;
                                            pc.HorizontalAlignment = 3;
                                            ackno.AddCell(pc);
                                        }

                                        listcell = new PdfPCell(new Phrase(string.Empty));
                                        listcell.FixedHeight = 30.65f;
                                        listcell.Border = 0;
                                        ackno.AddCell(listcell);

                                        pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                                        pc.Border = 0;
                                        pc.HorizontalAlignment = 2;
                                        ackno.AddCell(pc);   

                                        mastertable.AddCell(ackno);


                                        document.Add(mastertable);//Finally add the table to the pdf
                                        sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");

                                    }
                                    #endregion
                                }
                                catch (Exception ex)
                                {
                                    Msg = ex.Message;
                                }
                                finally
                                {
                                    if (Msg == string.Empty)
                                    {
                                        Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                                        HttpContext.Current.Session["receiptno"] = "fp.pdf";
                                    }
                                    document.Close();
                                }
                            }
                            #endregion
                        }
                        else
                        {
                            Msg = "No data found";
                        }
                    }
                }
                else
                {
                    Msg = "Error while getting student data";
                }
            }
            else
            {
                Msg = "Error while getting student data";
            }
        }
        else
        {
            Msg = "Error while getting fees";
        }


        return Msg;
    }


    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveIssuingCertificates(int[] arrstudentid, string certificatetype)
    {
        string message = string.Empty;
        int userid = 0;
        if (HttpContext.Current.Session["UserId"] != null)
        {
            userid = Convert.ToInt16(HttpContext.Current.Session["UserId"]);
        }
        if (userid > 0)
        {
            DataTable dtIssueData = new DataTable();
            dtIssueData.Columns.Add("studentid", typeof(int));
            dtIssueData.Columns.Add("certificatetype", typeof(string));
            dtIssueData.Columns.Add("issuedon", typeof(DateTime));
            dtIssueData.Columns.Add("issuedby", typeof(Int16));

            for (int i = 0; i < arrstudentid.Length; i++)
            {
                DataRow drNew = dtIssueData.NewRow();
                drNew["studentid"] = arrstudentid[i];
                drNew["certificatetype"] = certificatetype;
                drNew["issuedon"] = General.ConvertUTCTimeToIndianTime();
                drNew["issuedby"] = userid;
                dtIssueData.Rows.Add(drNew);
            }
            objAdmin = new CAPAdminDAL();
            message = objAdmin.SaveStudentIssuedCertificates(dtIssueData);
        }
        else
        {
            message = "SE";
        }
        return message;
    }

    private string FillIssuedDetails(DataTable DtIssuedDetails, string CertificateType)
    {
        StringBuilder sb = new StringBuilder();
        if (DtIssuedDetails.Rows.Count > 0)
        {
            sb.Append("<table class='popupTable' cellpadding='2' cellspacing='0' id='tblissueddata'>");
            sb.Append("<tr><td colspan='4' class='style24'><b>" + CertificateType + " issued on following date(s)</b></td></tr>");
            sb.Append("<tr class='gvHeaderStyle'>");
            sb.Append("<td align='left'>Roll.No</td>");
            sb.Append("<td align='left'>Student Name</td>");
            sb.Append("<td align='left'>Issued on</td>");
            sb.Append("<td align='left'>Issued By</td>");
            sb.Append("</tr>");
            foreach (DataRow dr in DtIssuedDetails.Rows)
            {
                sb.Append("<tr>");
                sb.Append("<td align='left'>" + dr["rollno"].ToString() + "</td>");
                sb.Append("<td align='left'>" + dr["studentname"].ToString() + "</td>");
                sb.Append("<td align='left'>" + dr["issueddates"].ToString().Trim().TrimEnd(',') + "</td>");
                sb.Append("<td align='left'>" + dr["usernames"].ToString().Trim().TrimEnd(',') + "</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
           
        }
        return sb.ToString();
    }

    #region "Raldezo"

    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowBonafideCertificate_Meltetra(string strRollNos, bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet ds = objAdmin.GetStudentsByRolenos(strRollNos, "BC");
        DataTable dtstudentsdata = new DataTable();
        DataTable dt2 = new DataTable();
        if (ds != null)
        {
            if (ds.Tables.Count >= 2)
            {
                dtstudentsdata = ds.Tables[0];
                dt2 = ds.Tables[1];
                if (dtstudentsdata != null)
                {
                    if (dtstudentsdata.Rows.Count == 0)
                    {
                        Msg = "No data found";
                    }
                    else
                    {
                        #region "PDF Creation"

                        Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 1.16f, 1.16f, 1.16f, 1.16f);
                        Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);                        
                        Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                        Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                        Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);                       
                        Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                        Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);
                        Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                        Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                        Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                        //Getting folder...
                        string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                        String fileName = TicketPath + "\\bc.pdf";
                        using (FileStream stream = new FileStream(fileName, FileMode.Create))
                        {
                            PdfWriter writer = PdfWriter.GetInstance(document, stream);

                            try
                            {
                                document.Open();
                                #region "PRINTING"
                                int slno = 0;
                                if (generateslno)
                                {
                                    slno = Convert.ToInt32(dtstudentsdata.Rows[0]["serialno"]);
                                    if (slno == 0)
                                        slno = 1;
                                }
                                foreach (DataRow reader in dtstudentsdata.Rows)
                                {
                                    document.NewPage();

                                    PdfPTable mastertable = new PdfPTable(1);                                    
                                    mastertable.DefaultCell.Border = 0;

                                    PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                                    space.FixedHeight = 117f;
                                    space.Border = 0;
                                    mastertable.AddCell(space);

                                    PdfPCell top = new PdfPCell(new Phrase(string.Empty));                                    

                                    PdfPCell mpoints = new PdfPCell(new Phrase("BONAFIDE CERTIFICATE", dotedlineFont));
                                    mpoints.Border = 0;                                   
                                    mpoints.HorizontalAlignment = 1;
                                    mastertable.AddCell(mpoints);


                                    if (generateslno)
                                    {
                                        top = new PdfPCell(new Phrase(string.Empty));
                                        top = new PdfPCell(new Phrase("No . " + slno.ToString().PadLeft(4, '0'), headfont));
                                        top.Border = 0;
                                        top.HorizontalAlignment = 0;
                                        mastertable.AddCell(top);
                                    }

                                    top = new PdfPCell(new Phrase("", dotedlineFont));
                                    top.FixedHeight = 20f;
                                    top.Border = 0;                                  
                                    top.HorizontalAlignment = 1;
                                    mastertable.AddCell(top);

                                    top = new PdfPCell(new Phrase("Date : " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                                    top.Border = 0;                                  
                                    top.HorizontalAlignment = 2;
                                    mastertable.AddCell(top);

                                    top = new PdfPCell(new Phrase("", dotedlineFont));
                                    top.FixedHeight = 20f;
                                    top.Border = 0;
                                    top.HorizontalAlignment = 1;
                                    mastertable.AddCell(top);

                                    top = new PdfPCell(new Phrase("TO WHOM SO EVER IT MAY CONCERN", dotedlineFont));                                   
                                    top.Border = 0;                                   
                                    top.HorizontalAlignment = 1;
                                    mastertable.AddCell(top);

                                    PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));


                                    char gender = Convert.ToChar(reader["gender"]);
                                    Chunk user = new Chunk("                   This is to certify that ", signfont);
                                    Chunk firstname = new Chunk("   " + (gender == 'F' ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                    Chunk passwrd = new Chunk("  " + (gender == 'F' ? " D/o Sri  " : " S/o  Sri") + reader["fathername"].ToString() + " Address ", headfont);
                                    Chunk address = new Chunk(reader["address"].ToString(), headfont);
                                    Chunk points = new Chunk((gender == 'F' ? "She" : "He") + "  was admitted in to our college in " + reader["coursename"].ToString() + " ", signfont);
                                    Chunk collegename = new Chunk(reader["branchname"].ToString(), headfont);
                                    Chunk studytypename = new Chunk(" Course with Hall ticket No.", signfont);
                                    Chunk course = new Chunk(reader["rollno"].ToString(), headfont);
                                    Chunk branch = new Chunk("  during the ", signfont);
                                    Chunk joinedyear = new Chunk(reader["joinedbatch"].ToString(), headfont);
                                    Chunk yearcourse = new Chunk(" and the course will be completed by A.Y " + (Convert.ToInt16(reader["acadamicbatch"]) + Convert.ToInt16(reader["noofyears"])) +  ".", headfont);
                                    Chunk yearcourse1 = new Chunk(" Now " + (gender == 'F' ? "she" : "he") + " is studying in ");
                                    Chunk yearname = new Chunk(reader["yearname"].ToString(), headfont);
                                    Phrase ph = new Phrase();
                                    ph.Add(user);
                                    ph.Add(firstname);
                                    ph.Add(passwrd);
                                    ph.Add(points);
                                    ph.Add(collegename);
                                    ph.Add(course);
                                    ph.Add(branch);
                                    ph.Add(joinedyear);
                                    ph.Add(yearcourse);
                                    ph.Add(yearcourse1);
                                    ph.Add(yearname);
                                    Paragraph paragraph = new Paragraph();
                                    paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                                    paragraph.Add(ph);
                                    PdfPCell pc = new PdfPCell(paragraph);

                                    pc.SetLeading(0, 3.25f);
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 3;
                                    mastertable.AddCell(pc);


                                    listcell = new PdfPCell(new Phrase(string.Empty));
                                    listcell.FixedHeight = 45f;
                                    listcell.Border = 0;
                                    mastertable.AddCell(listcell);

                                    pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 2;
                                    mastertable.AddCell(pc);                                    

                                    document.Add(mastertable);//Finally add the table to the pdf
                                    sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                                    if (generateslno) slno += 1;
                                } //end foreach

                                if (generateslno)
                                {
                                    Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "BC");
                                }

                                #endregion
                            }
                            catch (Exception ex)
                            {
                                Msg = ex.Message;
                            }
                            finally
                            {
                                if (Msg == string.Empty)
                                {
                                    Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                                    HttpContext.Current.Session["receiptno"] = "bc.pdf";
                                }
                                document.Close();
                            }
                        }
                        #endregion
                    }
                }
            }
            else
            {
                Msg = "Error while getting data";
            }
        }
        else
        {
            Msg = "Error while getting data";
        }
        return Msg;
    }


    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowCourseCompletion(string strRollNos, string conduct, bool generateslno)
    {

        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet DsetData = objAdmin.GetStudentsByRolenos(strRollNos, "SL");
        DataTable DTStudentsData = new DataTable();
        DataTable dt2 = new DataTable();
        if (DsetData != null)
        {
            if (DsetData.Tables.Count > 1)
            {
                DTStudentsData = DsetData.Tables[0];
                dt2 = DsetData.Tables[1];
            }
        }
        if (DTStudentsData != null)
        {
            if (DTStudentsData.Rows.Count == 0)
            {
                Msg = "No data found.";
            }
            else
            {
                #region "PDF Creation"

                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 1.16f, 1.16f, 1.16f, 1.16f);
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);

                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                //Getting folder...
                string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                String fileName = TicketPath + "\\sl.pdf";
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        int slno = 0;
                        if (generateslno)
                        {
                            slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                                slno = 1;
                        }
                        foreach (DataRow reader in DTStudentsData.Rows)
                        {
                            document.NewPage();

                            PdfPTable mastertable = new PdfPTable(2);
                            mastertable.DefaultCell.Border = 0;

                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            space.Colspan = 2;
                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));
                            PdfPCell Mpoints = new PdfPCell(new Phrase(" COURSE COMPLETION CERTIFICATE  ", greenfont));
                            Mpoints.Border = 0;
                            Mpoints.Colspan = 2;
                            Mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(Mpoints);

                            top = new PdfPCell(new Phrase("", greenfont));
                            top.Border = 0;
                            top.Colspan = 2;
                            top.FixedHeight = 20f;
                            top.HorizontalAlignment = 1;
                            mastertable.AddCell(top);

                            top = new PdfPCell(new Phrase(string.Empty));
                            top = new PdfPCell(new Phrase(" Date : " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "                       ", headfont));
                            top.Border = 0;
                            top.Colspan = 2;
                            top.HorizontalAlignment = 2;
                            top.FixedHeight = 25f;
                            mastertable.AddCell(top);

                            if (generateslno)
                            {
                                top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0')));
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                top.FixedHeight = 25f;
                                mastertable.AddCell(top);
                            }

                            PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                            Chunk user = new Chunk("This  is  to   certify  that  ", signfont);
                            Chunk firstname = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                            Chunk passwrd = new Chunk(" bearing hall ticket ", signfont);
                            Chunk address = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk points = new Chunk(" studied " + reader["course"].ToString() + " in ", signfont);
                            Chunk collegename = new Chunk(reader["branchname"].ToString(), headfont);
                            Chunk course = new Chunk(" during the period " + Convert.ToString(reader["joinedbatch"].ToString()) + "-" + Convert.ToString(Convert.ToInt16(reader["acadamicbatch"]) + Convert.ToInt16(reader["noofyear"])), headfont);
                            Chunk branch = new Chunk(" as regular full time programme, from \"Northfield Institute of Technology, Riverside, Lakeview(Dt)\" ,affilicated to JNT university, Kakinada & recognized by AICTE, and has completed the course duration.", signfont);
                            Phrase ph = new Phrase();
                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(passwrd);
                            ph.Add(address);
                            ph.Add(points);
                            ph.Add(collegename);
                            ph.Add(course);
                            ph.Add(branch);

                            Paragraph paragraph = new Paragraph();
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            paragraph.Add(ph);
                            PdfPCell pc = new PdfPCell(paragraph);

                            pc.SetLeading(0, 2.75f);
                            pc.Border = 0;
                            pc.Colspan = 2;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            user = new Chunk("Medium of instruction is English, ", signfont);
                            points = new Chunk((reader["gender"].ToString().ToUpper() == "F" ? "she" : "he") + " passed/not passed all the subjects.", signfont);
                            ph = new Phrase();
                            ph.Add(user);
                            ph.Add(points);
                            paragraph = new Paragraph();
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            paragraph.Add(ph);
                            pc = new PdfPCell(paragraph);

                            pc.SetLeading(0, 2.75f);
                            pc.Colspan = 2;
                            pc.Border = 0;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            user = new Chunk("During the above tenure, " + (reader["gender"].ToString().ToUpper() == "F" ? "her" : "his") + " Character and conduct is ", signfont);
                            points = new Chunk(conduct, headfont);

                            ph = new Phrase();
                            ph.Add(user);
                            ph.Add(points);
                            paragraph = new Paragraph();
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            paragraph.Add(ph);
                            pc = new PdfPCell(paragraph);

                            pc.SetLeading(0, 2.75f);
                            pc.Colspan = 2;
                            pc.Border = 0;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            listcell = new PdfPCell(new Phrase(string.Empty));
                            listcell.FixedHeight = 43.65f;
                            listcell.Colspan = 2;
                            listcell.Border = 0;
                            mastertable.AddCell(listcell);

                            pc = new PdfPCell(new Phrase("Date:" + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()), signfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 0;
                            mastertable.AddCell(pc);

                            pc = new PdfPCell(new Phrase("Signature of the head of the institute with seal", signfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 2;
                            mastertable.AddCell(pc);

                            document.Add(mastertable);//Finally add the table to the pdf
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;
                        }
                        if (generateslno)
                        {
                            Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "SL");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Msg = ex.Message;
                    }
                    finally
                    {
                        if (Msg == string.Empty)
                        {
                            Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                            HttpContext.Current.Session["receiptno"] = "sa.pdf";
                        }
                        document.Close();
                    }
                }
                #endregion
            }
        }

        return Msg;
    }

    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCertificate_Meltetra(string strRollNos, string conduct, bool generateslno, string purpose)
    {
        #region "For Meltetra only"

        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "SC");
        DataTable DTStudentsData = new DataTable();
        DataTable dt2 = new DataTable();
        if (dSet != null)
        {
            if (dSet.Tables.Count > 1)
            {
                DTStudentsData = dSet.Tables[0];
                dt2 = dSet.Tables[1];
            }
        }
        if (DTStudentsData != null)
        {
            if (DTStudentsData.Rows.Count == 0)
            {
                Msg = "No data found";
            }
            else
            {
                #region "PDF Creation"
                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 1.16f, 1.16f, 1.16f, 1.16f);    
                
                
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.BLACK);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.BLACK);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.BLACK);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.BLACK);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.BLACK);

                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.BLACK);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.BLACK);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.BLACK);
                //Getting folder...
                string TicketPath = HttpContext.Current.Server.MapPath("~\\TempPhotos\\");
                String fileName = TicketPath + "\\sc.pdf";
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        int slno = 0;
                        if (generateslno)
                        {
                            slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                                slno = 1;
                        }
                        foreach (DataRow reader in DTStudentsData.Rows)
                        {
                            document.NewPage();

                            PdfPTable mastertable = new PdfPTable(2);

                            mastertable.DefaultCell.Border = 0;

                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            space.Colspan = 2;

                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                            PdfPCell mpoints = new PdfPCell(new Phrase("STUDY /CONDUCT CERTIFICATE", dotedlineFont));
                            mpoints.Colspan = 2;
                            mpoints.Border = 0;
                            mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(mpoints);

                            if (generateslno)
                            {
                                top = new PdfPCell(new Phrase(string.Empty));
                                top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0'), headfont));
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                mastertable.AddCell(top);
                            }
                            top = new PdfPCell(new Phrase("Admission No:" + reader["admissionno"].ToString(), signfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 0;
                            mastertable.AddCell(top);

                            top = new PdfPCell(new Phrase("Date :   " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 2;
                            mastertable.AddCell(top);


                            char gender = Convert.ToChar(reader["gender"]);
                            Chunk user = new Chunk("This is to certify that", signfont);
                            Chunk firstname = new Chunk(" " + (gender == 'F' ? "Miss. " : "Mr.  ") + reader["studentname"].ToString(), headfont);
                            Chunk passwrd = new Chunk(" HT No. ", signfont);
                            Chunk htno = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk d = new Chunk(gender == 'F' ? "D/o" : "S/o", signfont);
                            Chunk father = new Chunk(reader["fathername"].ToString(), headfont);
                            Chunk points = new Chunk(" is studying ", signfont);
                            Chunk collegename = new Chunk(reader["yearname"].ToString(), headfont);
                            Chunk coursename = null;
                            switch (Convert.ToInt16(reader["courseid"]))
                            {
                                case 1:
                                    coursename = new Chunk(" engineering course ", signfont);
                                    break;
                                case 2:
                                    coursename = new Chunk(" MCA course ", signfont);
                                    break;
                                case 3:
                                    coursename = new Chunk(" MBA course ", signfont);
                                    break;
                                case 4:
                                    coursename = new Chunk(" M.Tech course ", signfont);
                                    break;
                                default:
                                    coursename = new Chunk("", signfont);
                                    break;
                            }

                            Chunk branchname = null;
                            Chunk branch = null;
                            if (reader["branch"].ToString() != "")
                            {
                                branchname = new Chunk(" in " + reader["branch"].ToString() + " ", headfont);
                                branch = new Chunk("Branch", signfont);
                            }
                            else
                            {
                                branchname = new Chunk("", signfont);
                                branch = new Chunk("", signfont);
                            }
                            Chunk studytypename = new Chunk(" for the academic year ", signfont);
                            Chunk second = new Chunk(General.AcadamicYear + ".", headfont);

                            Phrase ph = new Phrase();


                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(passwrd);
                            ph.Add(d);
                            ph.Add(father);
                            ph.Add(points);
                            ph.Add(collegename);
                            ph.Add(coursename);
                            ph.Add(branchname);
                            ph.Add(branch);
                            ph.Add(studytypename);
                            ph.Add(second);


                            
                            Paragraph paragraph = new Paragraph();
                             paragraph.Add(ph);
                            PdfPCell pc = new PdfPCell(paragraph);
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            pc.SetLeading(0, 2.75f);
                            pc.Border = 0;
                            pc.Colspan = 2;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            user = new Chunk((gender == 'F' ? "Her" : "His") + " Character and conduct is ");
                            points = new Chunk(conduct, headfont);

                            ph = new Phrase();
                            ph.Add(user);
                            ph.Add(points);
                            paragraph = new Paragraph();
                            paragraph.Add(ph);
                            pc = new PdfPCell(paragraph);
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            pc.SetLeading(0, 2.75f);
                            pc.Border = 0;
                            pc.Colspan = 2;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);


                            user = new Chunk("This certificate is issued at the request of the student/parent for the purpose of ", signfont);
                            points = new Chunk(purpose, headfont);

                            ph = new Phrase();
                            ph.Add(user);
                            ph.Add(points);
                            paragraph = new Paragraph();
                            paragraph.Add(ph);
                            pc = new PdfPCell(paragraph);
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            pc.SetLeading(0, 2.75f);
                            pc.Border = 0;
                            pc.Colspan = 2;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            pc = new PdfPCell(new Phrase(string.Empty));
                            pc.FixedHeight = 43.65f;
                            pc.Colspan = 2;
                            pc.Border = 0;
                            mastertable.AddCell(pc);


                            pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 2;
                            pc.Colspan = 2;
                            mastertable.AddCell(pc);

                            document.Add(mastertable);//Finally add the table to the pdf
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;
                        }
                        if (generateslno)
                        {
                            Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "SC");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        Msg = ex.Message;
                    }
                    finally
                    {
                        document.Close();
                        if (Msg == string.Empty)
                        {
                            Msg = "<table id='tblstudentid'>" + sb.ToString() + "</table>";
                            HttpContext.Current.Session["receiptno"] = "sc.pdf";
                        }
                    }
                    #endregion
                }
            }
        }
        return Msg;
        #endregion
    }
    #endregion
}
