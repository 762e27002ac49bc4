<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="specializations.aspx.cs" Inherits="Academics_specializations" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript">
        // The list of specializations, added to, renamed and deleted in place
        function _showSpecializations() {
            $('#divSpecializations').html(Academics_specializations.ShowSpecializations(true, true, true).value);
        }

        function _saveSpecialization(mode, serialNo, specialization) {
            alert(Academics_specializations.SaveSpecialization(mode, serialNo, specialization).value);
            _showSpecializations();
        }

        function onSpeEditClick(link) {
            var row = $(link).closest('tr'), name = prompt('Specialization', row.children('td').eq(1).attr('title'));
            if (name) _saveSpecialization('U', parseInt(row.attr('name')), name);
        }

        function onSpeSaveClick(link, mode) {
            var row = $(link).closest('tr');
            if (confirm('Delete ' + row.children('td').eq(1).attr('title') + '?')) _saveSpecialization(mode, parseInt(row.attr('name')), '');
        }

        function onSpeNewClick(link) {
            var name = prompt('New specialization', '');
            if (name) _saveSpecialization('I', 0, name);
        }
    </script>
    <asp:Label ID="lblMessage" runat="server" CssClass="style24"></asp:Label>
    <table align="center" width="850px" cellpadding="2">
        <tr>
            <td class="gvHeaderStyle">
                Program to Specializations Mapping
            </td>
        </tr>
        <tr>
            <td>
                <table>
                    <tr>
                        <td style="width: 100px">
                            <asp:DropDownList ID="ddlCourse" 
                                CssClass="form_drop_dwn_medium" runat="server" Width="150px" >
                            </asp:DropDownList>
                        </td>
                        <td style="width: 150px">
                            <asp:DropDownList ID="ddlBranch" CssClass="form_drop_dwn_medium" runat="server" 
                                Width="150px">
                            </asp:DropDownList>
                        </td>
                        <td style="width: 100px">
                            <asp:Button ID="btnFill" Text="Fill" CssClass="form_button" runat="server" 
                                onclick="btnFill_Click" />
                        </td>
                        <td style="width: 100px">
                            <asp:Button ID="btnBranchInformation" Text="Branch Information" 
                                CssClass="form_button" runat="server" onclick="btnBranchInformation_Click" />
                        </td>
                        <td style="width: 100px">
                            <asp:Button ID="btnSpecializations" CssClass="form_button" Text="Specializations" 
                                runat="server" onclick="btnSpecializations_Click" />
                        </td>
                        <td align="center" style="width: 150px">
                            <asp:Button ID="btnPreview" CssClass="form_button" UseSubmitBehavior="false" Text="Preview"
                                runat="server" onclick="btnPreview_Click" />
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td>
                <table>
                    <tr id="trUp" runat="server">
                        <td>
                            <asp:Image ID="imgUp" runat="server" Height="20px" Width="20px" ImageUrl="icons/uparrow.jpg" />
                        </td>
                        <td class="Bodytext">
                            Course
                        </td>
                    </tr>
                    <tr>
                        <td>
                        </td>
                        <td>
                            <asp:DropDownList ID="ddlUp" ForeColor="Blue" CssClass="form_drop_dwn_medium" runat="server"
                                Width="150px">
                            </asp:DropDownList>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr id="trDown" runat="server">
            <td>
                <table>
                    <tr>
                        <td>
                            <asp:Image ID="imgDown" runat="server" Height="20px" Width="20px" ImageUrl="icons/downarrow.jpg" />
                        </td>
                        <td class="Bodytext">
                            Courses
                        </td>
                    </tr>
                    <tr>
                        <td>
                        </td>
                        <td>
                            <asp:ListBox ForeColor="Blue" ID="lbDown" SelectionMode="Multiple" runat="server"
                                Height="80px" Width="270px" CssClass="form_input_listbox">
                            </asp:ListBox>
                        </td>
                        <td>
                            <asp:Button ID="btnUp" runat="server" Text=" > " CssClass="form_button" 
                                onclick="btnUp_Click" />
                            <asp:Button ID="btnDown" runat="server" Text=" < " CssClass="form_button" 
                                onclick="btnDown_Click" />
                        </td>
                        <td>
                            <asp:ListBox ForeColor="Blue" ID="lbUp" SelectionMode="Multiple" runat="server" Height="80px"
                                Width="270px" CssClass="form_input_listbox"></asp:ListBox>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td class="gvHeaderStyle">
                
                <table width="450px">
                    <tr>
                        <td>
                            <asp:Button ID="btnNew" runat="server" CssClass="form_button" Text="New" 
                                onclick="btnNew_Click" />
                        </td>
                        <td>
                             <asp:Button ID="btnSave" runat="server" CssClass="form_button" Text="Save" 
                                onclick="btnSave_Click" />
                        </td>
                        <td>
                             <asp:Button ID="btnCancel" runat="server" CssClass="form_button" Text="Cancel" 
                                onclick="btnCancel_Click" />
                        </td>
                        <td>
                            <asp:Button ID="btnModify" runat="server" CssClass="form_button" Text="Modify" 
                                onclick="btnModify_Click" />
                        </td>
                        <td><asp:Button ID="btnDelete" runat="server" CssClass="form_button" Text="Delete" 
                                onclick="btnDelete_Click" /></td>
                        <td align="center">
                            <asp:Button ID="btnExit" runat="server" CssClass="form_button" Text="Close" 
                                onclick="btnExit_Click" />
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
    </table>
    <div id="divPreview" runat="server"></div>
    <div id="divSpecializations"></div>
    </div>
</asp:Content>
