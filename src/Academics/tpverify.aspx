<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="tpverify.aspx.cs" Inherits="Academics_tpverify" Title="Verify Sessions" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function _onBodyLoad() {
            $('#divSessions').html('');
        }

        function _onShowClick() {
            if (!DateCheck('txtConductedOn', 'Date', true))
                return false;
            $('#divSessions').html(Academics_tpverify.GetConductedSessions(_getSelectedBranch(), _getSelectedSemester(), _getSelectedSection(), $('#txtConductedOn').val()).value);
            return false;
        }

        function _onUpdateClick(button, serialNo) {
            var row = $(button).closest('tr');
            var ret = Academics_tpverify.UpdateVerification(serialNo, row.find('input:checkbox').prop('checked'), row.find('input:text').val());
            alert(ret.error ? ret.error : ret.value);
            _onShowClick();
        }
    </script>
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" />
    Conducted on <input type="text" id="txtConductedOn" readonly="readonly" />
    <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(txtConductedOn);return false;">Calendar</a>
    <input type="button" id="btnShow" value="Show" onclick="return _onShowClick();" />
    <div id="divSessions"></div>
</asp:Content>
