<%@ Page Title="Project Reviews" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="ProjectReviewsReport.aspx.cs" Inherits="Academics_ProjectReviewsReport" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        // the latest project of each faculty member of the department chosen
        function getRecentproj() {
            CloseDiv();
            var department = $('#<%= ddlDepartments.ClientID %>').val();
            $('#divProjects').html(department > 0 ? Academics_ProjectReviewsReport.getLastProject(department).value : '');
        }

        // a project's review history
        function OnView(link, empId, projectId) {
            $('#divReviews').html(Academics_ProjectReviewsReport.getProjectDetais(empId, projectId).value).show();
        }

        function CloseDiv() { $('#divReviews').html('').hide(); }
    </script>
    Department <asp:DropDownList ID="ddlDepartments" runat="server"></asp:DropDownList>
    <div id="divProjects"></div>
    <div id="divReviews" style="display:none"></div>
</asp:Content>
