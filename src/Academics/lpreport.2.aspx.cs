using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

public partial class Academics_lpreport : System.Web.UI.Page
{
    /// <summary>
    /// Data access helper; the load handler does nothing with it.
    /// </summary>
    db_operations dataaccess = new db_operations();

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
