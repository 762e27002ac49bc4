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
            _cbsExternalChanged();
        });
    }

    // Pages that pick a whole class: once registered, each change of the class runs the page's <check>Changed()
    var _cbsExternal = { list: '', check: '', hidden: '', registered: false };

    function _setExrnlElem(list, check, hidden) { _cbsExternal.list = list; _cbsExternal.check = check; _cbsExternal.hidden = hidden; }

    function _registerCourseBranchSemesterControlEvents() { _cbsExternal.registered = true; }

    function _cbsExternalChanged() {
        var changed = window[_cbsExternal.check + 'Changed'];
        if (_cbsExternal.registered && changed) changed();
    }

    function ValidateCurrentBranchSemester(list, check, hidden) {
        return _getSelectedCourse() != 0 && _getSelectedBranch() != 0 && _getSelectedSemester() != 0;
    }

    // a class's id: branch id * 1000 + semester id; its batch: the year the semester's students joined
    function _getCourseBranchSemesterId() { return _getSelectedBranch() * 1000 + parseInt(_getSelectedSemester()); }
    function _getBatchId() { return parseInt($('#cmbSemester option:selected').attr('title')) || 0; }

    function _getSelectedCourse() { return $('#cmbCourse').val() || 0; }
    function _getSelectedBranch() { return $('#cmbBranch').val() || 0; }
    function _getSelectedSemester() { return $('#cmbSemester').val() || 0; }
    function _getSelectedSection() { return $('#cmbSection').val() || 0; }
</script>
