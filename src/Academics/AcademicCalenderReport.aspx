<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="AcademicCalenderReport.aspx.cs" Inherits="Academics_AcademicCalenderReport" Title="Academic Calendar" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="server">
    <script type="text/javascript">
        function showCalender() {
            var courseId = $('#<%= ddlCourse.ClientID %>').val();
            $('#divCalendarReport').html('');
            if (courseId == '0')
                return;
            Academics_AcademicCalenderReport.ShowAcademicCalender(courseId, function (res) {
                $('#divCalendarReport').html(res.error ? res.error : res.value);
            });
        }
    </script>
    <asp:Label ID="lblErr" runat="server" ForeColor="Red" />
    <div id="divstudent" runat="server"></div>
    <div id="divCalendar" runat="server" style="display:none">
        Course <asp:DropDownList ID="ddlCourse" runat="server" />
        <div id="divCalendarReport"></div>
    </div>
</asp:Content>
