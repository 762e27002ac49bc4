<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="setexampaper.aspx.cs" Inherits="Academics_setexampaper" Title="Exam Papers" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // the subject list's value is subjectid~sectionid~courseid~semesterid
        function _subject() {
            var parts = $('#<%= ddlSubject.ClientID %>').val().split('~');
            return { id: parts[0], course: parts[2] || 0, semester: parts[3] || 0 };
        }

        function _onBodyLoad() {
            _fillExams();
        }

        function _fillExams() {
            var subject = _subject();
            $('#divExams').html(Academics_setexampaper.FillInternalExams(subject.course, subject.semester).value);
            $('#divPaper').html('');
        }

        function _onExamChange() {
            var res = Academics_setexampaper.GetPaper(_subject().id, $('#ddlExam').val());
            $('#divPaper').html(res.value || 'No question paper uploaded');
        }

        function _onDeleteClick(subjectId, examId) {
            if (!confirm('Delete the question paper?'))
                return;
            var ret = Academics_setexampaper.DeleteFile(subjectId, examId);
            alert(ret.error ? ret.error : (ret.value || 'Question paper deleted'));
            _onExamChange();
        }
    </script>
    <table>
        <tr><td>Subject</td><td><asp:DropDownList ID="ddlSubject" runat="server" /></td></tr>
        <tr><td>Exam</td><td><div id="divExams"></div></td></tr>
    </table>
    <div id="divPaper"></div>
    <asp:Button ID="btnCancel" runat="server" Text="Cancel" OnClick="Cancel" />
</asp:Content>
