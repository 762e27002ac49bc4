<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="AttendanceReports.aspx.cs" Inherits="Academics_AttendanceReports" Title="Untitled Page" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
<script type="text/javascript">
    function today() {
        var d = new Date();
        return ('0' + d.getDate()).slice(-2) + '/' + ('0' + (d.getMonth() + 1)).slice(-2) + '/' + d.getFullYear();
    }

    function onFormload() {
        var currDt = today();
        document.getElementById('<%= txtDate.ClientID %>').value = currDt;
        document.getElementById('<%= txtIDate.ClientID %>').value = currDt;
    }

    function RefreshData() {
        $('#divAttendance').html('');
    }

    // Shows the date boxes of the chosen option: one day or a period, for the class or for the student
    function onOptionClick(e) {
        var ctlperiod = document.getElementById('ctlperiod'), ctlperiod1 = document.getElementById('ctlperiod1');
        if (e.id == "radDate") {
            ctlperiod.style.display = "none";
            document.getElementById('ctldate').style.display = "block";
        }
        else if (e.id == "radPeriod") {
            ctlperiod.style.display = "block";
            document.getElementById('ctldate').style.display = "none";
            var frmDt = document.getElementById('<%= txtFrom.ClientID %>');
            var toDt = document.getElementById('<%= txtTo.ClientID %>');
            if (toDt.value == '') { frmDt.value = today(); toDt.value = today(); }
        }
        else if (e.id == "radDate1") {
            ctlperiod1.style.display = "none";
            document.getElementById('ctldate1').style.display = "block";
        }
        else if (e.id == "radPeriod1") {
            ctlperiod1.style.display = "block";
            document.getElementById('ctldate1').style.display = "none";
            var frmDt = document.getElementById('<%= txtIFrom.ClientID %>');
            var toDt = document.getElementById('<%= txtITo.ClientID %>');
            if (toDt.value == '') { frmDt.value = today(); toDt.value = today(); }
        }
    }

    function onClassSubmit() {
        var fromdt, todt;
        if (_getSelectedCourse() == 0 || _getSelectedSemester() == 0 || _getSelectedSection() == 0) {
            alert('Select the course, branch, semester and section');
            return false;
        }
        if (document.getElementById('radDate').checked) {
            var dat = document.getElementById('<%= txtDate.ClientID %>');
            if (!DateCheck(dat.id, 'Date', true))
                return false;
            fromdt = dat.value;
            todt = dat.value;
        }
        else {
            var frmDt = document.getElementById('<%= txtFrom.ClientID %>');
            var toDt = document.getElementById('<%= txtTo.ClientID %>');
            if (!DateCheck(frmDt.id, 'From date', true) || !DateCheck(toDt.id, 'To date', true))
                return false;
            fromdt = frmDt.value;
            todt = toDt.value;
        }
        $('#divAttendance').html('Please wait...');
        Academics_AttendanceReports.GetAllAttendence(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSection(),
            fromdt, todt, document.getElementById('chkPercRestriction').checked,
            $('#cmbCourse option:selected').text(), $('#cmbBranch option:selected').text(), function (res) {
                $('#divAttendance').html(res.error ? res.error : res.value);
            });
        return false;
    }

    function onStudentSubmit() {
        var fromdt, todt;
        var rollno = $.trim($('#txtRollNo').val());
        if (rollno == '') {
            alert('Enter the roll number');
            return false;
        }
        var rdPer = document.getElementById('radPeriod1');
        if (!rdPer.checked) {
            var idat = document.getElementById('<%= txtIDate.ClientID %>');
            if (!DateCheck(idat.id, 'Date', true))
                return false;
            fromdt = idat.value;
            todt = idat.value;
        }
        else if (rdPer.checked) {
            var frmDt = document.getElementById('<%= txtIFrom.ClientID %>');
            var toDt = document.getElementById('<%= txtITo.ClientID %>');
            if (!DateCheck(frmDt.id, 'From date', true) || !DateCheck(toDt.id, 'To date', true))
                return false;
            fromdt = frmDt.value;
            todt = toDt.value;
        }
        $('#divAttendance').html('Please wait...');
        Academics_AttendanceReports.GetStudentAttdc(rollno, fromdt, todt, function (res) {
            $('#divAttendance').html(res.error ? res.error : res.value);
        });
        return false;
    }
</script>
<table width="100%">
    <tr class="gvHeaderStyle"><td><b>Class Attendance</b></td></tr>
    <tr><td><uc1:CourseBranchSemester ID="ctlAttendance" runat="server" /></td></tr>
    <tr><td>
        <input type="radio" name="classOption" id="radDate" checked="checked" onclick="onOptionClick(this)" /><label for="radDate">Day</label>
        <input type="radio" name="classOption" id="radPeriod" onclick="onOptionClick(this)" /><label for="radPeriod">Period</label>
        <input type="checkbox" id="chkPercRestriction" /><label for="chkPercRestriction">Only students between 55% and 75%</label>
    </td></tr>
    <tr><td>
        <div id="ctldate">Date
            <input type="text" runat="server" id="txtDate" readonly="readonly" style="width: 12%" tabindex="-1" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%= txtDate.ClientID %>);return false;">Calendar</a>
        </div>
        <div id="ctlperiod" style="display:none">From
            <input type="text" runat="server" id="txtFrom" readonly="readonly" style="width: 12%" tabindex="-1" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%= txtFrom.ClientID %>);return false;">Calendar</a>
            To
            <input type="text" runat="server" id="txtTo" readonly="readonly" style="width: 12%" tabindex="-1" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%= txtTo.ClientID %>);return false;">Calendar</a>
        </div>
        <input type="button" id="btnClassSubmit" value="Show" onclick="return onClassSubmit();" />
    </td></tr>
    <tr class="gvHeaderStyle"><td><b>Student Attendance</b></td></tr>
    <tr><td>Roll No <input type="text" id="txtRollNo" />
        <input type="radio" name="studentOption" id="radDate1" checked="checked" onclick="onOptionClick(this)" /><label for="radDate1">Day</label>
        <input type="radio" name="studentOption" id="radPeriod1" onclick="onOptionClick(this)" /><label for="radPeriod1">Period</label>
    </td></tr>
    <tr><td>
        <div id="ctldate1">Date
            <input type="text" runat="server" id="txtIDate" readonly="readonly" style="width: 12%" tabindex="-1" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%= txtIDate.ClientID %>);return false;">Calendar</a>
        </div>
        <div id="ctlperiod1" style="display:none">From
            <input type="text" runat="server" id="txtIFrom" readonly="readonly" style="width: 12%" tabindex="-1" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%= txtIFrom.ClientID %>);return false;">Calendar</a>
            To
            <input type="text" runat="server" id="txtITo" readonly="readonly" style="width: 12%" tabindex="-1" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(<%= txtITo.ClientID %>);return false;">Calendar</a>
        </div>
        <input type="button" id="btnStudentSubmit" value="Show" onclick="return onStudentSubmit();" />
    </td></tr>
</table>
<div id="divAttendance"></div>
</asp:Content>
