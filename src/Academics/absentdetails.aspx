<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="absentdetails.aspx.cs" Inherits="Academics_absentdetails" Title="Absent Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
</asp:Content>
