<%@ Control Language="C#" AutoEventWireup="true" CodeFile="WUCCourseBranch.ascx.cs" Inherits="WUCCourseBranch" %>
Course <asp:DropDownList ID="ddlCourse" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlCourse_SelectedIndexChanged"></asp:DropDownList>
Branch <asp:DropDownList ID="ddlBranch" runat="server"></asp:DropDownList>
