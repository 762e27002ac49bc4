<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="facultyacadamicdetails.aspx.cs" Inherits="Academics_facultyacadamicdetails" Title="Faculty Academic Details" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        var _divreport;

        function _onBodyLoad() {
            _divreport = document.getElementById('divReport');
        }

        function _fillEmployees(list) {
            $('#divEmployees').html(Academics_facultyacadamicdetails.FillEmployees(list.value).value);
        }

        function _showDetails(all) {
            var employee = $('#lstEmployees option:selected');
            if (employee.length == 0) {
                alert('Select the faculty member');
                return false;
            }
            var department = $('#<%= ddlDept.ClientID %> option:selected').text();
            var method = all ? Academics_facultyacadamicdetails.ShowAllDetails : Academics_facultyacadamicdetails.ShowPresentDetails;
            var res = method(employee.val(), employee.attr('title'), employee.text(), department);
            _divreport.innerHTML = res.error ? res.error : res.value;
            return false;
        }
    </script>
    Department <asp:DropDownList ID="ddlDept" runat="server" />
    <div id="divEmployees"></div>
    <input type="button" id="btnPresent" value="Current Details" onclick="return _showDetails(false);" />
    <input type="button" id="btnAll" value="All Details" onclick="return _showDetails(true);" />
    <div id="divReport"></div>
</asp:Content>
