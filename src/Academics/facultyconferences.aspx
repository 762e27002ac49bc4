<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="facultyconferences.aspx.cs" Inherits="Academics_facultyconferences" Title="Conferences" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        var _serialNo = 0;

        function _showConferences() {
            var res = Academics_facultyconferences.FillFacultyConferences(true, true);
            $('#divConferences').html(res.value == 'SE' ? 'Your session has expired, please sign in again' : res.value);
        }
        $(document).ready(_showConferences);

        // the form, empty for a new conference or filled from the row of the edit icon
        function onShowConferenceDialogClick(icon) {
            _serialNo = 0;
            $('#divDialog input[type=text]').val('');
            if (icon != null) {
                var row = $(icon).closest('tr'), cells = row.children();
                _serialNo = parseInt(row.attr('name'));
                $('#ddlType').val(cells.eq(1).attr('name'));
                $('#txtTheme').val(cells.eq(2).text());
                $('#txtFrom').val(cells.eq(3).text());
                $('#txtTo').val(cells.eq(4).text());
                $('#ddlOrganizedBy').val(cells.eq(5).attr('name'));
                $('#txtOrganization').val(cells.eq(5).text());
                $('#ddlVenue').val(cells.eq(6).attr('name'));
                $('#txtVenue').val(cells.eq(6).text());
                $('#txtTitle').val(cells.eq(7).text());
            }
            $('#divDialog').show();
        }

        function onConferenceSaveClick() {
            var ret = Academics_facultyconferences.SaveFacultyConference(_serialNo, $('#txtTheme').val(), $('#txtFrom').val(), $('#txtTo').val(),
                $('#ddlOrganizedBy').val(), $('#txtOrganization').val(), $('#ddlVenue').val(), $('#txtVenue').val(), $('#txtTitle').val(),
                $('#ddlType').val(), $('#txtPaperFile').val(), $('#txtCertFile').val());
            alert(ret.error ? ret.error : ret.value);
            $('#divDialog').hide();
            _showConferences();
        }

        function onConferenceDeleteClick(serialNo) {
            if (!confirm('Delete the conference and its files?'))
                return;
            var ret = Academics_facultyconferences.DeleteConference(serialNo);
            alert(ret.error ? ret.error : (ret.value || 'Conference deleted'));
            _showConferences();
        }
    </script>
    <div id="divConferences"></div>
    <div id="divDialog" style="display:none">
        <table>
            <tr><td>Type</td><td><select id="ddlType"><option value="N">National</option><option value="I">International</option></select></td></tr>
            <tr><td>Theme</td><td><input type="text" id="txtTheme" /></td></tr>
            <tr><td>From</td><td><input type="text" id="txtFrom" placeholder="dd/mm/yyyy" /> To <input type="text" id="txtTo" placeholder="dd/mm/yyyy" /></td></tr>
            <tr><td>Organized by</td><td><select id="ddlOrganizedBy"><option value="1">This college</option><option value="2">Another institution</option></select>
                <input type="text" id="txtOrganization" /></td></tr>
            <tr><td>Venue</td><td><select id="ddlVenue"><option value="1">In India</option><option value="2">Abroad</option></select>
                <input type="text" id="txtVenue" /></td></tr>
            <tr><td>Title</td><td><input type="text" id="txtTitle" /></td></tr>
            <tr><td>Paper file</td><td><input type="text" id="txtPaperFile" /> Certificate file <input type="text" id="txtCertFile" /></td></tr>
            <tr><td></td><td><input type="button" id="btnSave" value="Save" onclick="onConferenceSaveClick()" />
                <input type="button" value="Cancel" onclick="$('#divDialog').hide()" /></td></tr>
        </table>
    </div>
</asp:Content>
