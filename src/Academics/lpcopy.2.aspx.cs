using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using NsCAPDAL;

public partial class Academics_lpcopy : System.Web.UI.Page
{ 
    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
}
