<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="LeaveReport.aspx.cs" Inherits="Academics_LeaveReport" Title="Leave Report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function _onBodyLoad() {
            var d = new Date(), two = function (n) { return ('0' + n).slice(-2); };
            $('#txtFrom').val('01/' + two(d.getMonth() + 1) + '/' + d.getFullYear());
            $('#txtTo').val(two(d.getDate()) + '/' + two(d.getMonth() + 1) + '/' + d.getFullYear());
        }

        // the leave requests the user's level sees: their own, or the filters of a department's or everyone's
        function showReport() {
            if (!DateCheck('txtFrom', 'From date', true) || !DateCheck('txtTo', 'To date', true))
                return false;
            $('#divReport, #divSubstitutes').html('');
            var res = Academics_LeaveReport.showReport($('#txtFrom').val(), $('#txtTo').val(), $('#<%= ddldept.ClientID %>').val(), -1, 0);
            $('#divFilters').html(res.error ? res.error : res.value);
            if ($('#ddlStatus').length)
                showReportDetails();
            return false;
        }

        function _department() {
            return $('#ddldept').length ? $('#ddldept').val() : $('#<%= ddldept.ClientID %>').val();
        }

        function fillstaff() {
            $('#ddlstaff').replaceWith(Academics_LeaveReport.fillStaff(_department()).value);
            $('#ddlstaff').change(showReportDetails);
            showReportDetails();
        }

        function showReportDetails() {
            var res = Academics_LeaveReport.showReportDetails($('#txtFrom').val(), $('#txtTo').val(), _department(), $('#ddlstaff').val() || -1, $('#ddlStatus').val() || 0);
            $('#divReport').html(res.error ? res.error : res.value);
        }

        function showsubstitutes(slno) {
            var res = Academics_LeaveReport.showsubstitutes(slno);
            $('#divSubstitutes').html(res.error ? res.error : res.value);
            $('#spnempname').show();
        }
    </script>
    From <input type="text" id="txtFrom" /> To <input type="text" id="txtTo" />
    Department <asp:DropDownList ID="ddldept" runat="server" />
    <input type="button" id="btnShow" value="Show" onclick="return showReport();" />
    <div id="divFilters"></div>
    <div id="divReport"></div>
    <div id="divSubstitutes"></div>
</asp:Content>
