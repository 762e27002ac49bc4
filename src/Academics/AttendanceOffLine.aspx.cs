/*
 * Reads attendance uploaded as an Excel workbook with one worksheet per day, using the Jet OLE DB
 * provider on a copy saved under TempPhotos, or hands a .csv upload to the employee data layer.
 * btnUpLoad_Click opens the worksheet named for each day of the From–To range, builds in-memory
 * tables from each one and adds a status line per sheet to lblErr. ExportAttendance instead walks
 * every sheet the workbook lists and merges their rows into one table of roll number, date and
 * per-period marks. It saves that table through CAPAdminDAL.ExportStudentsAttendance for the class
 * picked in CourseBranchSemester1. ExportAttendance removes its copy in a finally block, and
 * btnUpLoad_Click removes its copy after the sheet loop.
 */
using System;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using NsCAPDAL;
using Ajax;
using System.Xml.XPath;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.IO;

public partial class AttendanceOffLine : System.Web.UI.Page
{
    /// <summary>
    /// Created on first load and again before the export; each request gets a new page instance, so
    /// the field is not carried between postbacks.
    /// </summary>
    CAPAdminDAL objAdmin;
    CAPEmpDAL objEmp;

    protected void Page_Load(object sender, EventArgs e)
    {
        // This runs before the postback check, so the registration happens on every request.
        Utility.RegisterTypeForAjax(typeof(AttendanceOffLine));

        if (!IsPostBack)
        {
            objAdmin = new CAPAdminDAL();
            try
            {
                // The master page's body element gets an onload that calls the client function
                // _onBodyLoad. A missing MasterBody control is skipped, and a failed lookup or
                // cast shows its message in lblErr.
                HtmlGenericControl myBody = (HtmlGenericControl)Master.FindControl("MasterBody");
                if (myBody != null)
                {
                    myBody.Attributes.Add("onload", "_onBodyLoad()");
                }
            }
            catch (Exception ex)
            {
                lblErr.Text = "Error : " + ex.Message;
            }
        }
    }
    protected void btnUpLoad_Click(object sender, EventArgs e)
    {
        
        
        // An empty FileName means no file was chosen, and the else branch then writes a plain
        // message to the response.
        if (fuAttendance.PostedFile.FileName.Length != 0)
        {
            // IndexOf must be above 0, so the name needs '.xls' somewhere after its first
            // character. For example, 'a.xls' gives 1 and passes, while a name without it gives -1
            // and gets the not-Excel message.
            int FileExtend = fuAttendance.PostedFile.FileName.IndexOf(".xls");
            if (FileExtend > 0)
            {
                // Both dates go through General.DateConversion before DateTime.Parse. A value
                // Parse cannot read throws out of the handler before any file is saved.
                DateTime dtpFrmDate = DateTime.Parse(General.DateConversion(txtFromDate.Value));
                DateTime dtpToDate = DateTime.Parse(General.DateConversion(txtToDate.Value));
                TimeSpan dateDiff = new TimeSpan(dtpToDate.Ticks - dtpFrmDate.Ticks);

                // The sheet count is the span in whole days plus one: a From and To three days
                // apart give TotalDays 3 and so four sheets, one per day inclusive. A To date
                // before From makes the count zero or less, so the loop below does not run.
                int noOrWorkSheets = int.Parse(dateDiff.TotalDays.ToString()) + 1;
                lblErr.Text = "";
                lblErr.Style.Add("color", "Red");
                // The upload is saved under a fresh GUID name so separate uploads get distinct
                // files, and Jet reads the workbook from this path.
                string fileName = Server.MapPath("..\\TempPhotos\\" + Guid.NewGuid() + ".xls");
                fuAttendance.PostedFile.SaveAs(fileName);
                // HDR=YES makes the first sheet row the column names. IMEX=1 with
                // ImportMixedTypes=text reads mixed columns as text, so marks and blanks arrive as
                // strings.
                OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source=" + fileName + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=text;imex=1'");
                conn.Open();
                for (int i = 1; i <= noOrWorkSheets; i++)
                {

                    string dtpAttendence;

                    // attendceDate copies the current loop date. dtpFrmDate advances one day at
                    // the end of every pass, including passes whose sheet failed.
                    DateTime attendceDate = dtpFrmDate;
                    // Each day's sheet must be named in this dd-MMM-yyyy form, with the month
                    // abbreviation from the current culture, because the query below selects
                    // '[name$]'.
                    dtpAttendence = attendceDate.ToString("dd-MMM-yyyy");
                    string dtpFrom = General.DateConversion(txtFromDate.Value);
                    string dtpTo = General.DateConversion(txtToDate.Value);
                    try
                    {

                        // A missing sheet makes Fill throw; the catch below reports it with
                        // Response.Write, and the loop moves on to the next day.
                        OleDbDataAdapter da = new OleDbDataAdapter("SELECT * FROM [" + dtpAttendence + "$]", conn);
                        DataTable dtWorkSheet = new DataTable(dtpAttendence);
                        da.Fill(dtWorkSheet);
                        DataTable dtStudentAttendance = new DataTable();
                        DataTable dtAbsents = new DataTable();
                        dtStudentAttendance.Columns.Add("RollNo");
                        dtStudentAttendance.Columns.Add("DOAttendence");
                        dtAbsents.Columns.Add("DOAttendence");
                        // Column 0 is not copied. Columns from index 1 onward become string
                        // columns in both tables, under their sheet header names.
                        for (int col = 1; col < dtWorkSheet.Columns.Count; col++)
                        {
                            string strcolumn = dtWorkSheet.Columns[col].ColumnName;
                            dtStudentAttendance.Columns.Add(strcolumn, typeof(System.String));
                            dtAbsents.Columns.Add(strcolumn, typeof(System.String));
                        }
                        // dtAbsents gets one summary row per sheet. Each column takes the value
                        // from data row 1, or from row 0 when row 1 is blank.
                        DataRow drInsert = dtAbsents.NewRow();
                        drInsert["DOAttendence"] = attendceDate.ToString();
                        for (int col = 1; col < dtWorkSheet.Columns.Count; col++)
                        {
                            if (dtWorkSheet.Rows[1][col].ToString() == "")
                            {
                                drInsert[dtWorkSheet.Columns[col].ColumnName] = dtWorkSheet.Rows[0][col].ToString();
                            }
                            else
                            {
                                drInsert[dtWorkSheet.Columns[col].ColumnName] = dtWorkSheet.Rows[1][col].ToString();
                            }
                        }
                        dtAbsents.Rows.Add(drInsert);
                        // Student rows start at index 2, after the two summary rows, and rows with
                        // a blank RollNo are skipped.
                        for (int i1 = 2; i1 < dtWorkSheet.Rows.Count; i1++)
                        {
                            if (dtWorkSheet.Rows[i1]["RollNo"].ToString() != "")
                            {
                                DataRow drInsert1 = dtStudentAttendance.NewRow();
                                drInsert1["RollNo"] = dtWorkSheet.Rows[i1]["RollNo"].ToString();
                                drInsert1["DOAttendence"] = dtpAttendence;
                                for (int col = 1; col < dtWorkSheet.Columns.Count; col++)
                                {
                                    if (dtWorkSheet.Rows[i1][col].ToString() != "")
                                    {
                                        drInsert1[dtWorkSheet.Columns[col].ColumnName] = dtWorkSheet.Rows[i1][dtWorkSheet.Columns[col].ColumnName].ToString();
                                    }
                                    else
                                    {
                                        // A blank cell is taken as absent and stored as 'A'; any
                                        // other value is copied as entered.
                                        drInsert1[dtWorkSheet.Columns[col].ColumnName] = "A";
                                    }
                                }
                                dtStudentAttendance.Rows.Add(drInsert1);
                            }
                        }
                        string strError = "";
                        if (strError == "" || strError == null)
                        {
                            // lblErr turns green and each sheet appends its own line, so the label
                            // lists every day read.
                            lblErr.Style.Add("color", "Green");
                            lblErr.Text = lblErr.Text + "Data of WorkSheet( " + dtpAttendence + ") Successfully Exported from selected StyleSheet<br />";
                        }
                        else
                        {
                            lblErr.Text = lblErr.Text + "Exporing Data from Excel File Failed at WorkSheet(" + dtpAttendence + ") due to " + strError + "<br />";
                        }
                        // The connection is closed after each sheet. OleDbDataAdapter.Fill opens a
                        // closed connection itself and closes it again, so later sheets are still
                        // read.
                        conn.Close();
                    }
                    catch (Exception ex)
                    {
                        Response.Write("<br />Error While Inserting Attendance at " + dtpAttendence + "Error is : " + ex.Message + "<br />");
                    }
                    dtpFrmDate = dtpFrmDate.AddDays(1);
                }
                conn.Close();
                // The temporary copy is removed once every day in the range has been tried.
                File.Delete(fileName);
               


            }
            else
            {
                lblErr.Text = "The Posted File is Not a Excel File";
            }
        }
        else
        {
            Response.Write("No File Uploaded");
        }
    }

    protected void ExportAttendance(object sender, EventArgs e)
    {
        // FileName is the client-side name of the upload, and its ending decides between the .csv
        // hand-off and the Excel import.
        string strFilePath = fuAttendance.PostedFile.FileName;

        // A file of the offline tools (.csv) is kept through the employee data layer for its report type
        if (strFilePath.Trim().EndsWith(".csv"))
        {
            CAPEmpDAL objEmp = new CAPEmpDAL();
            string err_msg = string.Empty;
            string fname=fuAttendance.PostedFile.FileName.Trim();
            // The whole upload is read into a byte array sized by ContentLength. That array goes
            // to CAPEmpDAL.ExportFile with the name and report type, and the text it returns is
            // shown in lblErr.
            int len=fuAttendance.PostedFile.ContentLength;
            byte[] bytea=new byte[len];
            fuAttendance.PostedFile.InputStream.Read(bytea,0,len);
            string rptype;
            // hdnRptType carries the report kind from the page. Any value other than the three
            // listed maps to 'Invalid', and then nothing is exported.
            switch(hdnRptType.Value)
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
            // The .csv path ends here, so the Excel code below never receives a .csv file.
            return;
        }

        if (strFilePath != "")
        {
            string strFileType = Path.GetExtension(strFilePath);


            string fileName = Guid.NewGuid() + strFileType;

            try
            {
                // Save the uploaded Excel file.
                string uploadpath = "..\\TempPhotos";
                fileName = Server.MapPath(uploadpath + "\\" + fileName);

                // Only an .xls extension, in any letter case, is saved and read; any other
                // extension shows the 'Select excel file' alert.
                if (strFileType.ToLower() == ".xls")
                {
                    fuAttendance.PostedFile.SaveAs(fileName);
                    DataTable dtableAllClasses = new DataTable();

                    using (OleDbConnection conn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;data source=" + fileName + ";Extended Properties='Excel 8.0;HDR=YES;ImportMixedTypes=text;imex=1'"))
                    {
                        conn.Open();

                        // Retrieve all sheets of excel 
                        DataTable dtableSheets = conn.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null);

                        // Every table the schema lists is visited, in the order the provider
                        // returns them.
                        int worksheets = dtableSheets.Rows.Count;

                        // toAddColumns and columncount are set from the first sheet with more than
                        // one row. Every later sheet is read with that same column count, so a
                        // sheet with fewer columns makes rw[col] throw, and the catch shows the
                        // error alert.
                        bool toAddColumns = true;
                        int columncount = 0;

                        DataTable dtableTempDataTable = null;

                        StringBuilder strDates = new StringBuilder();

                        // Get Individual sheets one by one in each iteration
                        for (int i = 0; i < worksheets; i++)
                        {
                            dtableTempDataTable = new DataTable();
                            string sheetName = dtableSheets.Rows[i]["TABLE_NAME"].ToString();

                            OleDbDataAdapter oda = new OleDbDataAdapter("Select * From [" + sheetName + "]", conn);
                            oda.Fill(dtableTempDataTable);

                            // Sheets with one data row or none are skipped entirely, including
                            // their date.
                            if (dtableTempDataTable.Rows.Count > 1)
                            {
                                if (toAddColumns)
                                {
                                    dtableAllClasses.Columns.Add("RollNo", typeof(System.String));
                                    dtableAllClasses.Columns.Add("DOAttendance", typeof(System.DateTime));

                                    columncount = dtableTempDataTable.Columns.Count;
                                    for (int col = 1; col < columncount; col++)
                                    {
                                        // Each sheet column after the first becomes PeriodN,
                                        // numbered from 1. For example, a sheet with RollNo plus
                                        // six period columns gives Period1 to Period6, each a
                                        // single character.
                                        dtableAllClasses.Columns.Add("Period" + col, typeof(System.Char));
                                    }

                                    toAddColumns = false;
                                }
                                // The code expects each listed name in the quoted form
                                // "'dd-MMM-yyyy$'". Substring(1, Length - 3) drops the leading
                                // quote and the trailing "$'", so a 14-character listed name
                                // leaves its 11 date characters.
                                sheetName = sheetName.Substring(1, sheetName.Length - 3);
                                sheetName = General.DateConversion(sheetName);

                                // Each qualifying sheet's converted date is added with a '|' after
                                // it, so two sheets give "d1|d2|"; this string becomes the doa
                                // argument of the save call.
                                strDates.Append(sheetName + "|");

                                if (sheetName != "")
                                {
                                    foreach (DataRow rw in dtableTempDataTable.Rows)
                                    {
                                        DataRow rowToInsert;

                                        // Rows whose first cell, the roll number, is blank are
                                        // skipped.
                                        if (rw[0].ToString() != "")
                                        {
                                            rowToInsert = dtableAllClasses.NewRow();

                                            rowToInsert["RollNo"] = rw[0];
                                            rowToInsert["DOAttendance"] = sheetName;

                                            for (int col = 1; col < columncount; col++)
                                            {

                                                // Here a blank period means present ('P'), unlike
                                                // btnUpLoad_Click, where a blank means 'A'. Other
                                                // values are kept and must be a single character to
                                                // fit the Char column.
                                                rowToInsert["Period" + col] = rw[col].ToString() == "" ? "P" : rw[col].ToString();
                                            }
                                            dtableAllClasses.Rows.Add(rowToInsert);
                                        }
                                    }
                                }
                            }
                        }
                        {
                            // The class is taken from the CourseBranchSemester1 selector as
                            // course, branch, semester and section ids, and all sheets are saved
                            // in one call.
                            int[] coursebranchIds = new int[4] { CourseBranchSemester1.CourseId, CourseBranchSemester1.BranchId, CourseBranchSemester1.SemesterId, CourseBranchSemester1.SectionId };
                            objAdmin = new CAPAdminDAL();
                            string strExport = objAdmin.ExportStudentsAttendance(coursebranchIds[0], coursebranchIds[1], coursebranchIds[2], coursebranchIds[3], strDates.ToString(), dtableAllClasses);
                            // An empty returned string counts as success; any other text shows the
                            // error alert.
                            if (strExport == "")
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "ExcelFile", "<script language='javascript'>alert('Attendance exported successfully !');</script>");
                            }
                            else
                            {
                                ClientScript.RegisterStartupScript(this.GetType(), "ExcelFile", "<script language='javascript'>alert('Sorry, error while exporting !');</script>");
                            }
                        }
                    }
                }
                else
                {
                    ClientScript.RegisterStartupScript(this.GetType(), "ExcelFile", "<script language='javascript'>alert('Select excel file !');</script>");
                }
            }
            catch
            {
                // Any exception while reading, merging or saving shows this generic alert without
                // the exception's details.
                ClientScript.RegisterStartupScript(this.GetType(), "ExcelFile", "<script language='javascript'>alert('Error when exporting !');</script>");
            }
            finally
            {
                // The temporary copy is deleted whatever the outcome, whenever it was saved.
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
        }
    }
}
