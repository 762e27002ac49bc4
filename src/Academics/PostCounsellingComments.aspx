<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="PostCounsellingComments.aspx.cs" Inherits="Academics_PostCounsellingComments" Title="Counselling Comments" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        var _commentId = 0;

        function _onBodyLoad() {
            $('#divDepartments').html(Academics_PostCounsellingComments.FillDepartments().value);
            fillEmployees();
        }

        function fillEmployees() {
            $('#divStaff').html(Academics_PostCounsellingComments.FillEmployees($('#ddlDepartments').val() || 0).value);
            fillStudents();
        }

        // the students the signed-in faculty member counsels
        function fillStudents() {
            $('#divStudents').html(Academics_PostCounsellingComments.FillStudents().value);
            getCounsellingComments();
        }

        function getCounsellingComments() {
            $('#divPopup').hide();
            $('#divComments').html(Academics_PostCounsellingComments.getCounsellingComments($('#ddlStudents').val() || 0).value);
        }

        function showCommentsPopup() {
            _commentId = 0;
            $('#divPopup input[type=text]').val('');
            $('#divPopup').show();
        }

        function _OnEditClick(rowNo, slno) {
            var cells = $('#tblCounsellingComments tr').eq(rowNo).children();
            _commentId = slno;
            $('#txtComment').val(cells.eq(0).text());
            $('#txtResponse').val(cells.eq(1).text());
            $('#txtCommentDate').val(cells.eq(2).text());
            $('#divPopup').show();
        }

        function _OnDeleteClick(slno) {
            if (!confirm('Delete the comment?'))
                return;
            alert(Academics_PostCounsellingComments.deleteComments(slno).value);
            getCounsellingComments();
        }

        function _onSaveClick() {
            var ret = Academics_PostCounsellingComments.InsertUpdateComments(_commentId, $('#ddlStudents').val(), $('#txtComment').val(), $('#txtResponse').val(), $('#txtCommentDate').val());
            alert(ret.error ? ret.error : ret.value);
            getCounsellingComments();
        }
    </script>
    <table>
        <tr><td>Department</td><td><div id="divDepartments"></div></td></tr>
        <tr><td>Staff</td><td><div id="divStaff"></div></td></tr>
        <tr><td>Student</td><td><div id="divStudents"></div></td></tr>
    </table>
    <div id="divComments"></div>
    <div id="divPopup" style="display:none">
        Staff query <input type="text" id="txtComment" /> Student response <input type="text" id="txtResponse" />
        Date <input type="text" id="txtCommentDate" placeholder="dd/mm/yyyy" />
        <input type="button" id="btnSaveComment" value="Save" onclick="_onSaveClick()" />
        <input type="button" value="Cancel" onclick="$('#divPopup').hide()" />
    </div>
</asp:Content>
