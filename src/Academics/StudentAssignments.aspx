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
            Academics_StudentAssignments.showAssignments(PageMethods_onSuccess);
        }
        function selectAssignment(anumber) {
            var view = false;
            var trs = $('#tblAssignments tr');
            for (var i = 1; i < trs.length; i++) {
                if ($(trs[i]).children()[0].childNodes[0].checked) {
                    if ($(trs[i]).children()[5].innerHTML == 'No Attachments') {
                        view = true;
                        break;
                    }
                    else {
                        view = false;
                        window.open($(trs[i]).children()[5].childNodes[0].childNodes[0].href);
                    }
                }
            }
            if (view == true) {
                window.open('Assignments.aspx?anumber=' + anumber + '&view=yes', '_self');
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
                var remarks = prompt('Your answer to ' + $(trs[i]).children()[4].innerHTML, '');
                if (remarks != null) {
                    var anumber = $(trs[i]).children()[0].childNodes[0].getAttribute('onclick').replace(/\D/g, '');
                    alert(Academics_StudentAssignments.submitAssignment(parseInt(anumber), remarks, '').value);
                    _onBodyLoad();
                }
            }
            else {
                alert('Select an assignment before clicking here');
                return false;
            }

        }

        function PageMethods_onSuccess(res) {
            if (res.error != null) {
                PageMethods_onFailed(res.error);
                return;
            }
            var result = res.value;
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
