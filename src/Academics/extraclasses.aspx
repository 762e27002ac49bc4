<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="extraclasses.aspx.cs" Inherits="Academics_extraclasses" Title="Extra Classes" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        var _serialNo = 0;

        function _onBodyLoad() {
            var d = new Date();
            $('#txtClassOn').val(('0' + d.getDate()).slice(-2) + '/' + ('0' + (d.getMonth() + 1)).slice(-2) + '/' + d.getFullYear());
        }

        function _fillSubjects() {
            _serialNo = 0;
            $('#divSubjects').html(Academics_extraclasses.FillSubjects(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester()).value);
            $('#divBatches').html(Academics_extraclasses.FillBatches(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSection()).value);
        }

        // a lab is held batch-wise: its batch list is open; other subjects are held for the whole class
        function _onChangeSubject() {
            var isLab = $('#ddlSubjects option:selected').attr('title') == 'L';
            if (!isLab)
                $('#ddlBatches').val('0');
            $('#ddlBatches').prop('disabled', !isLab);
        }

        function _onSaveClick() {
            if (!DateCheck('txtClassOn', 'Date', true))
                return false;
            if ($('#ddlSubjects').val() == null || $('#ddlSubjects').val() == '0') {
                alert('Select the subject');
                return false;
            }
            var ret = Academics_extraclasses.SaveExtraClassWorkDetails(_serialNo, $('#txtClassOn').val(), _getSelectedSection(), $('#ddlSubjects').val(),
                parseInt($('#txtNoOfPeriods').val()) || 1, $('#ddlBatches').val() || 0, $('#ddlBatches option').length - 1);
            alert(ret.error ? ret.error : ret.value);
            _serialNo = 0;
            _onSearchClick();
            return false;
        }

        function _onSearchClick() {
            Academics_extraclasses.ShowSearchDetails(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSection(), $('#txtClassOn').val(), function (res) {
                $('#divDetails').html(res.error ? res.error : res.value);
            });
            return false;
        }

        function _onSelectClick(serialNo, subjectId, noOfPeriods, batchId) {
            _serialNo = serialNo;
            $('#ddlSubjects').val(subjectId);
            _onChangeSubject();
            $('#ddlBatches').val(batchId);
            $('#txtNoOfPeriods').val(noOfPeriods);
        }

        function _onDeleteClick(serialNo, rowNo) {
            if (!confirm('Delete the extra class ' + rowNo + '?'))
                return;
            var ret = Academics_extraclasses.DeleteExtraClassWork(serialNo);
            alert(ret.error ? ret.error : ret.value);
            _onSearchClick();
        }
    </script>
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" />
    <table>
        <tr><td>Date</td><td><input type="text" id="txtClassOn" readonly="readonly" />
            <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(txtClassOn);return false;">Calendar</a></td></tr>
        <tr><td>Subject</td><td><div id="divSubjects"></div></td></tr>
        <tr><td>Batch</td><td><div id="divBatches"></div></td></tr>
        <tr><td>No. of periods</td><td><input type="text" id="txtNoOfPeriods" value="1" maxlength="1" /></td></tr>
        <tr><td></td><td><input type="button" id="btnSave" value="Save" onclick="return _onSaveClick();" />
            <input type="button" id="btnSearch" value="Show" onclick="return _onSearchClick();" /></td></tr>
    </table>
    <div id="divDetails"></div>
</asp:Content>
