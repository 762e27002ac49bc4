<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeFile="recalculatemonthly.aspx.cs" Inherits="Academics_recalculatemonthly" Title="Untitled Page" %>
<%@ Register src="~/CourseBranchSemester.ascx" tagname="CourseBranchSemester" tagprefix="Uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
var _ddlmonth,_ddlyear,_btnsubmit,_divprocess;
function _onBodyLoad()
{
    _ddlmonth=document.getElementById('<%=ddlMonth.ClientID%>');
    _ddlyear=document.getElementById('<%=ddlYear.ClientID%>');
    _btnsubmit=$('#btnSubmit');
    _divprocess=$('#divPrecess');
    _btnsubmit.click(function(){return _onSubmitClick();});
}

function _onSubmitClick()
{
    if(_ddlmonth.value=='-1')
    {
        alert('Please select a month for which you need to do recalculation.');
        _ddlmonth.focus();
        return false;
    }
    if(!confirm('Order by term may take some time. Proceed?'))
        return false;
    _divprocess.show();
    Academics_recalculatemonthly.MonthAttendanceCalculation(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(),
        _getSelectedSection(), _ddlmonth.value, _ddlyear.value, function (res) {
            _divprocess.hide();
            alert(res.error ? res.error : res.value);
        });
    return false;
}
</script>
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
</td></tr>
<tr><td style="white-space:nowrap" align="center">
    <asp:DropDownList ID="ddlMonth" runat="server">
        <asp:ListItem Value="-1">Month</asp:ListItem>
        <asp:ListItem Value="01">Jan</asp:ListItem>
        <asp:ListItem Value="02">Feb</asp:ListItem>
        <asp:ListItem Value="03">Mar</asp:ListItem>
        <asp:ListItem Value="04">Apr</asp:ListItem>
        <asp:ListItem Value="05">May</asp:ListItem>
        <asp:ListItem Value="06">Jun</asp:ListItem>
        <asp:ListItem Value="07">Jul</asp:ListItem>
        <asp:ListItem Value="08">Aug</asp:ListItem>
        <asp:ListItem Value="09">Sep</asp:ListItem>
        <asp:ListItem Value="10">Oct</asp:ListItem>
        <asp:ListItem Value="11">Nov</asp:ListItem>
        <asp:ListItem Value="12">Dec</asp:ListItem>
    </asp:DropDownList>&nbsp;
    <asp:DropDownList ID="ddlYear" runat="server" ></asp:DropDownList>
</td></tr>
<tr><td style="white-space:nowrap" align="center">
    <input type="submit" id="btnSubmit" value="Recalculate" /><div id="divPrecess" style="display:none">Please wait while processing...</div>
</td></tr>
</asp:Content>
