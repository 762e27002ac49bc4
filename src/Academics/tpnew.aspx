<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="tpnew.aspx.cs" Inherits="Academics_tpnew" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript" src="tp.js"></script>
    <style type="text/css">
    .style1
    {
        width: 156px;
    }
    .style2
    {
        width: 245px;
    }
    .style24 
    {font-family: "Trebuchet MS", Arial, Helvetica, sans-serif;
                FONT-SIZE: 9pt;font-weight:bold;
            }
            .style3
            {
                color: #FF0000;
            }
    </style>
    <table cellspacing="0" cellpadding="2" width="100%" bgcolor="silver">
        <tr align="left">
            <td align="left" style="width: 11%">
                Subject&nbsp;<span class="style3">*</span></td>
            <td align="left" colspan="3">
                <asp:DropDownList ID="ddlSubject" runat="server">
                </asp:DropDownList>
            </td>
        </tr>
    </table>
    <br />
    <div id="divLesson">
    
    </div>
</asp:Content>
