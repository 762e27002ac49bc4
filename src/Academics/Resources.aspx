<%@ Page Title="Resources" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="Resources.aspx.cs" Inherits="Academics_Resources" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        function OnLoad() {
            FillBranches();
            getResources();
        }

        // the course's branch and semester lists
        function FillBranches() {
            var lists = Academics_Resources.FillBranches(parseInt($('#<%= ddlCourse.ClientID %>').val())).value.split('~');
            $('#spnBranch').html(lists[0]);
            $('#spnSemester').html(lists[1]);
        }

        // the resources the signed-in user uploaded for the class and type chosen
        function getResources() {
            $('#divResources').html(Academics_Resources.getResources(parseInt($('#<%= ddlCourse.ClientID %>').val()), parseInt($('#ddlBranch').val() || 0),
                parseInt($('#<%= ddlResType.ClientID %>').val()), true, parseInt($('#ddlSemester').val() || -1)).value);
        }

        function OnDeleteClick(resourceId, fileName) {
            if (!confirm('Delete the resource?')) return;
            var result = Academics_Resources.DeleteResource(resourceId, fileName).value;
            if (result != '') alert(result);
            getResources();
        }
    </script>
    Course <asp:DropDownList ID="ddlCourse" runat="server"></asp:DropDownList>
    Branch <span id="spnBranch"></span> Semester <span id="spnSemester"></span>
    Type <asp:DropDownList ID="ddlResType" runat="server"></asp:DropDownList>
    <div id="divResources"></div>
</asp:Content>
