/*
 * Master page that fills the shared header's menu according to login type, sends users without a
 * session login type back to the site's default page, and serves download files from images/Temp.
 * Page_Load sets GetMasterPageControl on each request, which hands the header control its menu
 * markup. On first load it copies the login type into hdnLogin, which btnSessionCheck_Click reads
 * later. btnExport_Click takes a file name from hdndur and streams it through SendTempFile, which
 * sends only files that IsUnderFolder places inside images/Temp.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using NsCAPDAL;
using System.IO;

public partial class CAPMaster : System.Web.UI.MasterPage
{
    #region Variables

    private string _pageTitle;

    #endregion

    #region SetWebControls

    /// <summary>
    /// Write-only property: setting it walks the given controls, gives the first HeaderControl its
    /// menu markup and stops at that one.
    /// </summary>
    public Collection<Control> GetMasterPageControl
    {
        set
        {
            Control control;
            CAPLib.UserControls.HeaderControl headControl;
            for (int j = 0; j < value.Count; j++)
            {
                control = value[j];

                if (control is CAPLib.UserControls.HeaderControl)
                {
                    headControl = (CAPLib.UserControls.HeaderControl)value[j];
                    // Logins other than Student and SMS, including a missing login type, get the
                    // Academics menu links; Student and SMS logins get an empty menu.
                    if ((string)(Session["LoginType"]) != "Student" && (string)(Session["LoginType"]) != "SMS")
                    {
                        headControl.DynamicMenu = "<link rel='stylesheet' href='Styles/menu.css' type='text/css' media='screen' />" +
                                                  "<script language='javascript' type='text/javascript' src='ScriptsAjax/menuscript.js'></script>" +
                                                 " <div id='menu'>" +
                                                         "<ul id='css3menu1' class='topmenu'>" +
                                                         "<li class='topmenu'><a href='../Default.aspx' style='height:18px;line-height:18px;'>Home</a></li>" +
                                                         "<li class='switch'><label for='menuswitch'>Menu</label><input type='checkbox' id='menuswitch' onclick='Menuswitcher()'/></li>" +
                                                         "<li class='topmenu'><a href='#' title='Download New Verison For NAAC Format' style='height:18px;line-height:18px;'>Academics</a>" +
                                                                 "<ul>" +
                                                                 "<li class='subfirst'><a href='#' style='height:18px;line-height:18px;'>Student Reports</a> <ul class='subsubmenu'><li class='topmenu'><a href='../IQAC-NAAC/V7_Excel.aspx' target='_blank' style='height:18px;line-height:18px;font-size:11px;'>NAAC v8 Report</a></li><li class='topmenu'><a href='../Academics/rptdailyattendance.aspx' target='_blank' style='height:18px;line-height:18px;font-size:11px;'>Attendance % </a></li><li class='topmenu'><a href='../Academics/setexampaper.aspx' target='_blank' style='height:18px;line-height:18px;font-size:11px;'>CO/PO mapping </a></li></ul></li>" +                                                                   
                                                                   "<li class='subfirst'><a href='#' style='height:18px;line-height:18px;'>Tasks</a> <ul class='subsubmenu'><li class='topmenu'><a href='../Academics/StudentAttendenceReport.aspx' target='_blank' style='height:18px;line-height:18px;font-size:11px;'>Attendance Tasks </a></li></ul></li>" +   
                                                                  "</ul>" +
                                                              "</ul>";
                    }
                    else
                    {
                        headControl.DynamicMenu = "";

                    }
                    break;
                }
            }
        }
    }

    #endregion


    #region Page Events

    protected void Page_Load(object sender, EventArgs e)
    {
        // This is set on every request, postbacks included, before the login check below.
        GetMasterPageControl = new Collection<Control> { HeaderControl1 };
        // btnExport is registered for full postbacks so its file response does not go through a
        // partial-page update, which cannot carry a download.
        ScriptManager1.RegisterPostBackControl(btnExport);
        if (!IsPostBack)
        {
            hdnLogin.Value = (string)(Session["LoginType"]);

            if (Session["LoginType"] == null)
            {
                Session.RemoveAll();
                // Redirect ends the current response, so no later code of this request runs.
                Response.Redirect("/CAPWebSite/Default.aspx");
            }
        }
    }

    #endregion


    #region Collection

    /// <summary>
    /// A local subclass of the framework Collection&lt;T&gt;, used so the property can take a
    /// collection initializer of controls.
    /// </summary>
    public class Collection<T> : System.Collections.ObjectModel.Collection<T>
    {
    }

    #endregion

    protected void btnSessionCheck_Click(object sender, EventArgs e)
    {
        // An empty hdnLogin clears the session and sends the user back to the default page.
        if (hdnLogin.Value == "")
        {
            Session.RemoveAll();
            Response.Redirect("/CAPWebSite/Default.aspx");
        }
    }
    protected void btnExport_Click(object sender, EventArgs e)
    {
        try
        {
            if (hdndur.Value != "")
            {
                // hdndur holds a file name relative to images\Temp. If mapping that path throws,
                // the value is tried as a path of its own, and it is still checked against
                // images\Temp.
                SendTempFile(MapPathSecure("images\\Temp\\" + hdndur.Value));
            }
        }
        catch
        {
            SendTempFile(MapPathSecure(hdndur.Value));
        }

    }

    /// <summary>
    /// Sends a file of images/Temp to the user as an attachment and ends the response, with no page markup after it
    /// </summary>
    private void SendTempFile(string path)
    {
        System.IO.FileInfo fil = new System.IO.FileInfo(path);
        // A path outside images\Temp, or a missing file, sends nothing, and the page renders as
        // usual.
        if (IsUnderFolder(path, MapPathSecure("images\\Temp")) && fil.Exists)
        {
            Response.AppendHeader("Content-Disposition", "attachment; filename=" + fil.Name);
            Response.TransmitFile(path);
            // SuppressContent keeps page markup out of the file, and End stops the request after
            // the transmit.
            Response.SuppressContent = true;
            Response.End();
        }
    }

    private static bool IsUnderFolder(string path, string folder)
    {
        // The trailing separator keeps a sibling folder such as images\Temp2 from matching the
        // root images\Temp. GetFullPath resolves '..' parts first, so images\Temp\..\x compares as
        // images\x and fails.
        string root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
        return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
    }
}
