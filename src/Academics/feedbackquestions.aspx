<%@ Page Title="Feedback Questions" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="feedbackquestions.aspx.cs" Inherits="Academics_feedbackquestions" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        var _ddlCategory;

        function _onBodyLoad() {
            _ddlCategory = $('#<%= ddlCategory.ClientID %>');
            _fillQuestions(_ddlCategory[0]);
        }

        // a category's questions, with a form to add one
        function _fillQuestions(select) {
            _onEditClick(0, '', true);
            $('#divQuestions').html(select.value > 0 ? Academics_feedbackquestions.FillQuestions(true, true, parseInt(select.value)).value : '');
            $('#divQuestion').toggle(select.value > 0);
        }

        function _onEditClick(questionId, question, active) {
            $('#hdnQuestionId').val(questionId);
            $('#txtQuestion').val(question);
            $('#chkActive').prop('checked', active);
        }

        function _onSaveClick() {
            if ($('#txtQuestion').val() == '') { alert('Enter the question'); return; }
            alert(Academics_feedbackquestions.SaveQuestion(parseInt($('#hdnQuestionId').val()), $('#txtQuestion').val(), parseInt(_ddlCategory.val()), $('#chkActive').prop('checked')).value);
            _fillQuestions(_ddlCategory[0]);
        }

        function _onDeleteClick(questionId) {
            if (!confirm('Delete the question?')) return;
            alert(Academics_feedbackquestions.DeleteQuestion(questionId).value);
            _fillQuestions(_ddlCategory[0]);
        }
    </script>
    Category <asp:DropDownList ID="ddlCategory" runat="server"></asp:DropDownList>
    <div id="divQuestions"></div>
    <div id="divQuestion" style="display:none">
        <input type="hidden" id="hdnQuestionId" value="0" />
        Question <input type="text" id="txtQuestion" size="60" /> <input type="checkbox" id="chkActive" checked="checked" />Active
        <input type="button" class="buttonStyle" value="Save" onclick="_onSaveClick()" />
        <input type="button" class="buttonStyle" value="New" onclick="_onEditClick(0, '', true)" />
    </div>
</asp:Content>
