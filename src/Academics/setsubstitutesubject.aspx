<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="setsubstitutesubject.aspx.cs" Inherits="Academics_setsubstitutesubject" Title="Substitute Subjects" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function showStudents() {
            if (_getSelectedSemester() == 0) {
                alert('Select the class');
                return false;
            }
            Academics_setsubstitutesubject.FillStudentsAndSubjects(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), function (res) {
                $('#divstudents').html(res.error ? res.error : res.value);
                // each cell's name holds the substitute saved for it
                $('#tblstudents tr:gt(0) td[name] select').each(function () { $(this).val($(this).parent().attr('name')); });
                ResizeIFrame();
            });
            return false;
        }

        function onSubstituteSubjectSaveClick(btn) {
            var table = $('#tblstudents'), subjects = table.find('tr').eq(0).children('td[name]');
            var arrstudentid = [], arrregularsibject = [], arrsubstitutesubject = [];
            table.find('tr:gt(0)').each(function () {
                var studentId = $(this).attr('name');
                $(this).children('td[name]').each(function (i) {
                    var substitute = $(this).find('select').val();
                    if (substitute != '0') {
                        arrstudentid.push(parseInt(studentId));
                        arrregularsibject.push(parseInt(subjects.eq(i).attr('name')));
                        arrsubstitutesubject.push(parseInt(substitute));
                    }
                });
            });
            var ret = Academics_setsubstitutesubject.SaveSubstitueSubjects(parseInt(table.attr('name')), arrstudentid, arrregularsibject, arrsubstitutesubject,
                _getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester());
            alert(ret.error ? ret.error : ret.value);
            showStudents();
        }
    </script>
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
    <input type="button" id="btnShow" value="Show Detained Students" onclick="return showStudents();" />
    <div id="divstudents"></div>
</asp:Content>
