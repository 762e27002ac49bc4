<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeFile="stuspecializations.aspx.cs" Inherits="Academics_stuspecializations" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

    <script language="javascript" type="text/javascript">
var _ddlcourse;
function _onBodyLoad()
{
    _ddlcourse=$('#<%=ddlCourse.ClientID%>');
}
</script>
<table width="100%">
        <tr><td colspan="3" align="center"><asp:Label ID="lblError" runat="server" CssClass="style24" Text=""></asp:Label></td></tr>
        <tr>
        <td style="width:45%" align="right">Course</td><td style="width:1%">:</td>
        <td align="left"><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
        </tr>
</table>
</asp:Content>
