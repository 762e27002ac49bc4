<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptfbactivity.aspx.cs" Inherits="Academics_rptfbactivity" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
    // the activities feedback report of the phase chosen
    function _showReport(select) {
        $('#divReport').html(select.value > 0 ? Academics_rptfbactivity.ShowReport(parseInt(select.value)).value : '');
        ResizeIFrame();
    }
</script>
<center>
<table>
<tr><td><asp:DropDownList ID="ddlExam" runat="server">
    <asp:ListItem Value="-1" Text="-Select-"></asp:ListItem>
    <asp:ListItem Value="1" Text="Phase-I"></asp:ListItem>
    <asp:ListItem Value="2" Text="Phase-II"></asp:ListItem>
    <asp:ListItem Value="3" Text="Phase-III"></asp:ListItem>
</asp:DropDownList></td></tr>
<tr><td>&nbsp;</td></tr>
</table>
<div id="divReport"></div>
</center>
</asp:Content>
