<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="StudentMarksReport.aspx.cs" Inherits="Academics_StudentMarksReport" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
    <script type="text/javascript" language="javascript">
        function GetMarksReport() {
            Academics_StudentMarksReport.ShowMarks(OnSuccess);
        }
        function OnSuccess(res) {
            var result = res.value;
            if (res.error != null) {
                OnFailed(res.error);
            }
            else if (result != null) {
                $get('divData').innerHTML = result;
            }
            else {
                $get('divData').innerHTML = "No marks found..";
            }
        }
        function OnFailed(result) {
            $get('divData').innerHTML = "Unable to get data now";
        }
    </script>
    <br />
    <div id="divData" style="position:relative;width:95%;height:;padding:2px;overflow:auto;background-color:White">Loading marks 0 report..0
    
    
    
    </div>
</asp:Content>
