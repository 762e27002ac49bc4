<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="downloadresources.aspx.cs" Inherits="Academics_downloadresources" %>
<%@ Register Src="~/WUCCourseBranch.ascx" TagName="WUCCourseBranch" TagPrefix="uc1" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <style>
            .pages_upcoming_events td{
		                            padding-left:20px;		
	                                }
    </style>
    <script src="downloadresources.js" type="text/javascript"></script>
        
    <table style="background-color: Aqua; width: 100%; padding-left: 3px;" border="0"
            cellspacing="2" cellpadding="2">
            <tr align="left">
            <td align="right">
            Resource Title</td><td>:</td>
            <td>
                <asp:TextBox ID="txtKeyword" runat="server" Width="260px"></asp:TextBox></td>
        </tr>
        <tr align="left">
            <td align="right">
                Resource Type</td><td>:</td>
            <td>
                <asp:DropDownList ID="ddlResType" runat="server">
                </asp:DropDownList></td>
        </tr>
        <tr><td></td><td></td><td>
            <input type="button" id="btnResQuery" onclick="_getResourcesClick()" value="Go" class="buttonStyle" /></td></tr>
        <tr>
            <td colspan="3" align="center" valign="top">
                <div id="divresources" style="width: 70%">
                    &nbsp;</div>
            </td>
        </tr>
    </table>
        
   
</asp:Content>
