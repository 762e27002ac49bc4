<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="StudentAttendenceReport.aspx.cs" Inherits="Academics_StudentAttendenceReport" Title="Attendance Tasks" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // Body onload hook set by the page; the report's services belong to another part of the site.
        function getAttendenceReport() {
        }
    </script>
    <div id="divReport"></div>
</asp:Content>
