<%-- Stand-in for the site's sign-in service, which is not rebuilt here: it checks nothing,
     sets the session keys the pages read and lists links to the pages. --%>
<%@ Page Language="C#" AutoEventWireup="true" EnableViewState="false" %>
<%@ Import Namespace="System.IO" %>
<script runat="server">
    protected void Page_Load(object sender, EventArgs e)
    {
        if (IsPostBack)
        {
            Session["LoginType"] = ddlLoginType.SelectedValue;
            Session["UserId"] = int.Parse(txtUserId.Text);
            Session["UserCode"] = txtUserCode.Text;
            Session["RoleId"] = int.Parse(txtRoleId.Text);
            Session["LevelId"] = int.Parse(txtLevelId.Text);
            if (ddlLoginType.SelectedValue == "Employee")
                Session["DepartmentId"] = int.Parse(txtDepartmentId.Text);
            else
                Session.Remove("DepartmentId");
            Session["username"] = txtUserName.Text;
            if (txtCategory.Text != "")
            {
                Session["category"] = txtCategory.Text;
                Session["id"] = txtRecordId.Text;
            }
        }
        pnlPages.Visible = Session["LoginType"] != null;
        lblUser.Text = Convert.ToString(Session["username"]) + " (" + Convert.ToString(Session["LoginType"]) + ")";
        foreach (string file in Directory.GetFiles(Server.MapPath("~/Academics"), "*.aspx"))
        {
            string name = Path.GetFileNameWithoutExtension(file);
            phPages.Controls.Add(new LiteralControl("<li><a href='Academics/" + name + ".aspx'>" + name + "</a></li>"));
        }
    }
</script>
<!DOCTYPE html>
<html>
<head runat="server"><title>Sign in</title></head>
<body>
    <form id="form1" runat="server">
        <h3>Sign in</h3>
        <table>
            <tr><td>Login type</td><td><asp:DropDownList ID="ddlLoginType" runat="server"><asp:ListItem>Employee</asp:ListItem><asp:ListItem>Student</asp:ListItem></asp:DropDownList></td></tr>
            <tr><td>User id</td><td><asp:TextBox ID="txtUserId" runat="server" Text="1" /></td></tr>
            <tr><td>User code</td><td><asp:TextBox ID="txtUserCode" runat="server" Text="E001" /></td></tr>
            <tr><td>Role id</td><td><asp:TextBox ID="txtRoleId" runat="server" Text="1" /></td></tr>
            <tr><td>Level id</td><td><asp:TextBox ID="txtLevelId" runat="server" Text="1" /></td></tr>
            <tr><td>Department id</td><td><asp:TextBox ID="txtDepartmentId" runat="server" Text="1" /></td></tr>
            <tr><td>User name</td><td><asp:TextBox ID="txtUserName" runat="server" Text="admin" /></td></tr>
            <tr><td>Attachments of (category, record id)</td><td><asp:TextBox ID="txtCategory" runat="server" /> <asp:TextBox ID="txtRecordId" runat="server" /></td></tr>
        </table>
        <asp:Button ID="btnSignIn" runat="server" Text="Sign in" />
        <asp:Panel ID="pnlPages" runat="server">
            <p>Signed in as <asp:Label ID="lblUser" runat="server" /></p>
            <ul><asp:PlaceHolder ID="phPages" runat="server" /></ul>
        </asp:Panel>
    </form>
</body>
</html>
