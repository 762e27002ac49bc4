<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="TCIssueDetails.aspx.cs" Inherits="Academics_TCIssueDetails" Title="TC Issue Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function _onBodyLoad() {
            $('#txtRollNo').focus();
        }

        function _onShowClick() {
            $('#divStudents').html(Academics_TCIssueDetails.getTcIssueDetails($.trim($('#txtRollNo').val())).value);
            return false;
        }

        // the roll numbers (third cell) of the students ticked
        function _onSaveClick() {
            var rollNos = $('#tblStudent tr').slice(1).filter(function () { return $(this).find('input:checkbox').prop('checked'); })
                .map(function () { return $(this).children().eq(2).text(); }).get();
            if (rollNos.length == 0) {
                alert('Tick the students');
                return;
            }
            var ret = Academics_TCIssueDetails.SaveTcIssueDetails(rollNos.join(','));
            alert(ret.error ? ret.error : ret.value);
            _onShowClick();
        }
    </script>
    Roll No <input type="text" id="txtRollNo" />
    <input type="button" id="btnShow" value="Show" onclick="return _onShowClick();" />
    <div id="divStudents"></div>
</asp:Content>
