<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeFile="stuspecializations.aspx.cs" Inherits="Academics_stuspecializations" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

    <script language="javascript" type="text/javascript">
var _ddlcourse;
function _onBodyLoad()
{
    _ddlcourse=$('#<%=ddlCourse.ClientID%>');
    _fillSemesters();
}

function _fillSemesters() {
    var lists = Academics_stuspecializations.FillSemesters(_ddlcourse.val()).value;
    $('#tdSemester').html(lists[0]);
    $('#tdBranch').html(lists[1]);
    $('#divStudents').html('');
}

function _showStudents() {
    var semester = $('#ddlSemester').val(), branch = $('#ddlBranch').val();
    if (semester == -1 || branch == -1 || branch == undefined) { $('#divStudents').html(''); return; }
    var batch = parseInt($('#ddlSemester option:selected').attr('title')) || 0;
    $('#divStudents').html(Academics_stuspecializations.ShowStudentElectives(batch, semester, _ddlcourse.val(), branch).value);
}

// a subject's header check box checks or clears the subject for every student
function onEHeadCBClick(cb) { $('#tblStudents input[name=' + cb.id + ']').prop('checked', cb.checked); }

// each student's checked subjects, separated by commas (0: none)
function _saveStudentsElectives() {
    var ids = [], electives = [];
    $('#tblStudents tr[name]').each(function () {
        ids.push(parseInt($(this).attr('name')));
        electives.push($(this).find('input:checked').map(function () { return this.name; }).get().join(',') || '0');
    });
    alert(Academics_stuspecializations.SaveStudentElectives($('#ddlSemester').val(), ids, electives, $('#ddlBranch').val()).value);
}

// each student's first checked subject (0: none)
function _saveStudentsElectivesOld() {
    var ids = [], electives = [];
    $('#tblStudents tr[name]').each(function () {
        ids.push($(this).attr('name'));
        electives.push(parseInt($(this).find('input:checked').attr('name')) || 0);
    });
    alert(Academics_stuspecializations.SaveStudentElectives_Old($('#ddlSemester').val(), ids, electives, electives.length, $('#ddlBranch').val()).value);
}

function _onCancelClick() { $('#divStudents').html(''); }
</script>
<table width="100%">
        <tr><td colspan="3" align="center"><asp:Label ID="lblError" runat="server" CssClass="style24" Text=""></asp:Label></td></tr>
        <tr>
        <td style="width:45%" align="right">Course</td><td style="width:1%">:</td>
        <td align="left"><asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList></td>
        </tr>
        <tr><td align="right">Semester</td><td>:</td><td align="left" id="tdSemester"></td></tr>
        <tr><td align="right">Branch</td><td>:</td><td align="left" id="tdBranch"></td></tr>
</table>
<div id="divStudents"></div>
<input type="button" value="Save one elective each" class="buttonStyle" onclick="_saveStudentsElectivesOld()" />
</asp:Content>
