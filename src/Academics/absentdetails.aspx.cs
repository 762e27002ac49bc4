using System;

using Ajax;
using NsCAPDAL;

public partial class Academics_absentdetails : System.Web.UI.Page
{
    NsCAPDAL.CAPEmpDAL objEmp;
    NsCAPDAL.CAPAdminDAL objAdmin;

    protected void Page_Load(object sender, EventArgs e)
    {
        // Registered on every request, postbacks included, not only on first load.
        Utility.RegisterTypeForAjax(typeof(Academics_absentdetails));
        if (!IsPostBack)
        {
        }
    }
}
