<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="StudentAssignments.aspx.cs" Inherits="Academics_StudentAssignments" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript" src="../Scripts/jquery.min.js"></script>
<script language="javascript" type="text/javascript" src="../Scripts/Misc.js"></script>
    <script language="javascript" type="text/javascript">

        $(document).ready(function() {
            _onBodyLoad();
        });

        function _onBodyLoad() {
            _showDivLoading('divAssignments');
            PageMethods.showAssignments(
                        PageMethods_onSuccess,
                        PageMethods_onFailed
                    );
        }
        function selectAssignment(anumber) {
            var view = false;
            var trs = $('#tblAssignments tr');
            for (var i = 1; i < trs.length; i++) {
                if ($(trs[i]).children()[0].childNodes[0].checked) {
                    if ($(trs[i]).children()[6].innerHTML == 'No Attachments') {
                        view = true;
                        break;
                    }
                    else {
                        view = false;
                        window.open($(trs[i]).children()[6].childNodes[0].childNodes[0].href);
                    }
                }
            }
            if (view == true) {
                window.open('Assignments.aspx?anumber=' + $(trs[i]).children()[7].innerHTML + '&view=yes', '_self');
            }
        }
        function submitAssignment() {
            var submit = false;
            var trs = $('#tblAssignments tr');
            for (var i = 1; i < trs.length; i++) {
                if ($(trs[i]).children()[0].childNodes[0].checked) {
                    submit = true;
                    break;
                }
            }
            if (submit == true) {
                window.open('Assignments.aspx?anumber=' + $(trs[i]).children()[7].innerHTML + '&view=no', '_self');
            }
            else {
                alert('Select an assignment before clicking here');
                return false;
            }

        }

        function PageMethods_onSuccess(result) {
            if (result != null) {
                _hideDivLoading('divAssignments');
                _showDiv('divAssignments');
            }
            document.getElementById("divAssignments").innerHTML = result;
        }

        function PageMethods_onFailed(result) {
            alert('Sorry. System cannot find this data now.');
            _hideDivLoading('divAssignments');
            return;
        }
            
    </script>
    
    <div style="position:relative;width:950px;;height:500px;overflow:auto;top:20" align="center" id="divAssignments">
    </div>

</asp:Content>
