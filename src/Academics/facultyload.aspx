<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="facultyload.aspx.cs" Inherits="Academics_facultyload" Title="Teaching Load Distribution" EnableSessionState="True" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
    // the load of the class section picked, or of the department's faculty when no semester is picked
    function _onBodyLoad() {
        $('#divDepartment').show();
    }

    function _onChange() {
        $('#divReport').html('');
    }

    function onReportShowClick() {
        var res;
        if (_getSelectedSemester() != 0)
            res = Academics_facultyload.ShowTeachingLoadBySemester(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSection(),
                $('#cmbCourse option:selected').text(), $('#cmbBranch option:selected').text(), $('#cmbSemester option:selected').text(), true);
        else {
            var department = $('#<%= ddlDepartment.ClientID %> option:selected');
            res = Academics_facultyload.ShowTeachingLoadByDept(department.val(), department.text(), true);
        }
        $('#divReport').html(res.error ? res.error : res.value);
    }
</script>
<center>
<table width="75%" cellpadding="2" cellspacing="0">
    <tr>
        <td >
            <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" /></td>
    </tr>
    <tr id="divDepartment" style="display:none">
        <td align="right" style="width:40%">Department :</td>
        <td align="left"><asp:DropDownList  ID="ddlDepartment"  Width="30%" runat="server"></asp:DropDownList></td>
    </tr>
    <tr >
        <td></td>
        <td align="left"><input type="button" id="btnshow" value="Show" class="buttonStyle" onclick="onReportShowClick()"/></td>
    </tr>
</table>
<div id="divReport">

</div>
</center>
</asp:Content>
