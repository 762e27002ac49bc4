/*
 * Backs a student-certificate page whose Ajax methods the browser calls directly. FillStudent and
 * FillStudents return HTML for picking students. The PDF-producing Show methods then load rows
 * with CAPAdminDAL.GetStudentsByRolenos, write one page per student to a fixed file under
 * ~/TempPhotos, store that file name in Session["receiptno"] on success and return an HTML table
 * of the printed student ids, or a message. Numbered certificates start from a stored serial and
 * save the next free one afterwards. SaveIssuingCertificates logs issues, while ShowPeopleInGroup,
 * ShowFeeDetails and SaveDetails build HTML listings and letters from General and DAO data.
 */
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
    /// <summary>
    /// Admin data-access object. Each method that uses it assigns a fresh CAPAdminDAL here before
    /// its first call, so no method depends on an instance left by an earlier call.
    /// </summary>
    CAPAdminDAL objAdmin;
    /// <summary>
    /// roll is assigned inside ShowPeopleInGroup to the current row's roll number and read again
    /// later in the same loop pass. Several methods declare locals named course, which hide this
    /// field inside those methods.
    /// </summary>
    string course, semester, roll;
    /// <summary>
    /// tblReportBody collects the row markup of ShowPeopleInGroup, which resets it at the start of
    /// each call. reportHead holds the heading markup from General.ReportHead. It is computed when
    /// the instance is created and again in Page_Load, and ShowPeopleInGroup appends it above its
    /// listing.
    /// </summary>
    string tblReportBody = "", reportHead = General.ReportHead("Best Exam Order");
    students obj = new students();
    attendance objatt = new attendance();
    /// <summary>
    /// The methods that need General (ShowPeopleInGroup, ShowFeeDetails, CheckForVacations,
    /// SaveDetails) each create a local gen, which hides this field inside them.
    /// </summary>
    General gen = new General();
    /// <summary>
    /// Called from ShowPeopleInGroup to test isWardenStarred for each listed roll number.
    /// </summary>
    CAPEmpDAL objEmp = new CAPEmpDAL();

    /// <summary>
    /// Runs on every request. It refuses to work without a session and registers the class for Ajax
    /// calls. On the first request it maps the ctype query value to the page heading and
    /// initializes the course selector.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Turns off browser autofill for every field of the form, on postbacks as well as the
        // first load.
        Page.Form.Attributes.Add("autocomplete", "off");
        // The session check comes first. Without UserCode, the response gets a script that alerts
        // and closes the window, and the return skips Ajax registration and all of the
        // initialization below.
        if (Session["UserCode"] == null)
        {
            Response.Write("<script language='javascript'>alert('Session expired.');self.close();</script>");
            return;
        }
        // Registration with the Ajax library emits the client proxies for the [Ajax.AjaxMethod]
        // members of this class. It runs on postbacks too, so every rendered response includes the
        // proxies.
        Utility.RegisterTypeForAjax(typeof(Academics_StudyCertificate));

        if (!IsPostBack)
        {
            // Records the menu visit under the caller's UserId. Session["UserId"] must be present
            // as well as UserCode, because ToString is called on it directly.
            GeneralParams.MaintainMenuHistory(Session["UserId"].ToString(), "Student Credentials");
            // Sets the master page body's onload to the client function _onBodyLoad. The master
            // must contain a control with id MasterBody, otherwise the lookup returns null and
            // setting Attributes throws.
            HtmlGenericControl MBody = (HtmlGenericControl)Master.FindControl("MasterBody");
            MBody.Attributes.Add("onload", "_onBodyLoad()");

            // The certificate type arrives as the ctype query value and is kept in the hidden
            // field hdnType. Without the parameter, the field keeps the value it already had.
            if (Request.QueryString["ctype"] != null)
            {
                hdnType.Value=Request.QueryString["ctype"];
            }

            // Maps each two-letter type code to the heading text. A code outside SC, BC, CC, SL,
            // ND and FP leaves lblHead with its markup text. SC, BC, CC, SL and FP are the same
            // type strings the PDF methods pass to GetStudentsByRolenos.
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
        // The title and reportHead are set again on every request, postbacks included, after the
        // first-load block.
        Page.Title = "Exam Details";
        reportHead = General.ReportHead("Best Exam Order");
        // _InitializePage runs only on the first request and is not repeated on postbacks.
        if (!Page.IsPostBack)
        {
            _InitializePage();
        }
    }

    /// <summary>
    /// Returns an HTML fragment describing the student with roll number RollNo.
    /// GetParentsCorrespondenceDetails reports failure through Message. A non-empty Message becomes
    /// an error span. A null DataSet with an empty Message yields an empty string. Anything other
    /// than exactly one row in the first table yields the invalid-roll span.
    /// </summary>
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
                // The DataSet must hold at least two tables. With fewer, indexing Tables[1] throws
                // IndexOutOfRangeException, and nothing in this method catches it.
                DataTable dt2 = dsStudent.Tables[1];
                // Exactly one matching row is required. Zero rows and duplicate rows for the same
                // roll number both fall through to the invalid-roll message.
                if (dt.Rows.Count == 1)
                {
                    DataRow dr = dt.Rows[0];

                    // The hidden span spnRollNo carries the database StudentId for client script.
                    // Its text starts with a space, so a reader of the span must trim it before
                    // use.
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

    /// <summary>
    /// Returns a scrollable checklist of the students in one course, branch, semester and section,
    /// with every box checked in advance. Each row's first cell is hidden and holds StudentId. The
    /// visible cells are the checkbox, roll number and name. The 'R' flag is passed to
    /// GetStudentsByCourseBranch as it stands.
    /// </summary>
    [Ajax.AjaxMethod()]
    public string FillStudents(int CourseId, int BranchId, int SemesterId, int SectionId)
    {
        StringBuilder sb = new StringBuilder();
        objAdmin = new CAPAdminDAL();
        DataTable dtclass = objAdmin.GetStudentsByCourseBranch(CourseId, BranchId, SemesterId, SectionId, 'R');
        // dtclass is used without a null check, so GetStudentsByCourseBranch must always return a
        // table. An empty table produces the no-students message instead of the list.
        int Cnt = dtclass.Rows.Count;
        if (Cnt > 0)
        {
            sb.Append("<div style='height:400px;overflow-y:scroll'>");
            sb.Append("<table id='tblStudent' width='85%' cellpadding='2' cellspacing='0' class='popupTable'>");
            // The header checkbox and each row checkbox call client handlers that receive the
            // table id. That id, tblStudent, is the same one FillStudent emits for its
            // single-student table.
            sb.Append("<tr align='left' class='gvHeaderStyle'><td style='display:none'></td><td style='width:10%'><input type='checkbox' id='chkAll' checked='checked' onclick=\"OnClickHeaderCheckBox('tblStudent',1,this)\"/>All</td>");
            sb.Append("<td style='width:20%'>Roll No</td><td>Name</td></tr>");
            for (int i = 0; i < Cnt; i++)
            {
                DataRow dr = dtclass.Rows[i];
                // Checkbox ids are chk followed by the zero-based row index, for example chk0 for
                // the first student, so ids follow the row order of dtclass.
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


    /// <summary>
    /// Builds sc.pdf with one study-certificate page per student found for strRollNos. It returns
    /// either an HTML table whose rows hold the printed student ids or a message. When generateslno
    /// is true, pages are numbered from the stored serial and the next free number is written back.
    /// strRollNos is passed to GetStudentsByRolenos unchanged.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCertificate(string strRollNos,bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        // Type code SC selects the study-certificate data. The same code is the key for the serial
        // number saved after the loop.
        DataSet dSet = objAdmin.GetStudentsByRolenos(strRollNos, "SC");
        DataTable DTStudentsData = new DataTable();
        DataTable dt2 = new DataTable();
        // Both tables are taken only when the DataSet has at least two. Otherwise DTStudentsData
        // stays a new empty table, so a null or short DataSet ends in No data found rather than an
        // exception.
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

                // The page is 594.90 by 841.35 points, with left and right margins of 50 and top
                // and bottom margins of 20. That leaves 494.9 points of width for the 490-point
                // table built below.
                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 50, 50, 20, 20);
                // signfont (9 point) sets the fixed wording, headfont (9 point bold) sets the
                // values taken from the student row, and dotedlineFont (16 point bold underlined)
                // sets the title.
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);
                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                //Getting folder...
                string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                // The file name is fixed, and FileMode.Create creates or truncates it, so each
                // call replaces the sc.pdf of any earlier call. ShowStudyCertificate_Meltetra
                // writes the same path.
                String fileName = tempFolder + "sc.pdf";
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    // GetInstance binds the writer to the stream before Open. Content added
                    // afterwards goes to sc.pdf, and the file is complete only once the document
                    // is closed.
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        // Serial numbering starts from the first row's serialno, with 0 treated as
                        // 1. Example: serialno 57 and three students print No. 0057, No. 0058 and
                        // No. 0059, and 60 is saved as the next serial.
                        int slno=0;
                        if(generateslno)
                        {
                         slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                             slno = 1;
                        }
                         

                        // NewPage before each table puts every certificate on its own page. iText
                        // ignores NewPage on a page that has no content yet, so no blank page
                        // appears before the first student.
                        foreach (DataRow reader in DTStudentsData.Rows)
                        {
                            document.NewPage();

                            // A single-column table holds the whole certificate. Its width is
                            // locked at 490 points, so it does not scale with the page.
                            PdfPTable mastertable = new PdfPTable(1);
                            mastertable.TotalWidth = 490f;
                            mastertable.LockedWidth = true;
                            mastertable.DefaultCell.Border = 0;

                            // The 117-point empty cell leaves that much blank space at the top of
                            // every certificate before the title.
                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                            // HorizontalAlignment uses the iText element constants: 0 left, 1
                            // center, 2 right, 3 justified. The title is centered.
                            PdfPCell Mpoints = new PdfPCell(new Phrase("STUDY CERTIFICATE", dotedlineFont));
                            Mpoints.Border = 0;
                            Mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(Mpoints);


                            // The serial line appears only when numbering is on. PadLeft widens
                            // the number to four digits and never truncates: 7 prints 0007, while
                            // 12345 prints 12345.
                            if (generateslno)
                            {
                                top = new PdfPCell(new Phrase(string.Empty));
                                 top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0') ,headfont));
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                mastertable.AddCell(top);
                            }

                            // The date is read from General.ConvertUTCTimeToIndianTime as each
                            // page is built. In a .NET custom format the slash is replaced by the
                            // current culture's date separator.
                            top = new PdfPCell(new Phrase("Date :   " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 2;
                            mastertable.AddCell(top);


                            PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                            Chunk user = new Chunk("                  Certified  that  ", signfont);
                            // Gender decides the salutation and relation. An upper-cased F gives
                            // Miss. and D/o; any other value, including empty, gives Mr. and S/o.
                            // The SC data must supply gender, studentname, fathername,
                            // yearcoursename, branch, rollno and batch, because they are read by
                            // name.
                            Chunk firstname = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr.  ") + reader["studentname"].ToString(), headfont);
                            Chunk fatherName = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? " D/o " : " S/o  ") + reader["fathername"].ToString()  +",", headfont);
                            Chunk points = new Chunk("  is  a  student  of  ", signfont);
                            Chunk collegename = new Chunk(reader["yearcoursename"].ToString()+" -  ", headfont);
                            Chunk studytypename = new Chunk(reader["branch"].ToString()+" ", headfont);
                            Chunk course = new Chunk(" bearing  Pin  No.  ", signfont);
                            Chunk branch = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk joinedyear = new Chunk("  of  our  Institution  during  the  academic  year  ", signfont);
                            Chunk yearcourse = new Chunk(reader["batch"].ToString()+" .", headfont);

                            // The chunks are added in sentence order. Alternating signfont and
                            // headfont sets the fixed words and the student's data in different
                            // fonts within one flowing paragraph.
                            Phrase ph = new Phrase();
                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(fatherName);
                            ph.Add(points);
                            ph.Add(collegename);
                            ph.Add(studytypename);
                            ph.Add(course);
                            ph.Add(branch);
                            ph.Add(joinedyear);
                            ph.Add(yearcourse);

                            Paragraph paragraph = new Paragraph();
                            paragraph.Add(ph);
                            // The cell's leading is 0 fixed plus 3.25 times the font size. For the
                            // 9-point fonts here that gives 3.25 × 9 = 29.25 points between lines.
                            PdfPCell pc = new PdfPCell(paragraph);
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            pc.SetLeading(0, 3.25f);
                            pc.Border = 0;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            // A 43.65-point gap separates the body from the signature line.
                            listcell = new PdfPCell(new Phrase(string.Empty));
                            listcell.FixedHeight = 43.65f;
                            listcell.Border = 0;
                            mastertable.AddCell(listcell);

                            // The signature sits in a nested one-column table, right-aligned,
                            // which is added as one cell of mastertable.
                            PdfPTable ackno = new PdfPTable(1);

                            pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 2;
                            ackno.AddCell(pc);

                           
                            mastertable.AddCell(ackno);


                            // Each student's table is added only once it is complete. The student
                            // id is appended to the reply afterwards, so the returned list matches
                            // the pages in order.
                            document.Add(mastertable);//Finally add the table to the pdf
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;    
                        }
                        // The serial saved is slno after the loop, one past the last printed
                        // number. Its return value becomes Msg, so any non-empty text from
                        // UpdateCertificateTypeSerialno replaces the id table in the reply and
                        // leaves Session["receiptno"] unset.
                        if (generateslno)
                        {
                            Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "SC");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // An exception anywhere after Open makes Msg the exception text. The
                        // finally then skips the success branch, so the caller receives only that
                        // message.
                        Msg = ex.Message;
                    }
                    finally
                    {
                        // Close finishes the PDF whether or not an exception occurred. Here and in
                        // ShowStudyCertificate_Meltetra it runs before the success check; the
                        // other certificate methods close after setting Msg. Either order yields
                        // the same returned text.
                        document.Close();
                        if (Msg == string.Empty)
                        {
                            // On success the reply is a table with id tblstudentid holding one row
                            // per printed student id, and the session entry receiptno records the
                            // file written by this call.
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

    

    /// <summary>
    /// Same flow as ShowStudyCertificate, but for type SL: it writes sl.pdf with a course
    /// completion certificate per student. completedyear is printed as typed after joinedbatch. For
    /// example, joinedbatch A and completedyear B print A - B. The value is not checked or parsed.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCertificateLeaving(string strRollNos, string completedyear,bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        // Type SL also keys the serial. ShowCourseCompletion reads the same type, saves its serial
        // under SL and writes the same sl.pdf, so the two methods share one numbering sequence and
        // one output file.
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
                // This variant's empty-data message ends with a period, unlike the SC message.
                Msg = "No data found.";
            }
            else
            {
                #region "PDF Creation"

                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 50, 50, 20, 20);
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);
              
                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                //Getting folder...
                string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                String fileName = tempFolder + "sl.pdf";
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        // Same serial rule as the study certificate: start at the stored serialno,
                        // or at 1 when that value is 0.
                        int slno=0;
                        if(generateslno)
                        {
                         slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                             slno = 1;
                        }
                        foreach (DataRow reader in DTStudentsData.Rows)
                        {
                            // One page per student, with the page break first so each certificate
                            // starts at the top.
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

                            // On this certificate the date comes before the title. It sits in a
                            // 25-point fixed-height cell, and the trailing spaces keep the
                            // right-aligned text clear of the right edge.
                            top = new PdfPCell(new Phrase(" Date : " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "                       ", headfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 2;
                            top.FixedHeight = 25f;
                            mastertable.AddCell(top);

                            // The title uses greenfont, 16-point bold underlined Arial, set in
                            // black like every other font here.
                            PdfPCell Mpoints = new PdfPCell(new Phrase(" COURSE COMPLETION CERTIFICATE  ", greenfont));
                            Mpoints.Border = 0;
                            Mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(Mpoints);


                            if (generateslno)
                            {
                                // No font is given, so the number is set in iText's default font
                                // rather than headfont as on the SC page.
                                top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0')));
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                top.FixedHeight = 25f;
                                mastertable.AddCell(top);
                            }


                            PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                            Chunk user = new Chunk("              This  is  to   certify  that  ", signfont);
                            // The columns read here differ from SC. They are course and branchname
                            // instead of yearcoursename and branch, and joinedbatch opens the
                            // period that completedyear closes.
                            Chunk firstname = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                            Chunk fatherName = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? " D/o " : " S/o ") + reader["fathername"].ToString() + "  ", headfont);
                            Chunk points = new Chunk(" is  a  student  of  ", signfont);
                            Chunk yearcourse = new Chunk(reader["course"].ToString()+" (", headfont);
                            Chunk branchtype = new Chunk(reader["branchname"].ToString() + ") ", headfont);
                            Chunk course = new Chunk(" bearing Pin No.  ", signfont);
                            Chunk branch = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk joinedyear = new Chunk("  of  our  Institution  has  completed  the  course  work  during  the  academic  period  ", signfont);
                            Chunk coursePeriod = new Chunk(reader["joinedbatch"].ToString() + " - "+ completedyear, headfont);

                            Phrase ph = new Phrase();
                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(fatherName);
                            ph.Add(points);
                            ph.Add(yearcourse);
                            ph.Add(branchtype);
                            ph.Add(course);
                            ph.Add(branch);
                            ph.Add(joinedyear);
                            ph.Add(coursePeriod);


                            Paragraph paragraph = new Paragraph();
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            paragraph.Add(ph);
                            PdfPCell pc = new PdfPCell(paragraph);

                            // Leading 3.25 times the 9-point font gives 29.25 points per line, as
                            // on the study certificate.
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
                            // The id is recorded only after the page's table is added, so a
                            // failure during a page leaves that student out of any list.
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;
                        }
                        if (generateslno)
                        {
                            // Writes the next SL serial, one past the last printed number. A
                            // non-empty return replaces the success reply.
                            Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "SL");
                        }
                        #endregion
                    }
                    catch (Exception ex)
                    {
                        // The exception text becomes the reply, and the success branch in finally
                        // is skipped.
                        Msg = ex.Message;
                    }
                    finally
                    {
                        // The success reply and the session entry are set before Close here.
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


    /// <summary>
    /// Writes bc.pdf with one bonafide certificate per student of type BC, optionally
    /// serial-numbered. A second paragraph gives the date of birth in figures and in words.
    /// relievedyear closes the period after joinedbatch. Unlike the SC and SL methods, a null
    /// DataSet or one with fewer than two tables returns Error while getting data.
    /// </summary>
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
            // At least two tables are required before anything is read. DTStudentsData then comes
            // straight from the DataSet, so the null test below guards a null first table.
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
                        // signfont and headfont are 12 point here, against 9 point in the other
                        // certificates, so a leading of 3.25 gives 39 points between lines.
                        Font signfont = FontFactory.GetFont("Monotype Corsiva", 12, Font.NORMAL, BaseColor.Black);
                        Font headfont = FontFactory.GetFont("Arial", 12, Font.BOLD, BaseColor.Black);
                        Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                        Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                        Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                        Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);

                       
                       
                        Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                        Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                        Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                        //Getting folder...
                        string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                        String fileName = tempFolder + "bc.pdf";
                        // Writes bc.pdf. ShowBonafideCertificate_Meltetra writes the same path
                        // and, on success, sets the same session value.
                        using (FileStream stream = new FileStream(fileName, FileMode.Create))
                        {
                            PdfWriter writer = PdfWriter.GetInstance(document, stream);

                            try
                            {
                                document.Open();
                                #region "PRINTING"
                                // The serial starts at the first row's serialno, or 1 when that is
                                // 0. ShowBonafideCertificate_Meltetra reads and saves the same BC
                                // serial.
                                int slno=0;
                        if(generateslno)
                        {
                         slno = Convert.ToInt32(DTStudentsData.Rows[0]["serialno"]);
                            if (slno == 0)
                             slno = 1;
                        }
                                foreach (DataRow reader in DTStudentsData.Rows)
                                {
                                    // Each student starts a new page. The first call has no effect
                                    // because the page is still empty.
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
                                         // The number prints as No . with a space before the
                                         // period, for example No . 0042.
                                         top = new PdfPCell(new Phrase("No . " + slno.ToString().PadLeft(4, '0') ,headfont));
                                        top.Border = 0;
                                        top.HorizontalAlignment = 0;
                                        mastertable.AddCell(top);
                                    }

                                    // The date is right-aligned in dd/MM/yyyy form, read at the
                                    // moment each page is built.
                                    top = new PdfPCell(new Phrase("Date : " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                                    top.Border = 0;
                                    top.HorizontalAlignment = 2;
                                    mastertable.AddCell(top);


                                    PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));


                                    Chunk user = new Chunk("                   Certified that ", signfont);
                                    // An upper-cased F gives Miss. and D/o Sri; anything else
                                    // gives Mr. and S/o Sri.
                                    Chunk firstname = new Chunk("   " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                    Chunk fatherName = new Chunk("  " + (reader["gender"].ToString().ToUpper() == "F" ? " D/o Sri  " : " S/o  Sri")  + reader["fathername"].ToString() + ",", headfont);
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
                                    ph.Add(fatherName);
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

                                    // reader["dob"] is printed in its string form and also passed
                                    // as that string to General.ConvertDateToWords. The column's
                                    // text must therefore be in a form that method accepts.
                                    Chunk dobFigures = new Chunk("               As  per the  SSC  Certificate, the  Date  of  Birth  of  the  candidate  is   " + reader["dob"].ToString() + " ( in words  ", signfont);
                                    Chunk dobWords = new Chunk(General.ConvertDateToWords(reader["dob"].ToString())+" )", signfont);

                                    ph.Add(dobFigures);
                                    ph.Add(dobWords);

                                    // The date-of-birth paragraph is a separate cell with the same
                                    // leading and justification, so it starts on its own line
                                    // below the main statement.
                                    paragraph = new Paragraph();
                                    paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                                    paragraph.Add(ph);
                                    pc = new PdfPCell(paragraph);

                                    pc.SetLeading(0, 3.25f);
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 3;
                                    mastertable.AddCell(pc);

                                    listcell = new PdfPCell(new Phrase(string.Empty));
                                    // A 45-point gap sits before the signature, slightly larger
                                    // than the 43.65 used in the SC and SL pages.
                                    listcell.FixedHeight = 45f;
                                    listcell.Border = 0;
                                    mastertable.AddCell(listcell);

                                    PdfPTable ackno = new PdfPTable(1);

                                    pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 2;
                                    ackno.AddCell(pc);

                                    mastertable.AddCell(ackno);


                                    // The table is added to the document first, then the student
                                    // id goes into the reply table.
                                    document.Add(mastertable);//Finally add the table to the pdf
                                    sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                                    if (generateslno) slno += 1;
                                }
                                if (generateslno)
                                {
                                    // Saves the next BC serial. A non-empty return from the data
                                    // layer becomes the reply in place of the id table.
                                    Msg = objAdmin.UpdateCertificateTypeSerialno(slno, "BC");
                                }
                                #endregion
                            }
                            catch (Exception ex)
                            {
                                // The exception text is returned, and the success branch in
                                // finally does not run.
                                Msg = ex.Message;
                            }
                            finally
                            {
                                // Success sets the reply to the id table and records bc.pdf in the
                                // session before the document is closed.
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
                // A DataSet with fewer than two tables gets this message. The null DataSet case
                // below returns the same text.
                Msg = "Error while getting data";
            }
        }
        else
        {
            Msg = "Error while getting data";
        }

        return Msg;
    }


    /// <summary>
    /// Writes cc.pdf: for each student of type CC, a to-whom-it-may-concern letter stating which
    /// original certificates the student submitted and that it is issued for a passport
    /// application. There is no serial numbering. The academic period comes from
    /// General.AcadamicYear, not from the row or an argument.
    /// </summary>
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
                // DTStudentsData is local to this branch, so its null and empty checks only run
                // once two tables are present.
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
                        Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);
                        Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                        Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                        Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                        Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                        Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);



                        Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                        Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                        Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                        //Getting folder...
                        string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                        String fileName = tempFolder + "cc.pdf";
                        // Writes cc.pdf. FileMode.Create replaces any file left by an earlier
                        // call.
                        using (FileStream stream = new FileStream(fileName, FileMode.Create))
                        {
                            PdfWriter writer = PdfWriter.GetInstance(document, stream);

                            try
                            {
                                document.Open();
                                #region "PRINTING"
                                
                                // No serial logic in this method. Every row is printed and listed
                                // in the reply in the order the data layer returns it.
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

                                    // The date comes from General.IndianDateFormat rather than a
                                    // dd/MM/yyyy format string.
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

                                    // Convert.ToChar needs a one-character value. A longer string
                                    // throws FormatException, and a database null throws
                                    // InvalidCastException, both caught below. The comparison with
                                    // 'F' is case-sensitive, unlike the upper-cased tests in the
                                    // SC, SL and BC methods.
                                    char gender = Convert.ToChar(reader["gender"]);
                                    Chunk user = new Chunk("              This  is  to   certify  that  ", signfont);
                                    Chunk firstname = new Chunk(" " + (gender == 'F' ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                    Chunk fatherName = new Chunk(" " + (gender == 'F' ? " D/o  Sri  " : " S/o  Sri  ") + reader["fathername"].ToString() + "  ", headfont);
                                    Chunk points = new Chunk(" is  a  bonafide  student  of  our  college, ", signfont);
                                    Chunk collegename = new Chunk(" bearing  PinNo.  ", signfont);
                                    Chunk course = new Chunk(reader["rollno"].ToString()+"  of  ", headfont);
                                    Chunk studytypename = new Chunk(reader["YearCourseName"].ToString(), headfont);
                                    // The branch is shown in parentheses only when branchname is
                                    // non-empty. Otherwise an empty chunk keeps its place, so the
                                    // sentence order stays fixed.
                                    Chunk yearcourse = new Chunk(reader["branchname"].ToString() != string.Empty ? "( " + reader["branchname"].ToString() + ") ": string.Empty, headfont);
                                    Chunk completeyear = new Chunk("  during  the  academic  period  ", signfont);
                                    // The period is General.AcadamicYear followed by a full stop,
                                    // the same for every student in the call.
                                    Chunk passingout = new Chunk(General.AcadamicYear + ".", headfont);
                                    Phrase ph = new Phrase();
                                    ph.Add(user);
                                    ph.Add(firstname);
                                    ph.Add(fatherName);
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
                                    // This spacer is 15.65 points, shorter than in the other
                                    // certificates, because the submitted-documents block follows
                                    // directly.
                                    listcell.FixedHeight = 15.65f;
                                    listcell.Border = 0;
                                    mastertable.AddCell(listcell);

                                    PdfPTable ackno = new PdfPTable(1);
                                    // The documents block is a nested table of separate cells: an
                                    // intro line using She or He, two numbered items, the issue
                                    // purpose and the signature. Fixed heights of 20.65, 43.65 and
                                    // 40 points spread them down the page.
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

                                    // The purpose text here is fixed. No argument changes it, and
                                    // only the pronoun follows gender.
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
                                    // The student id is recorded after the page's table is added.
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
                                // Success sets the reply to the id table and records cc.pdf in the
                                // session, then the document is closed.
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
                // The same message covers a DataSet with fewer than two tables and a null DataSet.
                Msg = "Error while getting data";
            }
        }
        else
        {
            Msg = "Error while getting data";
        }

        return Msg;
    }


    /// <summary>
    /// Writes fp.pdf: for each student, a fee-paid letter listing that student's positive fee
    /// payments and their total, in figures and in words. Fees for all roll numbers come from one
    /// GetStudentFees call and are filtered per student. A non-empty purpose adds an issued-for
    /// line. There is no serial numbering.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowFeepaidLetter(string strRollNos,string purpose)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        // The fee DataSet is fetched first. A null result returns Error while getting fees without
        // calling GetStudentsByRolenos.
        DataSet dSetFees = objAdmin.GetStudentFees(strRollNos,true);
        if (dSetFees != null)
        {
            // dtFees is the first table. It is read without checking that the DataSet holds any
            // table.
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

                            // Margins here are 40 on each side, so 514.9 points of width remain
                            // for the 510-point table below.
                            Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 40, 40, 20, 20);
                            Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);
                            Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                            Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                            Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                            Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                            Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);



                            Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                            Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                            Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                            //Getting folder...
                            string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                            String fileName = tempFolder + "fp.pdf";
                            // Writes fp.pdf. Each call replaces the previous file.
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
                                        // The table is 20 points wider than in the other
                                        // certificates, matching the narrower margins.
                                        mastertable.TotalWidth = 510f;
                                        mastertable.LockedWidth = true;
                                        mastertable.DefaultCell.Border = 0;

                                        PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                                        space.FixedHeight = 117f;
                                        space.Border = 0;
                                        mastertable.AddCell(space);

                                        PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                                        // The date uses General.IndianDateFormat, in a
                                        // right-aligned 25-point cell.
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
                                        Chunk fatherName = new Chunk(" " + (gender == 'F' ? " D/o Sri  " : " S/o Sri  ") + reader["fathername"].ToString() + "  ", headfont);
                                        Chunk points = new Chunk(" is  a  bonafide  student  of  our  institution  having  admitted  in  ", signfont);
                                        Chunk collegename = new Chunk(reader["yearcoursename"].ToString(), headfont);
                                        // The branch phrase in branchname is added only when
                                        // branchname is non-empty; otherwise an empty chunk stands
                                        // in.
                                        Chunk studytypename = new Chunk(reader["branchname"].ToString()!=string.Empty? " in " +  reader["branchname"].ToString() : string.Empty, headfont);
                                        Chunk course = new Chunk("  for  the  academic  year ", signfont);
                                        Chunk yearcourse = new Chunk(General.AcadamicYear, headfont);
                                        Chunk completeyear = new Chunk("  bearing  pin No.  ", signfont);
                                        Chunk passingout = new Chunk(reader["rollno"].ToString() + ".", headfont);
                                        Phrase ph = new Phrase();
                                        ph.Add(user);
                                        ph.Add(firstname);
                                        ph.Add(fatherName);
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

                                        // The sentence before the fee table repeats
                                        // General.AcadamicYear, so it matches the year stated in
                                        // the paragraph above.
                                        pc = new PdfPCell(new Phrase((gender == 'F' ? "She  " : "He  ") + "has  paid  the  following  fee  for  the academic  year  " + General.AcadamicYear+".", signfont));
                                        pc.Border = 0;
                                        pc.HorizontalAlignment = 0;
                                        mastertable.AddCell(pc);

                                        listcell = new PdfPCell(new Phrase(string.Empty));
                                        listcell.FixedHeight = 20.65f;
                                        listcell.Border = 0;
                                        mastertable.AddCell(listcell);

                                        // The fee table uses relative column widths 10:40:30.
                                        // Locked at 300 points, these come to 37.5, 150 and 112.5
                                        // points.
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
                                        // Keeps only the fee rows whose paidamount is above 0 and
                                        // whose rollno equals this student's roll number. Example:
                                        // payments of 25000, 0 and 3000 give two lines numbered 1
                                        // and 2 and a total of 28000.
                                        DataRow[] rows=dtFees.Select("paidamount>0 and rollno='" + reader["rollno"] + "'");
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

                                            // Each amount is formatted by
                                            // General.IndianCultureAmount with false and suffixed
                                            // with /-. The total below is formatted the same way.
                                            pc = new PdfPCell(new Phrase(General.IndianCultureAmount(amount, false) + "/- ", signfont));
                                            pc.HorizontalAlignment = Element.ALIGN_RIGHT;
                                            pc.VerticalAlignment = Element.ALIGN_MIDDLE;
                                            pc.FixedHeight = 25f;
                                            tblFees.AddCell(pc);

                                            // The total is summed as double from the same
                                            // converted values that are printed, so the Total row
                                            // always equals the sum of the listed lines.
                                            total += amount;
                                            S++;
                                        }

                                        // The Total label spans the first two columns, so the
                                        // total sits under the amount column.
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
                                        // Width and alignment are table properties applied when
                                        // the table is laid out, so setting them after the cells
                                        // are added still takes effect.
                                        tblFees.TotalWidth = 300f;             
                                        tblFees.LockedWidth = true;
                                        pc.HorizontalAlignment = Element.ALIGN_CENTER;
                                        mastertable.AddCell(tblFees);
                                        
                                        PdfPTable ackno = new PdfPTable(1);

                                        // The amount in words comes from the total converted to
                                        // decimal. A student with no positive payments gets an
                                        // empty list, a Total of zero and the words for zero.
                                        AmountInWords.AmountInWords awords = new AmountInWords.AmountInWords();
                                        pc = new PdfPCell(new Phrase("( Rupees " + awords.ConvertIntoWords(Convert.ToDecimal(total)) + " )", headfont));
                                        pc.Border = 0;
                                        ackno.AddCell(pc);

                                        listcell = new PdfPCell(new Phrase(string.Empty));
                                        listcell.FixedHeight = 15.65f;
                                        listcell.Border = 0;
                                        ackno.AddCell(listcell);

                                        // The comparison is with string.Empty, so a null purpose
                                        // still passes and prints the fixed sentence with nothing
                                        // after it.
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
                                        // The student id is recorded after the page is added.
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
                                    // Success sets the reply and records fp.pdf before the
                                    // document is closed.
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
                            // Students' data present but with no rows ends here, after the fees
                            // were already fetched.
                            Msg = "No data found";
                        }
                    }
                }
                else
                {
                    // A student DataSet with fewer than two tables gets this message. A null
                    // student DataSet below gets the same text.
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


    /// <summary>
    /// Records that certificatetype was issued to each id in arrstudentid, stamped with the current
    /// time and the session's UserId, through one SaveStudentIssuedCertificates call. It returns SE
    /// when no positive UserId is in session, and otherwise whatever the data layer returns.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string SaveIssuingCertificates(int[] arrstudentid, string certificatetype)
    {
        string message = string.Empty;
        int userid = 0;
        if (HttpContext.Current.Session["UserId"] != null)
        {
            // Convert.ToInt16 limits the user id to 32767. A larger value throws
            // OverflowException, which is not caught here. The issuedby column is Int16 to match.
            userid = Convert.ToInt16(HttpContext.Current.Session["UserId"]);
        }
        if (userid > 0)
        {
            // The column names and types of this table are what SaveStudentIssuedCertificates
            // receives, so renaming a column changes what the data layer sees.
            DataTable dtIssueData = new DataTable();
            dtIssueData.Columns.Add("studentid", typeof(int));
            dtIssueData.Columns.Add("certificatetype", typeof(string));
            dtIssueData.Columns.Add("issuedon", typeof(DateTime));
            dtIssueData.Columns.Add("issuedby", typeof(Int16));

            // Builds one row per array element. Duplicate ids become duplicate rows, and an empty
            // array sends an empty table. Each row calls ConvertUTCTimeToIndianTime separately, so
            // rows from one call can carry slightly different stamps.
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

    /// <summary>
    /// Renders issued-certificate history, one row per record with roll number, name, issue dates
    /// and issuer names. An empty table yields an empty string. CertificateType is inserted as the
    /// heading text in front of the fixed words.
    /// </summary>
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
                // issueddates and usernames arrive as comma-joined lists. Trim followed by
                // TrimEnd(',') removes surrounding spaces and then trailing commas, so 'a, b, '
                // becomes 'a, b'.
                sb.Append("<td align='left'>" + dr["issueddates"].ToString().Trim().TrimEnd(',') + "</td>");
                sb.Append("<td align='left'>" + dr["usernames"].ToString().Trim().TrimEnd(',') + "</td>");
                sb.Append("</tr>");
            }
            sb.Append("</table>");
           
        }
        return sb.ToString();
    }

    #region "Raldezo"

    /// <summary>
    /// A second bonafide layout under type BC. It writes the same bc.pdf and uses the same serial
    /// key as ShowBonafideCertificate, but with near-zero margins and an unlocked table width. It
    /// adds a to-whom-it-may-concern heading, the student's address and a computed completion year,
    /// and has no date-of-birth paragraph.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowBonafideCertificate_Meltetra(string strRollNos, bool generateslno)
    {
        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        // Type BC, as in ShowBonafideCertificate, so both methods read the same student columns
        // and advance the same serial.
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

                        // Margins of 1.16 points leave 592.58 points of width. mastertable sets no
                        // TotalWidth, so iText's default of 80 percent of that width, about 474
                        // points, applies.
                        Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 1.16f, 1.16f, 1.16f, 1.16f);
                        Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);                        
                        Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                        Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                        Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);                       
                        Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                        Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);
                        Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                        Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                        Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                        //Getting folder...
                        string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                        String fileName = tempFolder + "bc.pdf";
                        // Writes bc.pdf, the same file ShowBonafideCertificate writes.
                        using (FileStream stream = new FileStream(fileName, FileMode.Create))
                        {
                            PdfWriter writer = PdfWriter.GetInstance(document, stream);

                            try
                            {
                                document.Open();
                                #region "PRINTING"
                                // The serial starts at the stored value, or 1 when that is 0, and
                                // the next free number is saved after the loop.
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

                                    // The title reads BONAFIDE CERTIFICATE, centered in the
                                    // underlined 16-point font.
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

                                    // Empty 20-point cells act as vertical spacers above and below
                                    // the date.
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

                                    // A second heading line, centered in the same underlined font
                                    // as the title.
                                    top = new PdfPCell(new Phrase("TO WHOM SO EVER IT MAY CONCERN", dotedlineFont));                                   
                                    top.Border = 0;                                   
                                    top.HorizontalAlignment = 1;
                                    mastertable.AddCell(top);

                                    PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));


                                    // Same Convert.ToChar and case-sensitive 'F' test as in the
                                    // custodian certificate.
                                    char gender = Convert.ToChar(reader["gender"]);
                                    Chunk user = new Chunk("                   This is to certify that ", signfont);
                                    Chunk firstname = new Chunk("   " + (gender == 'F' ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                                    // The word Address ends the father chunk, and the address
                                    // column follows as its own chunk.
                                    Chunk fatherName = new Chunk("  " + (gender == 'F' ? " D/o Sri  " : " S/o  Sri") + reader["fathername"].ToString() + " Address ", headfont);
                                    Chunk address = new Chunk(reader["address"].ToString(), headfont);
                                    Chunk points = new Chunk((gender == 'F' ? "She" : "He") + "  was admitted in to our college in " + reader["coursename"].ToString() + " ", signfont);
                                    Chunk collegename = new Chunk(reader["branchname"].ToString(), headfont);
                                    Chunk studytypename = new Chunk(" Course with Hall ticket No.", signfont);
                                    Chunk course = new Chunk(reader["rollno"].ToString(), headfont);
                                    Chunk branch = new Chunk("  during the ", signfont);
                                    Chunk joinedyear = new Chunk(reader["joinedbatch"].ToString(), headfont);
                                    // The completion year is acadamicbatch plus noofyears, each
                                    // converted with Convert.ToInt16, so the sum is an int. For
                                    // example, 100 and 4 print A.Y 104. A null or non-numeric
                                    // value throws, and the exception text becomes the reply.
                                    Chunk yearcourse = new Chunk(" and the course will be completed by A.Y " + (Convert.ToInt16(reader["acadamicbatch"]) + Convert.ToInt16(reader["noofyears"])) +  ".", headfont);
                                    // No font is given, so this chunk is set in iText's default
                                    // font.
                                    Chunk yearcourse1 = new Chunk(" Now " + (gender == 'F' ? "she" : "he") + " is studying in ");
                                    Chunk yearname = new Chunk(reader["yearname"].ToString(), headfont);
                                    Phrase ph = new Phrase();
                                    ph.Add(user);
                                    ph.Add(firstname);
                                    ph.Add(fatherName);
                                    ph.Add(address);
                                    ph.Add(points);
                                    ph.Add(collegename);
                                    ph.Add(studytypename);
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

                                    // PRINCIPAL is added directly to mastertable rather than
                                    // through a nested table, right-aligned.
                                    pc = new PdfPCell(new Phrase("PRINCIPAL", headfont));
                                    pc.Border = 0;
                                    pc.HorizontalAlignment = 2;
                                    mastertable.AddCell(pc);                                    

                                    document.Add(mastertable);//Finally add the table to the pdf
                                    sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                                    if (generateslno) slno += 1;
                                } //end foreach

                                // Saves the next BC serial. A non-empty return becomes the reply
                                // in place of the id table.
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
                                // Success sets the reply to the id table and records bc.pdf, then
                                // the document is closed.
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
                // A DataSet with fewer than two tables gets this message, and so does a null
                // DataSet below.
                Msg = "Error while getting data";
            }
        }
        else
        {
            Msg = "Error while getting data";
        }
        return Msg;
    }


    /// <summary>
    /// A second writer of sl.pdf for type SL, using a two-column layout. It prints the conduct text
    /// from the caller and a fixed line on medium and results. A final row pairs a date with the
    /// signature caption. Serial handling matches the other numbered methods and shares the SL
    /// serial with ShowStudyCertificateLeaving.
    /// </summary>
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
            // Takes the first two tables only when there are at least two. Otherwise the empty
            // table leads to No data found.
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

                // Near-zero margins as in ShowBonafideCertificate_Meltetra. With no locked width,
                // the table takes iText's default share of the page width.
                Document document = new Document(new iTextSharp.text.Rectangle(594.90f, 841.35f), 1.16f, 1.16f, 1.16f, 1.16f);
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);

                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                //Getting folder...
                string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                String fileName = tempFolder + "sl.pdf";
                // Writes sl.pdf, replacing whatever ShowStudyCertificateLeaving or an earlier call
                // left there.
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        // The serial starts at the stored value, or 1 when that is 0.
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

                            // Two columns: every cell that must fill the width sets Colspan 2, and
                            // only the last two cells, date and signature caption, share a row.
                            // iText does not lay out an incomplete final row, so removing either
                            // of the two would drop the other as well.
                            PdfPTable mastertable = new PdfPTable(2);
                            mastertable.DefaultCell.Border = 0;

                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            space.Colspan = 2;
                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));
                            // The title comes first here, followed by a 20-point spacer and then
                            // the date, each spanning both columns.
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
                                // No font is given, so the number uses iText's default font.
                                top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0')));
                                top.Colspan = 2;
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                top.FixedHeight = 25f;
                                mastertable.AddCell(top);
                            }

                            PdfPCell listcell = new PdfPCell(new Phrase(string.Empty));

                            Chunk user = new Chunk("This  is  to   certify  that  ", signfont);
                            Chunk firstname = new Chunk(" " + (reader["gender"].ToString().ToUpper() == "F" ? "Miss. " : "Mr. ") + reader["studentname"].ToString(), headfont);
                            Chunk fatherName = new Chunk(" bearing hall ticket ", signfont);
                            Chunk address = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk points = new Chunk(" studied " + reader["course"].ToString() + " in ", signfont);
                            Chunk collegename = new Chunk(reader["branchname"].ToString(), headfont);
                            // The end year is acadamicbatch plus noofyear, each through
                            // Convert.ToInt16; this column name has no trailing s, unlike the
                            // bonafide variant. joinedbatch is printed as text before the dash.
                            Chunk course = new Chunk(" during the period " + reader["joinedbatch"].ToString() + "-" + Convert.ToString(Convert.ToInt16(reader["acadamicbatch"]) + Convert.ToInt16(reader["noofyear"])), headfont);
                            Chunk branch = new Chunk(" as regular full time programme, from \"Northfield Institute of Technology, Riverside, Lakeview(Dt)\" ,affilicated to JNT university, Kakinada & recognized by AICTE, and has completed the course duration.", signfont);
                            Phrase ph = new Phrase();
                            ph.Add(user);
                            ph.Add(firstname);
                            ph.Add(fatherName);
                            ph.Add(address);
                            ph.Add(points);
                            ph.Add(collegename);
                            ph.Add(course);
                            ph.Add(branch);

                            Paragraph paragraph = new Paragraph();
                            paragraph.Alignment = Element.ALIGN_JUSTIFIED_ALL;
                            paragraph.Add(ph);
                            PdfPCell pc = new PdfPCell(paragraph);

                            // Leading of 2.75 here, so 2.75 × 9 = 24.75 points per line in the
                            // 9-point fonts.
                            pc.SetLeading(0, 2.75f);
                            pc.Border = 0;
                            pc.Colspan = 2;
                            pc.HorizontalAlignment = 3;
                            mastertable.AddCell(pc);

                            user = new Chunk("Medium of instruction is English, ", signfont);
                            // The results sentence is fixed text. Only the pronoun depends on
                            // gender, using the upper-cased F test.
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

                            // The conduct value is printed as passed in, in headfont, after the
                            // fixed wording.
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

                            // The footer date uses General.IndianDateFormat while the header uses
                            // dd/MM/yyyy. Both read the time source separately.
                            pc = new PdfPCell(new Phrase("Date:" + General.IndianDateFormat(General.ConvertUTCTimeToIndianTime()), signfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 0;
                            mastertable.AddCell(pc);

                            pc = new PdfPCell(new Phrase("Signature of the head of the institute with seal", signfont));
                            pc.Border = 0;
                            pc.HorizontalAlignment = 2;
                            mastertable.AddCell(pc);

                            document.Add(mastertable);//Finally add the table to the pdf
                            // The student id is recorded after the page is added.
                            sb.Append("<tr><td>" + reader["studentid"].ToString() + "</td></tr>");
                            if (generateslno) slno += 1;
                        }
                        if (generateslno)
                        {
                            // Saves the next SL serial, shared with ShowStudyCertificateLeaving. A
                            // non-empty return replaces the success reply.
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
                        // Success sets the reply and records sl.pdf before the document is closed.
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

    /// <summary>
    /// A study-and-conduct layout under type SC that writes sc.pdf and shares the SC serial with
    /// ShowStudyCertificate. It adds the admission number, a course phrase chosen by courseid, an
    /// optional branch, the caller's conduct text and purpose, and the year from
    /// General.AcadamicYear.
    /// </summary>
    [Ajax.AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowStudyCertificate_Meltetra(string strRollNos, string conduct, bool generateslno, string purpose)
    {
        #region "For Meltetra only"

        StringBuilder sb = new StringBuilder();
        string Msg = string.Empty;

        objAdmin = new CAPAdminDAL();
        // Type SC, the same data ShowStudyCertificate reads. This layout also needs admissionno,
        // yearname and courseid.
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
                
                
                Font signfont = FontFactory.GetFont("Monotype Corsiva", 9, Font.NORMAL, BaseColor.Black);
                Font headfont = FontFactory.GetFont("Arial", 9, Font.BOLD, BaseColor.Black);
                Font subHeadFont = FontFactory.GetFont("Times-Roman", 22, Font.BOLD, BaseColor.Black);
                Font sub2HeadFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD, BaseColor.Black);
                Font greenfont = FontFactory.GetFont("Arial", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font bluebigFont = FontFactory.GetFont("Times-Roman", 12, Font.BOLD, BaseColor.Black);

                Font dotedlineFont = FontFactory.GetFont("Times-Roman", 16, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
                Font smallFont = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
                Font msgfont = FontFactory.GetFont("Times-Roman", 9, Font.BOLD, BaseColor.Black);
                //Getting folder...
                string tempFolder = HttpContext.Current.Server.MapPath("~/TempPhotos/");
                String fileName = tempFolder + "sc.pdf";
                // Writes sc.pdf, the same path ShowStudyCertificate uses.
                using (FileStream stream = new FileStream(fileName, FileMode.Create))
                {
                    PdfWriter writer = PdfWriter.GetInstance(document, stream);

                    try
                    {
                        document.Open();
                        #region "PRINTING"
                        // The serial starts at the stored value, or 1 when that is 0, and the next
                        // free number is saved after the loop.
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

                            // Two-column table: the admission-number and date cells are the only
                            // pair sharing a row, and every other cell spans both columns. Keeping
                            // both cells of that pair keeps the row complete.
                            PdfPTable mastertable = new PdfPTable(2);

                            mastertable.DefaultCell.Border = 0;

                            PdfPCell space = new PdfPCell(new Phrase(string.Empty));
                            space.FixedHeight = 117f;
                            space.Border = 0;
                            space.Colspan = 2;

                            mastertable.AddCell(space);

                            PdfPCell top = new PdfPCell(new Phrase(string.Empty));

                            // The title reads STUDY /CONDUCT CERTIFICATE, centered across both
                            // columns.
                            PdfPCell mpoints = new PdfPCell(new Phrase("STUDY /CONDUCT CERTIFICATE", dotedlineFont));
                            mpoints.Colspan = 2;
                            mpoints.Border = 0;
                            mpoints.HorizontalAlignment = 1;
                            mastertable.AddCell(mpoints);

                            if (generateslno)
                            {
                                top = new PdfPCell(new Phrase(string.Empty));
                                top = new PdfPCell(new Phrase("No. " + slno.ToString().PadLeft(4, '0'), headfont));
                                top.Colspan = 2;
                                top.Border = 0;
                                top.HorizontalAlignment = 0;
                                mastertable.AddCell(top);
                            }
                            // The admission number sits left in the first column and the date
                            // right in the second.
                            top = new PdfPCell(new Phrase("Admission No:" + reader["admissionno"].ToString(), signfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 0;
                            mastertable.AddCell(top);

                            top = new PdfPCell(new Phrase("Date :   " + General.ConvertUTCTimeToIndianTime().ToString("dd/MM/yyyy") + "   ", headfont));
                            top.Border = 0;
                            top.HorizontalAlignment = 2;
                            mastertable.AddCell(top);


                            // Same Convert.ToChar and case-sensitive 'F' test as in the custodian
                            // certificate.
                            char gender = Convert.ToChar(reader["gender"]);
                            Chunk user = new Chunk("This is to certify that", signfont);
                            Chunk firstname = new Chunk(" " + (gender == 'F' ? "Miss. " : "Mr.  ") + reader["studentname"].ToString(), headfont);
                            Chunk fatherName = new Chunk(" HT No. ", signfont);
                            Chunk htno = new Chunk(reader["rollno"].ToString(), headfont);
                            Chunk d = new Chunk(gender == 'F' ? "D/o" : "S/o", signfont);
                            Chunk father = new Chunk(reader["fathername"].ToString(), headfont);
                            Chunk points = new Chunk(" is studying ", signfont);
                            Chunk collegename = new Chunk(reader["yearname"].ToString(), headfont);
                            Chunk coursename = null;
                            // courseid picks a fixed course phrase: 1 engineering, 2 MCA, 3 MBA, 4
                            // M.Tech. Any other value leaves the phrase empty. Convert.ToInt16
                            // throws on a null or non-numeric value, and the exception text
                            // becomes the reply.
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
                            // With an empty branch, both the branch name and the word Branch are
                            // left out. With a value such as CSE, the text reads in CSE Branch.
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
                            ph.Add(fatherName);
                            ph.Add(htno);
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

                            // No font is given, so this opening chunk uses iText's default font
                            // while the conduct value uses headfont.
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
                            // purpose is printed as given. An empty value leaves the sentence
                            // ending after of.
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
                        // Saves the next SC serial. A non-empty return replaces the success reply.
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
                        // Close runs before the success check, as in ShowStudyCertificate.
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

    #region Public functions
    /// <summary>
    /// Returns an HTML listing of the active students in a course-branch-semester group and batch.
    /// An approval radio group and two text inputs sit above it, each student row ends with a radio
    /// button carrying that student's data, and numbered narrations follow below.
    /// </summary>
    [Ajax.AjaxMethod]
    public string ShowPeopleInGroup(int cbsId, int batchId, bool bShowAdd, bool bShowEdit)
    {
        string course, sem, abbr, semType;
        bool showCbs, showBatch;
       
        StringBuilder sb = new StringBuilder(2000);
        // Reset because tblReportBody is an instance field. Without the reset, a second call on
        // the same instance would append to the previous listing.
        tblReportBody = "";
        try
        {
            General gen = new General();
            // Outside an active academic period, the method returns this message at once instead
            // of markup.
            if (!gen.IsActivePeriod())
                return "Cannot view people. Not an active academic period";


            gen.GetCourseBranchYearSemester(cbsId, out course, out sem, out abbr, out semType, out showCbs, out showBatch);

            string reportBody = "<tr><td align='center' class='reportHeading2'> S.No.</td>";

            reportBody += gen.GetReportNarration("<td align='left' class='reportHeading2'>Roll No</td>");
            reportBody += "<td align='left' class='reportHeading2'> Name</td>";
            tblReportBody = "<div style='background-color:White'><table id='tblReport' class='reportStyle' width='95%' cellspacing='0' cellpadding='2'>";

            // ReadActiveStudents must return at least one table. The first is read without a
            // check, and any failure is caught below with its message returned.
            DataSet ds = gen.ReadActiveStudents(cbsId, batchId);
            DataTable dt = ds.Tables[0];

            int serialNo = 0;
            bool bShowRemarks = true;
            string _rType;
            foreach (DataRow dr in dt.Rows)
            {
                // Students with leftTheCollege true are skipped. A database null counts as still
                // enrolled.
                if (dr["leftTheCollege"] != DBNull.Value)
                {
                    if ((bool)dr["leftTheCollege"])
                        continue;
                }
                // General.GetEnum turns the recordType text into RecordType. NoReport emits a
                // short row and moves on. OverWritten and NoReportOnPreviousRecords emit a notice
                // row and then still produce the full row. Other values go straight to the full
                // row.
                RecordType recType = (RecordType)General.GetEnum(typeof(RecordType), dr["recordType"].ToString());
                switch (recType)
                {
                    case RecordType.NoReport:
                        tblReportBody += ("<tr>");
                        // The pre-increment shares the serial count with full rows, so a NoReport
                        // row takes the next number; after two full rows, it prints 3.
                        tblReportBody += ("<td class = 'cellBorder' align='center'> " + (++serialNo) + "</td>");
                        tblReportBody += ("<td align='left'>&nbsp; -  </td>");
                        tblReportBody += ("<td align='left' class = 'cellBorder'>" + dr["Lname"].ToString() + ", " + dr["Fname"].ToString() + "</td>");

                        tblReportBody += ("</tr>");
                        continue;

                    case RecordType.OverWritten:
                        // The Remarks header cell is added to reportBody only once, on the first
                        // notice row, guarded by bShowRemarks.
                        if (bShowRemarks) { reportBody += "<td width='25%' class='reportHeading2'>Remarks</td>"; bShowRemarks = false; }
                        tblReportBody += "<tr><td> </td><td colspan='6' height='40px' align='center' class='cellBorder'>(Entry in this cell has been changed)</td></tr>";
                        break;
                    case RecordType.NoReportOnPreviousRecords:
                        if (bShowRemarks) { reportBody += "<td width='25%' class='reportHeading2'>Remarks</td>"; bShowRemarks = false; }
                        tblReportBody += "<tr><td> </td><td colspan='6' height='40px' align='center' class='cellBorder'>(Sorry. Entry in the previous record(s) has been changed)</td></tr>";
                        break;
                }

                _rType = ((int)recType).ToString();

                // Notice rows take no serial number. Only the full row and the NoReport row
                // advance serialNo.
                serialNo++;
                bool bStarred = false;
                // The assignment inside the call sets the roll field to this row's RollNo before
                // isWardenStarred runs. The cells below read roll, so they depend on that
                // assignment.
                if (objEmp.isWardenStarred(roll = dr["RollNo"].ToString()))
                    bStarred = true;

                tblReportBody += "<tr><td align='center' class='cellBorder'>" + serialNo + "</td>";

                tblReportBody += gen.GetNarration(roll);
                tblReportBody += "<td class='cellBorder'>" + roll + "</td>";
                tblReportBody += "<td class='cellBorder'>" + dr["Lname"].ToString() + ", " + dr["Fname"].ToString() + "</td>";

                // DOB must be a non-null DateTime, since the cast throws on a database null. Its
                // short date string goes through EncodeDecode.Encode, and the first character of
                // the result is dropped before it is stored in a hidden cell whose id is the roll
                // number.
                DateTime _dt = (DateTime)dr["DOB"];
                EncodeDecode en = new EncodeDecode();
                String dob = en.Encode(_dt.ToShortDateString());
                string _dates = dob.Substring(1);
                tblReportBody += "<td align='left' class='cellBorder'>" + dr["CourseName"].ToString() + " - " + dr["BranchName"].ToString() + "</td>";
                tblReportBody += "<td align='left' class='cellBorder'>" + dr["White_Department"].ToString() + "</td>";
                
                 tblReportBody += "<td width='0%'  class='cellBorder'>" + (dr["RootId"] == DBNull.Value ? "NA" : dr["RootId"].ToString()) + "</td>";
                tblReportBody += "<td width='0%'  class='cellBorder'>" + (dr["Semester"].ToString()) + "</td>";
                tblReportBody += "<td style='display:none' id='" + roll + "'>" + _dates + "</td>";

                // When cgpa is present, the loop finds the cgpa column and selects this roll
                // number's rows with a non-null cgpa, sorted descending, then shows the first,
                // which is the highest. For example, rows with 7.2 and 8.1 for one roll show 8.1.
                if (dr["cgpa"] != System.DBNull.Value )
                {
                    for (int i = 0; i < dt.Columns.Count; ++i)
                    {
                        if (dt.Columns[i].ToString() == "cgpa")
                        {
                            DataRow[] cgpaRows = dt.Select("cgpa is not NULL and rollNo='" + dr["RollNo"].ToString() + "'", dt.Columns[i].ToString() + " DESC");
                            if (cgpaRows.Length > 0)
                                tblReportBody += "<td align='center' class='cellBorder'>" + (cgpaRows[0]["cgpa"] == System.DBNull.Value ? "NA" : cgpaRows[0]["cgpa"].ToString()) + "</td>";
                        }
                    }
                }
              else
                    tblReportBody += "<td align='center' class='cellBorder'>NA</td>";

               

                // The radio button carries roll, names, room id, cgpa, course id and semester as
                // attributes, which _onPeopleClick receives through this.
                tblReportBody += "<td align='center' class='cellBorder'><input type='radio' name='rdbStu' onclick='_onPeopleClick(this)' roll='" + roll + "' lName='" + dr["Lname"] + "' fName='" + dr["Fname"] + "' room='" + dr["RootId"] + "' cgpa='" + dr["cgpa"] + "' courseId='" + dr["CourseId"] + "' typeofStudy='" + dr["Semester"] + "' /></td>";
                

                tblReportBody += "</tr>";
            }
            // tblReportBody already holds the opening div and table, so this block runs whenever
            // the loop completes, even for a group with no students.
            if (tblReportBody.Length > 0)
            {
                sb.Append("<div id='divReportBorder' style='background-color:White; overflow:scroll; border-color:Black; border-width:0px; width:95%;'  >");
                // The approval block offers three values in the r1 radio group, with Approve
                // checked by default, plus the text inputs txtOthDetails and txtRemarks.
                sb.Append("<table class='reportStyle'><tr><td width='60'></td><td width='300' align='center' valign='top' colspan='3'>Contoso Approval Status</td><td width= '400' align='left'> <input type='radio' name='r1' checked='checked' value='Approve' />Approve</br><input type='radio' name='r1' value='Not Approve' />Not Approve</br><input type='radio' name='r1' value='Release' />Release</td><td align='left'>Enter Died Details:<input type='textbox' name='txtOthDetails' id='txtOthDetails'/></td><td align='left'>Remarks:<input type='textbox' name='txtRemarks' id='txtRemarks'/></td></tr></table>");
                sb.Append("<table cellpadding='2' cellspacing='0'>");

                sb.Append(reportHead);

                // reportBody is the header row built above, including the Remarks cell when any
                // notice row occurred.
                sb.Append(reportBody + "</td>");

                sb.Append(tblReportBody + "</table></div>");
                sb.Append("<br/>");
                sb.Append("<table width='95%'><tr><td align='center'>");

                // Narrations are numbered from 1 in the order GetReportNarrations returns them.
                // With none, no Narrations heading is written.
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
            // On an exception, the message is appended after whatever markup sb already holds.
            sb.Append(ex.Message);
        }

        return sb.ToString();
    }

    /// <summary>
    /// Returns an HTML study certificate letter for the students in xmlDetails: addressee block, a
    /// sentence with year, course, branch and periods, a results table from three exam tables, a
    /// conduct statement ending with remarks, and utility buttons. Data comes from
    /// DAO.GetStudyCertificateDetails, and a returnValue other than t in its first table is
    /// returned as the reply.
    /// </summary>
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
            // validateRollNumbers runs before any data access. Any exception it throws ends in the
            // catch below, whose message becomes the reply.
            gen.validateRollNumbers(xmlDetails, "STUDENT");
            DAO dao = new DAO();
            DataSet ds = dao.GetStudyCertificateDetails(xmlDetails);
            // Tables are read by position. Table 1 supplies Today, companyName, companyplace,
            // CourseName and sameDuration. Table 2 supplies the student and period row. Tables 5,
            // 6 and 7 hold the three exam groups. The DataSet must contain at least eight tables.
            DataTable dt = ds.Tables[1];
            DataTable dt1 = ds.Tables[2];
            DataTable dt3 = ds.Tables[5];
            DataTable dt4 = ds.Tables[6];
            DataTable dt5 = ds.Tables[7];
            if (ds.Tables[0].Rows[0]["returnValue"].ToString() == "t")
            {
                // With an empty student table, nothing is appended and the reply is an empty
                // string.
                if (dt1.Rows.Count > 0)
                {
                    DataRow dr1 = dt1.Rows[0];
                    // dt must have a row. An empty table throws here, and the exception text
                    // becomes the reply.
                    DataRow dr = dt.Rows[0];
                    // An empty exam table is replaced by a new blank row, so its ExamName fields
                    // print as empty text instead of throwing.
                    DataRow dr3 = dt3.Rows.Count > 0 ? dt3.Rows[0] : dt3.NewRow();
                    DataRow dr4 = dt4.Rows.Count > 0 ? dt4.Rows[0] : dt4.NewRow();
                    DataRow dr5 = dt5.Rows.Count > 0 ? dt5.Rows[0] : dt5.NewRow();
                    fromdate = dr1["fromdate"].ToString();
                    tec = dr1["tec"].ToString();
                    todate = dr1["todate"].ToString();
                    // fromdate and todate are parsed by Convert.ToDateTime under the server's
                    // culture and rewritten with ToShortDateString. A value that does not parse
                    // throws FormatException into the outer catch.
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
                    // The opening sentence combines the current year and the count of dt3 rows,
                    // each passed through gen.ConvertToRoman, with course, branch, periods and the
                    // exam names of the first row of each exam table.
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
                    // The three exam tables fill one results table in turn. Serial numbers are
                    // offset per table: index i prints i+1 from dt3, i+2 from dt4 and i+3 from
                    // dt5, so one row each reads 1, 2, 3. The marks cell comes from dr1 for every
                    // row of a group: branchmarks, marks and mark respectively.
                    for (int exam = 0; exam <= dt3.Rows.Count - 1; exam++)
                    {
                        sb.Append("<tr>");
                       
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + (exam+1) + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='2' width='90px'>" + dt3.Rows[exam]["ExamName"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + dt3.Rows[exam]["maxMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='64px'>" + dt3.Rows[exam]["minMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='90px'>" + dr1["branchmarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt3.Rows[exam]["Sem1Result"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='30px'>" + dt3.Rows[exam]["Sem1Class"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt3.Rows[exam]["SemAv"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt3.Rows[exam]["SemClass"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>--</td>");
                        sb.Append("</tr>");
                    }
                    for (int exam = 0; exam <= dt4.Rows.Count - 1; exam++)
                    {
                        sb.Append("<tr>");

                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + (exam + 2) + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='2' width='90px'>" + dt4.Rows[exam]["ExamName"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + dt4.Rows[exam]["maxMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='64px'>" + dt4.Rows[exam]["minMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='90px'>" + dr1["marks"].ToString () + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='50px'>" + dt4.Rows[exam]["Sem1Result"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='75px'>" + dt4.Rows[exam]["Sem1Class"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt4.Rows[exam]["SemAv"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt4.Rows[exam]["SemClass"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>--</td>");
                        sb.Append("</tr>");
                    }
                    for (int exam = 0; exam <= dt5.Rows.Count - 1; exam++)
                    {
                        sb.Append("<tr>");

                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + (exam + 3) + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='2' width='90px'>" + dt5.Rows[exam]["ExamName"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='45px'>" + dt5.Rows[exam]["maxMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='64px'>" + dt5.Rows[exam]["minMarks"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='90px'>" + dr1["mark"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='50px'>" + dt5.Rows[exam]["Sem1Result"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='75px'>" + dt5.Rows[exam]["Sem1Class"].ToString() + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt5.Rows[exam]["SemAv"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='60px'>" + dt5.Rows[exam]["SemClass"] + "</td>");
                        sb.Append("<td align='center'  rowspan='1' colspan='1' width='50px'>--</td>");
                        sb.Append("</tr>");
                    }
                    sb.Append("</tr></table></td></tr>");    
                    sb.Append("<tr>");
                    sb.Append("<td colspan='10'>");
                    sb.Append("</tr>");
                    sb.Append(" <tr>");
                    // remarks is inserted in bold as the purpose at the end of the conduct
                    // statement, exactly as passed.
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
                    // Underline and the utility buttons from General close the markup. The Save
                    // button calls _onSave on the client.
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

    /// <summary>
    /// Validates a chosen end date. It returns an empty string when the date parses, is not
    /// DateTime.MinValue, falls in an active academic period and is not a vacation date. Otherwise
    /// it returns the invalid-date message. The do { } while (false) block lets each failed check
    /// break out to that message.
    /// </summary>
    [Ajax.AjaxMethod]
    public string CheckForVacations(DateTime toDate)
    {
        do
        {
            // Round trip through ToShortDateString and DateTime.TryParse under the server culture.
            // The MinValue test below rejects an unset date.
            if (!IsDate(toDate.ToShortDateString()))
                break;
            if (toDate == DateTime.MinValue)
                break;

            General gen = new General();
            if (!gen.IsActivePeriod(toDate))
                break;
            // A non-null return from IsVacationDate marks the date as a vacation. Null means it is
            // not one, and only then does the method return an empty string.
            string vacation = gen.IsVacationDate(toDate);
            if (vacation != null)
                break;

            return "";
        }
        while (false);

        return "Sorry. " + toDate.ToShortDateString() + " is an invalid date";
    }

    /// <summary>
    /// Saves a study certificate from xmlDetails when decision is 0 or 1, then returns its HTML
    /// rendering. The rendering is a study certificate, or a certificate of discontinuity when
    /// DiscontinueDate is set, followed by Print and optional Done buttons. The save runs in a DAO
    /// transaction that is committed only when returnvalue is t.
    /// </summary>
    [Ajax.AjaxMethod]
    public string SaveDetails(string xmlType, string xmlDetails, int decision)
    {
        char boysGirlsStatus = 'M';
        string msg = "";
        StringBuilder sb = new StringBuilder(2000);
        try
        {
            General gen = new General();
            DataTable dt = new DataTable();
            DataSet ds = new DataSet();
            gen.validateRollNumbers(xmlDetails, "Details");
            
            string image="<div class='image1' style='position:absolute;left:1700;top:2970'><img src='images/eitlogoorig.jpg'/></div>";
            string remarks = "", loginName = gen.GetLoginName(), inXml;
            // Only decisions 0 and 1 reach the database. For other values, ds is still the empty
            // DataSet created above, so reading Tables[1] throws and the outer catch returns the
            // exception text.
            if (decision == 0 || decision == 1)
            {

            DAO dao = new DAO();
            try
            {

                // Transaction bracket: StartTransaction, SaveStudyCertificate, then commit on t or
                // roll back otherwise. DisposeTransaction in finally runs on every path. An
                // exception from the save skips both commit and rollback and reaches the outer
                // catch after disposal.
                dao.StartTransaction();
                inXml = xmlDetails;
                 ds = dao.SaveStudyCertificate(inXml);
                if (ds.Tables[0].Rows[0]["returnvalue"].ToString() == "t")
                {
                    dao.CommitTransaction();
                }
                else
                    dao.RollbackTransaction();
                 // dt comes from Tables[1] whether the save committed or rolled back. The
                 // returnValue check further down decides whether it is rendered.
                 dt = ds.Tables[1];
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
            string previousOrder = "", CgpaGrade = "", prevOrderorg="";
            string da = "Dated";
            string sem = "";
            string myear = "";

            if (boysGirlsStatus == 'B')
                boys = " (BOYS)";
            else
                boys = " (GIRLS)";
            try
            {
                if (ds.Tables[0].Rows[0]["returnValue"].ToString() == "t")
                {
                    if (dt.Rows.Count > 0)
                    {
                        DataRow dr1 = dt.Rows[0];

                        fromdate = dr1["fromdate"].ToString();
                        tec = dr1["tec"].ToString();
                        // todate and myear both come from toyear, which must parse as a date for
                        // Convert.ToDateTime.
                        todate = dr1["toyear"].ToString();
                        DateTime fdate = Convert.ToDateTime(fromdate);
                        toSem = dr1["toSem"].ToString();
                        myear = dr1["toyear"].ToString();
                        DateTime toDate = Convert.ToDateTime(todate);
                        fromdate = fdate.ToShortDateString();
                        todate = toDate.ToShortDateString();

                        // rollno holds the display block, Lname,Fname with the roll number in
                        // parentheses on a new line. name is Fname Lname for use in the sentences.
                        rollno = dr1["Lname"].ToString() + "," + dr1["Fname"].ToString() + "<br/>" + "(" + dr1["rollNo"].ToString() + ")";
                        name = dr1["Fname"].ToString() + " " + dr1["Lname"].ToString();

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
                         // order selects the result column and label. P uses cgpaGrade with
                         // Progress Report, O uses cgpa with Performance Report, and anything else
                         // uses cgpaGrade with Previous Order. CgpaGrade is both the header text
                         // of the results table and the column name read from dr1.
                         if (dr1["order"].ToString() == "P")
                         {
                             CgpaGrade = "cgpaGrade";
                             previousOrder = "Progress Report";
                         }
                         else if (dr1["order"].ToString() == "O")
                         {
                             CgpaGrade = "cgpa";
                             previousOrder = "Performance Report";
                         }
                         else
                         {
                             CgpaGrade="cgpaGrade";
                             previousOrder = "Previous Order";
                         }
                        // With additional equal to 1, prevOrderorg becomes Revised followed
                        // directly by the label, for example RevisedProgress Report, and
                        // previousOrder becomes Previous Order.
                        if (dr1["additional"].ToString() == "1")
                        {
                            prevOrderorg = "Revised" + previousOrder;
                            previousOrder = "Previous Order";
                        }
                        else
                        {
                            prevOrderorg = previousOrder;
                        }
                        // The test is against the text NULL, so a database null, whose ToString is
                        // empty, also takes this first branch. DataRow lookup by name falls back
                        // to ignoring case, so CGPA and cgpa name the same column.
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
                            // An empty DiscontinueDate gives the Study Certificate heading. Any
                            // value switches the heading to Certificate of Discontinuity, clears
                            // da and takes the semester from gen.GetCurSemester.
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
                        // The reference line is built from the year column with fixed text on both
                        // sides.
                        sb.Append("<td colspan='9' align='left' width='600px'>No.EIT/SC/" + dr1["year"].ToString() + "/03<br><br><br><br><br>");
                        sb.Append("</td>");
                        sb.Append("</tr>");
                        // The To block is emitted only for study certificates, not for
                        // discontinuity ones.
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
                        // When Release is 1, the addressee is the administrator with company name
                        // and place, followed by a joining statement that uses sem. sem is empty
                        // unless one of the branches above set it.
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
                                sb.Append("      &nbsp;&nbsp;&nbsp;&nbsp;  This is certified that the above mentioned Person was a regular student of Example Institute of Technology. She was enrolled in our college for <b>" + gen.ConvertToRoman(gen.GetCurYear()) + "</b> Year of <b>" + dr1["CourseName"].ToString() + "</b> in the branch of <b>" + dr1["branchname"].ToString() + "</b> During the Academic Year <b>" + dr1["sameDuration"].ToString() + "</b>. And She was completed <b>" + dr1[CgpaGrade].ToString() + "</b> <b>" + gen.ConvertToRoman(gen.GetCurYear()) + "</b> Year of <b>" + dr1["CourseName"].ToString() + " </b> in the branch of <b>" + dr1["branchname"].ToString() + " </b> During the Academic Year <b>" + fromdate + " </b> to <b>" + todate + " </b> in the college and the performance of the student in her " + previousOrder + " is as follows:");
                            
                            }
                            else
                            {
                                sb.Append("<td colspan='10' TEXT-ALIGN: left style='height:100px'>Sir,<br/><br/> ");
                                sb.Append("His/Her admission was Cancelled due to continuous absence for more than 10 days without permission/information, Hence, the certificate of discontinuity is hereby issued. However,He/She has completed <b>" + dr1[CgpaGrade].ToString()+"</b> own branch and his/her previous " + previousOrder +" are as follows:");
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
                        sb.Append("<th align='center' colspan='1' width='0px'>" + CgpaGrade + "</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>ClassResult</th>");
                        sb.Append("<th align='center' colspan='2' width='100px'>AggreateResult</th>");

                        sb.Append("<th align='center' rowspan='2' colspan='1' width='0px'>Month-Year of Passing</th>");
                        sb.Append("</tr>");

                        sb.Append("<tr>");

                        sb.Append("<th align='center' colspan='1' width='0px'>Result</th>");
                        sb.Append("<th align='center' colspan='1' width='0px'>Class</th>");
                        sb.Append("</tr>");
                        // Both loops emit one row per dt row, including the first row, which also
                        // supplied dr1. Order P reads SemTotal and TotalCredits for the marks and
                        // credits cells. Other orders read marks and Credits.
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
                        // The study version's closing statement adds the sentence on original
                        // records and the request. The discontinuity version stops after the
                        // disciplinary statement.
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
                        // The Print button passes SP when cgpa is not the text NULL and STD
                        // otherwise, together with serialNo, to SaveFeeDetails on the top window.
                        // The Done button appears only when release is 1.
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
                // Rendering errors are caught here and their text appended to the partial markup.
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
    
    /// <summary>
    /// True when text parses as a date under the current culture. CheckForVacations uses it as its
    /// first check.
    /// </summary>
    bool IsDate(string text)
    {
        DateTime date;
        return DateTime.TryParse(text, out date);
    }

    /// <summary>
    /// Sets up the CourseBranchSemester1 user control against the master page and turns on its
    /// scroll mode. Page_Load calls it only on the first request.
    /// </summary>
    public void _InitializePage()
    {
        CourseBranchSemester1._InitializeControl(Page.Master);
        CourseBranchSemester1._SetScrollStatus(true);
    }
}
