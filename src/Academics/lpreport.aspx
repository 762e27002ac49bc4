<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="lpreport.aspx.cs" Inherits="Academics_lpreport" Title="Lesson Plans" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        // faculty mode (rtype F) picks a class and its subjects; a student picks one of their subjects
        var _isFaculty;

        function _onBodyLoad() {
            _isFaculty = $('#<%= lblHead.ClientID %>').attr('title') == 'F';
            $('#divClass').toggle(_isFaculty);
            if (!_isFaculty)
                $('#divSubjects').html(Academics_lpreport.FillStudentSubjects().value);
        }

        function _refreshData() {
            $('#divReport').html('');
        }

        function _fillSubjects() {
            $('#divSubjects').html(Academics_lpreport.FillSubjects(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester()).value);
            _showPlans();
        }

        function _selectedSubject() {
            return $(_isFaculty ? '#ddlSubjects' : '#ddlSubject');
        }

        // the lesson plan of the subject (for the section, in faculty mode) and its sessions
        function _showPlans() {
            var subject = _selectedSubject(), subjectId = subject.val(), subjectName = subject.find('option:selected').text();
            if (!subjectId || subjectId == '0') {
                _refreshData();
                return;
            }
            var section = _isFaculty ? _getSelectedSection() : subject.attr('name');
            // a student's report names the student's own class, which FillStudentSubjects puts on the list
            var names = _isFaculty ? [$('#cmbCourse option:selected').text(), $('#cmbBranch option:selected').text(), $('#cmbSemester option:selected').text()]
                : [subject.attr('data-course'), subject.attr('data-branch'), subject.attr('data-semester')];
            $('#divReport').html(Academics_lpreport.LPlanReport(subjectId, section, subjectName, names[0], names[1], names[2], _isFaculty).value
                + Academics_lpreport.ShowPlans(subjectId, subjectName).value);
        }

        function _onViewClick(subjectId, sessionId, subjectName) {
            $('#divSession').html(Academics_lpreport.LessonPlanReport(subjectId, sessionId, subjectName).value);
        }
    </script>
    <asp:Label ID="lblHead" runat="server" Text="Lesson Plan" Font-Bold="true" />
    <div id="divClass"><uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" /></div>
    <div id="divSubjects"></div>
    <div id="divSession"></div>
    <div id="divReport"></div>
</asp:Content>
