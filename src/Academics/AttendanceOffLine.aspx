<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="AttendanceOffLine.aspx.cs" Inherits="AttendanceOffLine" Title="Offline Attendance" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function _onBodyLoad() {
            _setReportType();
        }

        function _setReportType() {
            document.getElementById('<%= hdnRptType.ClientID %>').value = $('#ddlRptType').val();
        }
    </script>
    <table>
        <tr><td colspan="2"><uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" /></td></tr>
        <tr><td>From date</td><td><input type="text" id="txtFromDate" runat="server" placeholder="dd/mm/yyyy" />
            To date <input type="text" id="txtToDate" runat="server" placeholder="dd/mm/yyyy" /></td></tr>
        <tr><td>File of</td><td><select id="ddlRptType" onchange="_setReportType()">
            <option>Attendance</option><option>Lesson Plan</option><option>Marks</option></select>
            <asp:HiddenField ID="hdnRptType" runat="server" /></td></tr>
        <tr><td>File</td><td><asp:FileUpload ID="fuAttendance" runat="server" /></td></tr>
        <tr><td></td><td><asp:Button ID="btnUpLoad" runat="server" Text="Upload Day-wise Workbook" OnClick="btnUpLoad_Click" />
            <asp:Button ID="btnExportAttendance" runat="server" Text="Upload" OnClick="ExportAttendance" /></td></tr>
    </table>
    <asp:Label ID="lblErr" runat="server" />
</asp:Content>
