<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptextraclass.aspx.cs" Inherits="Academics_rptextraclass" Title="Extra Classes Report" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function showReport() {
            if (!DateCheck('txtClassesOn', 'Date', true))
                return false;
            Academics_rptextraclass.ShowReport($('#txtClassesOn').val(), function (res) {
                $('#divReport').html(res.error ? res.error : res.value);
            });
            return false;
        }
    </script>
    Date <input type="text" id="txtClassesOn" readonly="readonly" />
    <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(txtClassesOn);return false;">Calendar</a>
    <input type="button" id="btnShow" value="Show" onclick="return showReport();" />
    <div id="divReport"></div>
</asp:Content>
