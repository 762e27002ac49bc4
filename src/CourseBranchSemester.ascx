<%@ Control Language="C#" AutoEventWireup="true" CodeFile="CourseBranchSemester.ascx.cs" Inherits="CourseBranchSemester" %>
<div id="divCourseBranchSemester" runat="server">
    Course <select id="cmbCourse" name="<%= UniqueID %>$cmbCourse" onchange="_cbsCourseChanged()"><%= CourseOptions %></select>
    Branch <select id="cmbBranch" name="<%= UniqueID %>$cmbBranch" onchange="_cbsBranchChanged()"></select>
    Semester <select id="cmbSemester" name="<%= UniqueID %>$cmbSemester" onchange="_cbsSemesterChanged()"></select>
    <span id="spnSection" style="<%= IsShowSection ? "" : "display:none" %>">Section
        <select id="cmbSection" name="<%= UniqueID %>$cmbSection" onchange="_cbsRun(_cbsSectionMethods)"></select></span>
</div>
<script type="text/javascript">
    var _cbsCourseMethods = function () { <%= CourseMethods %> };
    var _cbsBranchMethods = function () { <%= BranchMethods %> };
    var _cbsSemesterMethods = function () { <%= SemesterMethods %> };
    var _cbsSectionMethods = function () { <%= SectionMethods %> };

    function _cbsRun(methods) { methods(); }

    function _cbsCourseChanged() {
        $('#cmbBranch, #cmbSemester, #cmbSection').html('');
        CourseBranchSemester.GetBranchesAndSemesters(_getSelectedCourse(), function (res) {
            var lists = (res.value || '~').split('~');
            $('#cmbBranch').html(lists[0]);
            $('#cmbSemester').html(lists[1]);
            _cbsLoadSections(_cbsCourseMethods);
        });
    }

    function _cbsBranchChanged() { _cbsLoadSections(_cbsBranchMethods); }

    function _cbsSemesterChanged() { _cbsLoadSections(_cbsSemesterMethods); }

    function _cbsLoadSections(methods) {
        CourseBranchSemester.GetSections(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), function (res) {
            $('#cmbSection').html(res.value || '');
            methods();
        });
    }

    function _getSelectedCourse() { return $('#cmbCourse').val() || 0; }
    function _getSelectedBranch() { return $('#cmbBranch').val() || 0; }
    function _getSelectedSemester() { return $('#cmbSemester').val() || 0; }
    function _getSelectedSection() { return $('#cmbSection').val() || 0; }
</script>
