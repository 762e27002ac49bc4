/*
 * Builds PDF reports of past lesson plans and past timetables with iTextSharp, for client script
 * that calls the two AjaxMethod members after Page_Load has registered them. Each method writes
 * one file per session user under ~/TempPhotos. The DAL data are laid out as a new page for each
 * subject or timetable selection. Each page has an outer single-column table holding a header
 * image, a title, a four-column info block and the report grid. Both methods follow the same
 * protocol: they return "success" and store the file path in Session["filename"] only when nothing
 * set an error string, and otherwise return the message.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using NsCAPDAL;
using Ajax;
using System.IO;
using iTextSharp.text;
using iTextSharp.text.pdf;

public partial class Academics_rptlplanprevious : System.Web.UI.Page
{
    /// <summary>
    /// Shared by both report methods, but each one assigns a new CAPAdminDAL at the start of its
    /// try block, so neither depends on a value left by the other.
    /// </summary>
    private CAPAdminDAL objdal;

    protected void Page_Load(object sender, EventArgs e)
    {
        // AjaxGeneral is registered alongside this page, so this page's script can call its
        // methods too.
        Utility.RegisterTypeForAjax(typeof(AjaxGeneral));
        Utility.RegisterTypeForAjax(typeof(Academics_rptlplanprevious));
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowPreviousLPlan(int[] arrsubjectid, int[] arrsectionid, string[] arrsemester, int courseid,int academicyear, string coursename, string branchname)
    {
        string strResult = string.Empty;
        string strPath = string.Empty;
        // The page measures 594.90 by 841.35 points, with 14.16-point margins on every side. That
        // leaves 594.90 − 2×14.16 = 566.58 points of width, which the 565-point tables below fit
        // within.
        Document doc = new Document(new Rectangle(594.90F, 841.35F), 14.16F, 14.16F, 14.16F, 14.16F);
        // Font1 (14 pt bold underlined) is used for titles, Font3 (10 pt bold) for labels and grid
        // headings, and Font2 (10 pt normal) for values.
        iTextSharp.text.Font Font1 = FontFactory.GetFont("Times-Roman", 14, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
        iTextSharp.text.Font Font2 = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
        iTextSharp.text.Font Font3 = FontFactory.GetFont("Times-Roman", 10, Font.BOLD, BaseColor.Black);
        string strserverFilepath = HttpContext.Current.Server.MapPath("~/TempPhotos/");
        // The file name carries the session user id, e.g. UserId 17 gives lplan_previous17.pdf, so
        // a user's new report overwrites that user's earlier one. A missing UserId concatenates as
        // empty text.
        strPath = strserverFilepath + "\\lplan_previous" + Session["UserId"] + ".pdf";

        // FileMode.Create truncates any existing file. The writer must be attached to the document
        // before doc.Open, and content may only be added after Open.
        using (FileStream fs = new FileStream(strPath, FileMode.Create))
        {
            PdfWriter.GetInstance(doc, fs);
            doc.Open();

            try
            {
                objdal = new CAPAdminDAL();
                // The lesson plan table name is built from the course id and the academic year,
                // e.g. course 3 and year Y give "tbl3lplan_Y".
                string strTableName="tbl" + courseid + "lplan_" + academicyear;
                
                // arrsubjectid, arrsectionid and arrsemester are parallel arrays read at the same
                // index, and the loop bound comes from arrsubjectid alone. If either of the others
                // is shorter, the index error is caught below and its message is returned.
                for (int i = 0; i < arrsubjectid.Length; i++)
                {
                    DataTable dtlplan = objdal.GetPerviousLessonPlan(strTableName,arrsubjectid[i], arrsectionid[i]);
                    // A subject with a null or empty result adds no page and is skipped without an
                    // error.
                    if (dtlplan != null)
                    {
                        if (dtlplan.Rows.Count > 0)
                        {
                            // Each subject with rows starts on a fresh page; iTextSharp does not
                            // create a blank page when the current one is still empty.
                            doc.NewPage();
                            PdfPTable table = new PdfPTable(new float[]{550F});
                            // With LockedWidth set, the table is exactly 565 points wide, and the
                            // 550 in the one-column width array only acts as a relative weight.
                            table.TotalWidth = 565F;
                            table.LockedWidth = true;
                            table.DefaultCell.Border = 0;
                            string strImagePath = string.Empty;
                            strImagePath = HttpContext.Current.Server.MapPath("~/collegeimages/") + "reporthead.png";
                            iTextSharp.text.Image imglog = iTextSharp.text.Image.GetInstance(strImagePath);
                            // ScaleToFit keeps the image's aspect ratio while fitting it within
                            // 562 by 64.5 points.
                            imglog.ScaleToFit(562F, 64.5F);
                            PdfPCell cellimglog = new PdfPCell(imglog);
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            table.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("LESSON PLAN", Font1));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            table.AddCell(cellimglog);

                            // An empty phrase with a fixed 14.5-point height serves only as
                            // vertical space between blocks.
                            cellimglog = new PdfPCell(new Phrase("", Font1));
                            cellimglog.Border = 0;
                            cellimglog.FixedHeight = 14.5F;
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            table.AddCell(cellimglog);

                            // The four relative widths 50:175:75:200 hold label–value pairs, two
                            // pairs per row. The twelve cells added below fill exactly three rows,
                            // and PdfPTable renders only complete rows.
                            PdfPTable tbl1 = new PdfPTable(new float[] { 50F, 175F, 75F, 200F });

                            cellimglog = new PdfPCell(new Phrase("Course:", Font3));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase(coursename, Font2));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Branch:", Font3));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase(branchname, Font2));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Semester:", Font3));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase(arrsemester[i], Font2));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Section:", Font3));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase(General.GetSectionCharacter(arrsectionid[i]), Font2));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Faculty:", Font3));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            // Faculty comes from the first plan row only, on the assumption that
                            // it is the same for the whole subject.
                            cellimglog = new PdfPCell(new Phrase(dtlplan.Rows[0]["faculty"].ToString(), Font2));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Academic Year:", Font3));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase(academicyear.ToString(), Font2));
                            cellimglog.Border = 0;
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl1.AddCell(cellimglog);

                            cellimglog = new PdfPCell(tbl1);
                            cellimglog.Border = 0;
                            table.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("", Font1));
                            cellimglog.Border = 0;
                            cellimglog.FixedHeight = 14.5F;
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            table.AddCell(cellimglog);

                            // The six columns are weighted 25:75:50:175:50:175. The first heading
                            // row spans 4 columns for "Actual Plan" and 2 for "Covered", and the
                            // next row labels each column. Each data row below adds exactly six
                            // cells to match.
                            PdfPTable tbl2 = new PdfPTable(new float[] { 25F,75F,50F,175F,50F,175F });

                            cellimglog = new PdfPCell(new Phrase("Actual Plan", Font3));
                            cellimglog.Colspan = 4;
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Covered", Font3));
                            cellimglog.Colspan = 2;
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("S.No", Font3));
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Date", Font3));
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Unit", Font3));
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Remarks", Font3));
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Unit", Font3));
                            cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                            tbl2.AddCell(cellimglog);

                            cellimglog = new PdfPCell(new Phrase("Remarks", Font3));
                            cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                            tbl2.AddCell(cellimglog);

                            // The S.No column counts plan rows from 1 within each subject.
                            int slno = 1;
                            foreach (DataRow dr in dtlplan.Rows)
                            {
                                cellimglog = new PdfPCell(new Phrase(slno.ToString (),Font2));
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                tbl2.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(dr["pdate"].ToString(), Font2));
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                tbl2.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(dr["unitno"].ToString(), Font2));
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                tbl2.AddCell(cellimglog);

                                // plantopics fills the Remarks column under Actual Plan, and
                                // coveredtopics fills the Remarks column under Covered.
                                cellimglog = new PdfPCell(new Phrase(dr["plantopics"].ToString(), Font2));
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl2.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(dr["unit"].ToString(), Font2));
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                tbl2.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(dr["coveredtopics"].ToString(), Font2));
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl2.AddCell(cellimglog);

                                slno = slno + 1;
                            }
                            // The header table is added first. The grid is then wrapped in a
                            // separate 565-point outer table, so the two are added to the document
                            // as distinct elements.
                            doc.Add(table);

                            table = new PdfPTable(new float[] { 550F });
                            table.TotalWidth = 565F;
                            table.LockedWidth = true;
                            cellimglog = new PdfPCell(tbl2);
                            cellimglog.Border = 0;
                            table.AddCell(cellimglog);
                            doc.Add(table);
                        }
                    }
                }
                // Close finishes the PDF. If no subject produced a page, iTextSharp throws on
                // closing a document that has no pages, and that message is what gets returned.
                doc.Close();
            }
            catch (Exception ex)
            {
                // On an exception, Close is skipped, and the using block only disposes the stream,
                // so the file on disk is not a finished PDF.
                strResult = ex.Message;
            }
            finally
            {
                // An empty strResult means no exception occurred. Only then is the path published
                // in Session["filename"] for whatever serves the file.
                if (strResult == string.Empty)
                {
                    strResult = "success";
                    Session["filename"] = strPath;
                }
            }
        }
        return strResult;
    }

    [AjaxMethod(HttpSessionStateRequirement.Read)]
    public string ShowPreviousTimeTables(int courseid,int branchid,int[] arrsemesterid,int[] arrsectionid,string [] arrsemester,int academicyear,string coursename, string branchname)
    {
        string strResult = string.Empty;
        string strPath = string.Empty;
        Document doc = new Document(new Rectangle(594.90F, 841.35F), 14.16F, 14.16F, 14.16F, 14.16F);
        iTextSharp.text.Font Font1 = FontFactory.GetFont("Times-Roman", 14, Font.BOLD | Font.UNDERLINE, BaseColor.Black);
        iTextSharp.text.Font Font2 = FontFactory.GetFont("Times-Roman", 10, Font.NORMAL, BaseColor.Black);
        iTextSharp.text.Font Font3 = FontFactory.GetFont("Times-Roman", 10, Font.BOLD, BaseColor.Black);
        string strserverFilepath = HttpContext.Current.Server.MapPath("~/TempPhotos/");
        // This uses the same naming scheme as the lesson plan report, with a timetable_previous
        // prefix, so the two reports never overwrite each other.
        strPath = strserverFilepath + "\\timetable_previous" + Session["UserId"] + ".pdf";
        using (FileStream fs = new FileStream(strPath, FileMode.Create))
        {
            PdfWriter.GetInstance(doc, fs);
            doc.Open();
            try
            {
                objdal = new CAPAdminDAL();
                // arrsemesterid, arrsectionid and arrsemester are parallel arrays indexed
                // together, each pair selecting one timetable query.
                for (int i = 0; i < arrsemesterid.Length; i++)
                {
                    DataSet ds = objdal.GetPreviousTimeTable(courseid,branchid, arrsemesterid[i], arrsectionid[i],academicyear);
                    // The DataSet must hold at least two tables. Table 0 has one head row per
                    // timetable selection, carrying batch and wef. Table 1 has the slot details
                    // for all of those selections.
                    if (ds != null && ds.Tables.Count >= 2)
                    {
                        DataTable dtheads = ds.Tables[0];
                        DataTable dtdetails = ds.Tables[1];

                        if (dtheads.Rows.Count > 0)
                        {
                            DataView dv = dtdetails.DefaultView;
                            // ToTable(true, …) returns the distinct combinations of the listed
                            // columns. This yields the days, periods, subjects and subject–faculty
                            // pairs that each selection uses, even though a single slot can repeat
                            // across batch rows.
                            DataTable dtdays = dv.ToTable(true, new string[] { "selectionid", "dayid" });
                            DataTable dtperiods = dv.ToTable(true, new string[] { "selectionid", "period" });
                            DataTable dtsubjects = dv.ToTable(true, new string[] { "selectionid", "subjectid", "subjectname" });
                            DataTable dtfaculties = dv.ToTable(true, new string[] { "selectionid", "subjectid", "faculty" });

                            // Each head row becomes its own page, so one semester and section can
                            // produce several timetable pages.
                            foreach (DataRow drhead in dtheads.Rows)
                            {
                                doc.NewPage();
                                PdfPTable table = new PdfPTable(new float[] { 550F });
                                table.TotalWidth = 565F;
                                table.LockedWidth = true;
                                table.DefaultCell.Border = 0;

                                string strImagePath = string.Empty;
                                strImagePath = HttpContext.Current.Server.MapPath("~/collegeimages/") + "reporthead.png";
                                iTextSharp.text.Image imglog = iTextSharp.text.Image.GetInstance(strImagePath);
                                imglog.ScaleToFit(562F, 64.5F);
                                PdfPCell cellimglog = new PdfPCell(imglog);
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("TIME TABLE", Font1));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("", Font1));
                                cellimglog.Border = 0;
                                cellimglog.FixedHeight = 14.5F;
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cellimglog);

                                PdfPTable tbl1 = new PdfPTable(new float[] { 50F, 175F, 75F, 200F });

                                cellimglog = new PdfPCell(new Phrase("Course:", Font3));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(coursename, Font2));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("Branch:", Font3));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(branchname, Font2));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("Semester:", Font3));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                // The batch from the head row is appended to the semester text,
                                // e.g. "III(2)" when the semester is "III" and the batch is 2.
                                cellimglog = new PdfPCell(new Phrase(arrsemester[i] + "(" + drhead["batch"].ToString() + ")",Font2));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("Section:", Font3));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(General.GetSectionCharacter (arrsectionid[i]), Font2));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("w.e.f:", Font3));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                // A null wef shows "-", and any other value is formatted by
                                // General.IndianDateFormat.
                                cellimglog = new PdfPCell(new Phrase(drhead["wef"] != DBNull.Value ? General.IndianDateFormat(Convert.ToDateTime(drhead["wef"])) : "-" , Font2));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("Academic Year:", Font3));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(academicyear.ToString(), Font2));
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl1.AddCell(cellimglog);

                                cellimglog = new PdfPCell(tbl1);
                                cellimglog.Border = 0;
                                table.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase("", Font1));
                                cellimglog.Border = 0;
                                cellimglog.FixedHeight = 14.5F;
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cellimglog);

                                // Periods and days are filtered to this selection and sorted by
                                // number, so the grid's columns and rows appear in order, and only
                                // the periods and days that occur are shown.
                                DataRow [] rperiods = dtperiods.Select("selectionid=" + drhead["selectionid"].ToString(),"period");

                                DataRow[] rdays = dtdays.Select("selectionid=" + drhead["selectionid"].ToString(), "dayid");
                                // The grid has one column per period plus a leading day-name
                                // column, e.g. 7 periods give 8 columns.
                                PdfPTable tbl2 = new PdfPTable(rperiods.Length + 1);

                                String[] arrdays = new string[6] {"Mon","Tue","Wed","Thu","Fri","Sat" };

                                cellimglog = new PdfPCell(new Phrase("Day\\Period", Font3));
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                tbl2.AddCell(cellimglog);

                                foreach (DataRow drp in rperiods)
                                {
                                    cellimglog = new PdfPCell(new Phrase("Period-" + drp["period"].ToString(), Font3));
                                    cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                    tbl2.AddCell(cellimglog);
                                }

                                foreach (DataRow drd in rdays)
                                {
                                    // dayid 1 to 6 maps to Mon to Sat through the array. Any other
                                    // value throws an index error, which is caught below and
                                    // returned as the message.
                                    cellimglog = new PdfPCell(new Phrase(arrdays[Convert.ToInt32(drd["dayid"]) - 1], Font2));
                                    cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                    tbl2.AddCell(cellimglog);

                                    foreach (DataRow drp in rperiods)
                                    {
                                        // These are all detail rows for one day and period slot,
                                        // ordered by batchid. Their shortform values are joined
                                        // with backslashes, e.g. "DS" and "OS" give "DS\OS", and
                                        // an empty slot gives an empty cell.
                                        DataRow[] rbatches = dtdetails.Select("selectionid=" + drhead["selectionid"].ToString() + " and dayid=" + drd["dayid"].ToString() + " and period=" + drp["period"].ToString(), "batchid");

                                        string strBatch = string.Empty;
                                        foreach (DataRow drb in rbatches)
                                        {
                                             strBatch = strBatch + drb["shortform"].ToString() + "\\";
                                         }

                                        // Trim and then TrimEnd remove the separator left after
                                        // the last shortform. This keeps each row at exactly
                                        // periods + 1 cells, so no cells spill into the next row.
                                        strBatch = strBatch.Trim().TrimEnd('\\');
                                        cellimglog = new PdfPCell(new Phrase(strBatch, Font2));
                                        cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                        tbl2.AddCell(cellimglog);
                                    }
                                }
                                cellimglog = new PdfPCell(tbl2);
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cellimglog);

                                cellimglog = new PdfPCell(new Phrase(string.Empty, Font2));
                                cellimglog.Border = 0;
                                cellimglog.FixedHeight = 14.6F;
                                table.AddCell(cellimglog);

                                // Distinct subjects for this selection are listed in a two-column
                                // Subject–Faculty table below the grid.
                                DataRow[] rsubjects = dtsubjects.Select("selectionid=" + drhead["selectionid"].ToString());
                                PdfPTable tbl3 = new PdfPTable(2);

                                cellimglog = new PdfPCell(new Phrase("Subject", Font3));
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl3.AddCell(cellimglog);
                                cellimglog = new PdfPCell(new Phrase("Faculty", Font3));
                                cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                tbl3.AddCell(cellimglog);

                                foreach (DataRow drsub in rsubjects)
                                {
                                    cellimglog = new PdfPCell(new Phrase(drsub["subjectname"].ToString(), Font2));
                                    cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                    tbl3.AddCell(cellimglog);

                                    // All faculty names recorded for this subject in this
                                    // selection are joined with backslashes into one cell.
                                    DataRow[] rfaculties = dtfaculties.Select("selectionid=" + drhead["selectionid"].ToString () + " and subjectid=" + drsub["subjectid"].ToString());

                                    string strFaculty = "";
                                    foreach (DataRow drfac in rfaculties)
                                    {
                                        strFaculty = strFaculty + drfac["faculty"].ToString() + "\\";
                                    }
                                    cellimglog = new PdfPCell(new Phrase(strFaculty.TrimEnd('\\'), Font2));
                                    cellimglog.HorizontalAlignment = Element.ALIGN_LEFT;
                                    tbl3.AddCell(cellimglog);
                                }

                                cellimglog = new PdfPCell(tbl3);
                                cellimglog.Border = 0;
                                cellimglog.HorizontalAlignment = Element.ALIGN_CENTER;
                                table.AddCell(cellimglog);
                                // The whole page (header, info block, grid and subject list) is
                                // added as one outer table.
                                doc.Add(table);
                            }
                        }
                    }
                    else
                    {
                        // The loop goes on to the remaining semesters after this error. The
                        // non-empty strResult still means Session["filename"] is not set and this
                        // message is returned.
                        strResult = "Error while getting details";
                    }
                }
                // Close runs after every semester has been processed, even when an earlier one set
                // the error string.
                doc.Close();
            }
            catch (Exception ex)
            {
                strResult = ex.Message;
            }
            finally
            {
                // A result set inside the loop or by the catch both prevent "success" and leave
                // Session["filename"] unchanged.
                if (strResult == string.Empty)
                {
                    strResult = "success";
                    Session["filename"] = strPath;
                }
            }
        }
        return strResult;
    }
}
