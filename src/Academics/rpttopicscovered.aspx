<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rpttopicscovered.aspx.cs" Inherits="Academics_rpttopicscovered" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
    // the topics the teacher of the subject covered for the student's section (the list's title)
    function _showTopics(list) {
        var option = $(list).find('option:selected');
        if (list.value == '0') {
            $('#divTopics').html('');
            return;
        }
        Academics_rpttopicscovered.ShowCoveredTopics(list.value, option.attr('id'), $(list).attr('title'), function (res) {
            $('#divTopics').html(res.error ? res.error : (res.value || 'No topics covered yet'));
        });
    }
</script>
<table>
<tr><td>
<div id="divSubjects" runat="server"></div>
</td></tr>
<tr><td>&nbsp;</td></tr>
<tr><td><div id="divTopics"></div></td></tr>
</table>
</asp:Content>
