<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="Promotions.aspx.cs" Inherits="Promotions" Title="Promotions" %>
<%@ Register Src="~/CourseBranchSemester.ascx" TagName="CourseBranchSemester" TagPrefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function OnPromotionaOnLoad() {
            $('#divStudents').html('');
        }

        function showStudents() {
            if (_getSelectedSemester() == 0 || _getSelectedSection() == 0) {
                alert('Select the class and its section');
                return false;
            }
            Promotions.GetStudentsList(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSection(),
                $('#cmbCourse option:selected').text(), $('#cmbBranch option:selected').text(), $('#cmbSemester option:selected').text(), function (res) {
                    $('#divStudents').html(res.error ? res.error : res.value);
                });
            return false;
        }

        // the academic year box takes digits only
        function validate(evt) {
            var key = evt.which || evt.keyCode;
            if (key > 31 && (key < 48 || key > 57))
                evt.preventDefault();
        }

        // The students checked are promoted; the others are detained (for the reason already recorded, else D).
        // The page's method skips the first element of both lists.
        function OnPromotionClick() {
            var arrId = [0], arrStatus = ['-'];
            $('#tblStudents tr').each(function () {
                var id = $(this).children().eq(5);
                if (!id.is('[title]'))
                    return;
                arrId.push(parseInt(id.text()));
                arrStatus.push($(this).find('input:checkbox').prop('checked') ? 'P' : (id.attr('title') != '-' ? id.attr('title') : 'D'));
            });
            var ret = Promotions.StudentsPromotion(_getSelectedCourse(), _getSelectedSemester(), _getSelectedBranch(), _getSelectedSection(),
                arrId, arrStatus, $('#chkCheck').prop('checked'), parseInt($('#txtaccyear').val()));
            alert(ret.error ? ret.error : (ret.value == '' ? 'Students promoted' : ret.value));
            showStudents();
        }

        function OnPromotionCancelClick() {
            $('#divStudents').html('');
        }
    </script>
    <uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" IsShowSection="true" />
    <input type="button" id="btnShow" value="Show Students" onclick="return showStudents();" />
    <div id="divStudents"></div>
</asp:Content>
