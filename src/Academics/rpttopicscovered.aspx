<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rpttopicscovered.aspx.cs" Inherits="Academics_rpttopicscovered" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<table>
<tr><td>
<div id="divSubjects" runat="server"></div>
</td></tr>
<tr><td>&nbsp;</td></tr>
<tr><td><div id="divTopics"></div></td></tr>
</table>
</asp:Content>
