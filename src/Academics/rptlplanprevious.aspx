<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptlplanprevious.aspx.cs" Inherits="Academics_rptlplanprevious" Title="Previous Lesson Plans and Time Tables" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function _fillSubjects() {
            $('#divSubjects').html(AjaxGeneral.GetSubjects(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester()).value);
        }

        function _academicYear() {
            var year = parseInt($('#txtAcademicYear').val());
            if (!year)
                alert('Enter the academic year');
            return year;
        }

        // the PDF the page's method wrote under TempPhotos opens on success
        function _openPdf(res, file) {
            if (res.error || res.value != 'success')
                alert(res.error ? res.error : res.value);
            else
                window.open('../TempPhotos/' + file + '?' + new Date().getTime(), 'pdf');
        }

        function _onLessonPlansClick() {
            var year = _academicYear(), subjects = $("#divSubjects input[name='chkSubject']:checked");
            if (!year)
                return false;
            if (subjects.length == 0) {
                alert('Tick the subjects');
                return false;
            }
            var arrsubjectid = [], arrsectionid = [], arrsemester = [];
            subjects.each(function () {
                arrsubjectid.push(parseInt(this.value));
                arrsectionid.push(parseInt(_getSelectedSection()));
                arrsemester.push($('#cmbSemester option:selected').text());
            });
            Academics_rptlplanprevious.ShowPreviousLPlan(arrsubjectid, arrsectionid, arrsemester, _getSelectedCourse(), year,
                $('#cmbCourse option:selected').text(), $('#cmbBranch option:selected').text(), function (res) { _openPdf(res, 'lplan_previous<%= Session["UserId"] %>.pdf'); });
            return false;
        }

        function _onTimeTablesClick() {
            var year = _academicYear();
            if (!year)
                return false;
            Academics_rptlplanprevious.ShowPreviousTimeTables(_getSelectedCourse(), _getSelectedBranch(), [parseInt(_getSelectedSemester())],
                [parseInt(_getSelectedSection())], [$('#cmbSemester option:selected').text()], year, $('#cmbCourse option:selected').text(),
                $('#cmbBranch option:selected').text(), function (res) { _openPdf(res, 'timetable_previous<%= Session["UserId"] %>.pdf'); });
            return false;
        }
    </script>
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" SemesterMethods="_fillSubjects()" CourseMethods="_fillSubjects()" BranchMethods="_fillSubjects()" />
    Academic year <input type="text" id="txtAcademicYear" maxlength="4" />
    <div id="divSubjects"></div>
    <input type="button" id="btnLessonPlans" value="Lesson Plans PDF" onclick="return _onLessonPlansClick();" />
    <input type="button" id="btnTimeTables" value="Time Tables PDF" onclick="return _onTimeTablesClick();" />
</asp:Content>
