<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="lpcopy.aspx.cs" Inherits="Academics_lpcopy" Title="Copy Lesson Plan" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // each side (F from, T to) picks a course, branch, year, subject and section
        function _fillBranchAndYear(controlType) {
            var lists = Academics_lpcopy.FillSemesterAndBranch($('select[id$=ddlCourse_' + controlType + ']').val(), controlType).value || ['', ''];
            $('#divBranch_' + controlType).html(lists[0]);
            $('#divYear_' + controlType).html(lists[1]);
            _fillSubjects(controlType);
        }

        function _fillSubjects(controlType) {
            var year = $('#ddlYear_' + controlType + ' option:selected');
            $('#divSubject_' + controlType).html(Academics_lpcopy.FillSubjects($('select[id$=ddlCourse_' + controlType + ']').val(),
                $('#ddlBranch_' + controlType).val() || 0, year.val() || 0, controlType, year.attr('title') || 0).value);
        }

        function _onCopyClick() {
            var from = $('#ddlSubject_F').val(), to = $('#ddlSubject_T').val();
            if (!from || from == '0' || !to || to == '0') {
                alert('Select the subjects to copy from and to');
                return false;
            }
            var ret = Academics_lpcopy.LPCopy(from, to, $('#ddlSection_F').val(), $('#ddlSection_T').val());
            alert(ret.error ? ret.error : ret.value);
            return false;
        }
    </script>
    <table>
        <tr class="gvHeaderStyle"><td></td><td><b>From</b></td><td><b>To</b></td></tr>
        <tr><td>Course</td>
            <td><asp:DropDownList ID="ddlCourse_F" runat="server" onchange="_fillBranchAndYear('F')" /></td>
            <td><asp:DropDownList ID="ddlCourse_T" runat="server" onchange="_fillBranchAndYear('T')" /></td></tr>
        <tr><td>Branch</td><td><div id="divBranch_F"></div></td><td><div id="divBranch_T"></div></td></tr>
        <tr><td>Year</td><td><div id="divYear_F"></div></td><td><div id="divYear_T"></div></td></tr>
        <tr><td>Subject</td><td><div id="divSubject_F"></div></td><td><div id="divSubject_T"></div></td></tr>
        <tr><td>Section</td>
            <td><select id="ddlSection_F"><option value="1">A</option><option value="2">B</option><option value="3">C</option><option value="4">D</option></select></td>
            <td><select id="ddlSection_T"><option value="1">A</option><option value="2">B</option><option value="3">C</option><option value="4">D</option></select></td></tr>
        <tr><td></td><td colspan="2"><input type="button" id="btnCopy" value="Copy Lesson Plan" onclick="return _onCopyClick();" /></td></tr>
    </table>
</asp:Content>
