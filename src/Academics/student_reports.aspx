<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="student_reports.aspx.cs" Inherits="Academics_student_reports" Title="Untitled Page" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">

    <script language="javascript" type="text/javascript">
function _openWindow(pagename)
{
    location.href=pagename + "?scrid=" + document.getElementById('<%= hdnScrid.ClientID %>').value;
}
</script>
<asp:HiddenField ID="hdnScrid" runat="server" />
<ul>
    <li><span class="spanLink" onclick="_openWindow('StudentMarksReport.aspx')">Marks</span></li>
    <li><span class="spanLink" onclick="_openWindow('StudentAssignments.aspx')">Assignments</span></li>
    <li><span class="spanLink" onclick="_openWindow('rptstudentdayattendance.aspx')">Attendance</span></li>
    <li><span class="spanLink" onclick="_openWindow('AcademicCalenderReport.aspx')">Academic calendar</span></li>
</ul>
</asp:Content>
