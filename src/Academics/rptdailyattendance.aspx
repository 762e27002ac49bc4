<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptdailyattendance.aspx.cs" Inherits="Academics_rptdailyattendance" Title="Daily Attendance %" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function loadBranchSemesters(ddl) {
            $('#spnSemester').html('');
            $('#spnBranch').html('');
            Academics_rptdailyattendance.LoadBranchesAndSemesters(ddl.value, function (res) {
                var lists = (res.value || '~').split('~');
                $('#spnSemester').html(lists[0]);
                $('#spnBranch').html(lists[1]);
            });
        }

        function showDailyAttendance() {
            var branch = $('#ddlbranch').length ? $('#ddlbranch').val() : -1;
            var semester = $('#ddlsemester').length ? $('#ddlsemester').val() : -1;
            $('#divProcess').html('Please wait...');
            Academics_rptdailyattendance.ShowDailyAttendance($('#<%= ddlcourse.ClientID %>').val(), branch, semester,
                $('#txtFromDate').val(), $('#txtToDate').val(), function (res) {
                    $('#divProcess').html(res.error ? res.error : res.value);
                    ResizeIFrame();
                });
            return false;
        }
    </script>
    <table>
        <tr><td>Course</td><td><asp:DropDownList ID="ddlcourse" runat="server" /></td></tr>
        <tr><td>Branch</td><td><span id="spnBranch"></span></td></tr>
        <tr><td>Year</td><td><span id="spnSemester"></span></td></tr>
        <tr><td>From date</td><td><input type="text" id="txtFromDate" placeholder="dd/mm/yyyy" /></td></tr>
        <tr><td>To date</td><td><input type="text" id="txtToDate" placeholder="dd/mm/yyyy" /></td></tr>
        <tr><td></td><td><input type="button" id="btnShow" value="Show" onclick="return showDailyAttendance();" /></td></tr>
    </table>
    <div id="divProcess"></div>
</asp:Content>
