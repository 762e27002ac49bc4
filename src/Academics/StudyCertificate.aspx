<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="StudyCertificate.aspx.cs" Inherits="Academics_StudyCertificate" %>
<%@ Register src="~/CourseBranchSemester.ascx" tagname="CourseBranchSemester" tagprefix="uc1" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript" src="../Scripts/jquery.min.js"></script>
<script language="javascript" type="text/javascript" src="../Scripts/Misc.js"></script>
<script language="javascript" type="text/javascript">
    var hdnTypeId = '<%= hdnType.ClientID %>';

    $(document).ready(function () {
        _onBodyLoad();
    });

    function _onBodyLoad() {
        _registerCourseBranchSemesterControlEvents();
        _setExrnlElem('cmbCourseBranchSemester', 'chkGroup', hdnTypeId);
    }

    function _validate() {
        chkGroupChanged();
    }

    function chkGroupChanged() {

        if (ValidateCurrentBranchSemester('cmbCourseBranchSemester', 'chkGroup', hdnTypeId)) {
            _fillSubjects();
            return true;
        }
        return false;
    }

    function _fillSubjects() {
        _hide('divfees');
        PageMethods.ShowPeopleInGroup(
                       _getCourseBranchSemesterId(),
                       _getBatchId(),
                       true, true,
                       _ondone,
                       _onerror,
                       _ontimeout);
    }

	function _ondone(result) {
        $get('divfees').innerHTML = result;
        _show('divfees');
        _onPeopleClick();
    }
    function _onPeopleClick() {
        var trs = document.getElementsByName('rdbStu');
        var title, pic, roll, lName, fName, mobile, dob, lblRoll, lblName, lblMobile, lblDob;

        for (i = 0; i < trs.length; i++) {
            if (trs[i].checked) {
                roll = trs[i].getAttribute('roll');
                lName = trs[i].getAttribute('lName');
                fName = trs[i].getAttribute('fName');
                title = trs[i].getAttribute('title');
                pic = trs[i].getAttribute('pic');

                $('#tdPic').html("<img alt = 'photo' height = '120' width = '100' src = '" + pic + "' />");
                $('#tdName').text(fName);

                $('#tdRoll').text(roll);
            }


        }
        $('#btnExcel').css('display', 'block');
        $('#btnPdf').css('display', 'block');
        $('#divOptions').css('display', 'block');
    }

    function OnSaveClick(evt) {
    var freezeDate = $get('txtFromDate').value;
    var date = $get('txtFromDate').value;
    var toDate = $get('txtToDate').value;
    var release;
    var otherdetails = "";
    var remarksdetails = "";
    release = $("input:radio[name=r1]:checked").val();

    if (release == "Release") {
    otherdetails = $get("txtOthDetails").value;
    if (otherdetails == "") {
        alert("Please enter the died details");
        return false;
    }
    remarksdetails = $get("txtRemarks").value;
    if (remarksdetails == "") {
        alert("Please enter the Remarks details");
        return false;
    }
    }
       PageMethods.CheckForVacations(toDate, _onCheckForVacComplete, _onerror, _ontimeout);
    }
    function _onCheckForVacComplete(result) {
        if (result == "") {
            $('#tbldetails').css('display', 'block');
            $('#fee').css('display', 'block');
            _showFeeDetails();
        }
        else {
            alert(result);
            return;
        }
    }
    
    function _showFeeDetails() {
        var fromDate = $get('txtFromDate').value;
        var currentval = $get('hdnRolls').value;
        var toDate = $get('txtToDate').value;
        var attended = $get('txtAtt').value;
        if (fromDate != "") {
            fromDate = _arrangeDate(fromDate);
        }

        if (toDate != "") {
            toDate = _arrangeDate(toDate);
        }
        var xml = "<STUDENT rollNo='" + $get('tdRoll').innerHTML + "' fromDate='" + fromDate + "'" + ' todate="' + toDate + '"' + " attend='" + attended + "' />";
        var release;
        var remarksdetails;
        release = $("input:radio[name=r1]:checked").val();
        otherdetails = "";
        if (release == "Release") { 
        otherdetails = $get("txtOthDetails").value;
        remarksdetails = $get("txtRemarks").value;
        }
        PageMethods.ShowFeeDetails(xml, otherdetails, remarksdetails, _ondone1, _onerror, _ontimeout);
    }

    function _ondone1(result) {
        Page_ClientValidate();
        $('#tbldetails').css('display', 'block');
        $('#fee').css('display', 'block');
        $get('fee').innerHTML = result;
        
    }
    
    function SaveFeeDetails(receiptType, receiptNo) {
        var selectedrow = $('#tblReport tr:nth-child(2)')
        var roll = selectedrow.children("td:nth-child(1)").text();
        if (roll == null) {
            alert("No Records found to Save");
            return false;
    }
    var toyear="";
    var todate="";
    var date="";
    var freezeDate = $get('txtFromDate').value;
    var addchrges="";
    var remark=$("#hdnRemarks").val();
    var printedBy=$get("hdnPrintedBy").value;
    var other = $get("hdnOther").value;
    var cgpa=$get("hdnCGPAGrade").value;
    var achievements=$get("hdnAchievements").value;
    var typeofStudy="";
    var currentsem=$get("ddlFromSemester").value;
    var toSemester=$get("ddlToSemester").value;
    
    var taste=$get("hdnTaste").value;
    
    var additional=$("#hdnAdditional").val();
    var month = $("input:radio[name=rbdmonth]:checked").val();
    var status=$get("hdnApproved").value;
    var order="";
    date = $get('txtFromDate').value;
    toyear= $get('txtToDate').value;
     todate= $get('txtLastDate').value;
    var discontinueDate=$get('hdnDiscDate').value;
    
    
    if(document.getElementById("rbProc").checked == true)
    {
     order = "P";
    }
    else
    {
     order = "O";
    }
    
    if (date == "") {
        alert("Enter From Date.");
        return false;
    }
    if (date != "") {
        date = _arrangeDate(date);

    }
    if (toyear != "") {
        toyear = _arrangeDate(toyear);
    }
    if (todate != "") {
        todate = _arrangeDate(todate);
    }
    if (status == "N") {
        alert("Select the Progress detail ");
        return false;
        }
        
        
        
       addchrges=$get("hdnAddcharges").value;
    var xml = "<DETAILS ";
        var elem = document.getElementsByName('chkpur');
        var el = document.getElementsByName('rdbStu');
        var ch=0;
        var purose=0;
        
              for (var j = 0; j < elem.length; j++) {
                
                if (elem[j].checked) {
                    purose=1;
                    break;
                    
                    }
              }
              for (var i = 0; i < el.length; i++) {
                
                if (el[i].checked) {

                    xml = xml + " rollNo='" + el[i].getAttribute('roll') + "'";
                    var lname=el[i].getAttribute('lName');
                    lname=lname.replace("<","&lt");
                    lname=lname.replace("'","&apos");
                    xml = xml + " Lname='" + lname + "'"; 
                    var name= el[i].getAttribute( 'fName');
                    name=name.replace("<","&lt");
                    name=name.replace("'","&apos");
                    xml = xml + " Fname='" + name + "'";
                    xml = xml + " toYear='" + toyear + "'";
                    xml = xml + " todate='" + todate + "'";
                    xml = xml + " room='" + el[i].getAttribute('room') + "'";
                    xml = xml + " cgpa='" + el[i].getAttribute('cgpa') + "'"; 
                    xml = xml + " courseId='" + el[i].getAttribute('courseId') + "'";
                    xml = xml + " remark='" + remark + "'"; 
                    xml=xml + " typeofstudy='" + el[i].getAttribute('typeofStudy') + "'"; 
                    xml = xml + " currentsem='" + currentsem + "'";
                    xml = xml + " tosem='" + toSemester + "'";
                    xml = xml + " addchrges='" + addchrges + "'";
                    xml = xml + " fromdate='" + date + "'"; 
                    xml = xml + " printedby='" + printedBy + "'"; 
                    xml = xml + " other='" + other + "'";
                    xml = xml + " cgpa='" + cgpa + "'"; 
                    xml = xml + " achievements='" + achievements + "'"; 
                    xml = xml + " taste='" + taste + "'"; 
                    xml = xml + " order='" + order + "'";
                    var addnl=$get("chkAdditional").checked;
                    xml = xml + " additional='" + addnl + "'";
                    xml = xml + " month='" + month + "'";
                    xml = xml + " discontinueDate='" + discontinueDate + "'";
                }
              }
              if(purose==0)
              {
              alert("Choose atleast One Purpose");
              return false;
              }
        if (addchrges == "")
        addchrges = "0";
         var release;
        var remarksdetails;
        release = $("input:radio[name=r1]:checked").val();
        if (release == "Release")
        release = 1;
        else
        release = 0;
         var xml1 = "<DETAILS ";
        var purpose = $('#chkpur').children()
        var notbeen = $get("tdAtt").innerHTML;
        var period = $get("ddlPeriods").value;
        var status1 = $get("ddlStatus").value;
        var sessions = $("#txtSession").val();
        var status2 = $("#ddlAll").val();
        var studyDetails = $get("rdbStudyDetails").value;
        var workingDetails = $get("rdbWorkingDetails").value;
        var expPeriodFrom = $get("txtFromDatee").value;
        var expPeriodTo = $get("txtTodatee").value;
        var d=0;
        var requestedDate = $get("txtPrsntDate").value;
        if(period=="-Select-")
        {
        alert("Select the Period");
        return false;
        }
   		if(taste!=period)
   		{
   		if(confirm("No. of Periods intented and Achieved are different.Do you want to continue?"))
   		{
   		d=1;
   		}
   		else
   		{
   		return false;
   		}
   		}
     release = $("input:radio[name=r1]:checked").val();
    
    for (var j = 0; j < purpose.length; j++) {
                
                if (purpose[j].checked) {
                    xml1 = xml1 + " pur='" + purpose[j].getAttribute('value') + "'"; 
                     if (additional == "AS") {
                    xml1 = xml1 + " value='E'";}
                }
              }
    xml1 = xml1 + " notbeen='" + notbeen + "'";
    xml1 = xml1 + " period='" + period + "'";
    xml1 = xml1 + " status='" + status1 + "'";
    xml1 = xml1 + " session='" + sessions + "'";
    xml1 = xml1 + " status2='" + status2 + "'";
    xml1 = xml1 + " studyDetails='" + studyDetails + "'";
    xml1 = xml1 + " workingDetails='" + workingDetails + "'";
    xml1 = xml1 + " expPeriodFrom='" + expPeriodFrom + "'";
    xml1 = xml1 + " expPeriodTo='" + expPeriodTo + "'";
    xml1 = xml1 + " medium='0" +"'";
    xml1 = xml1 + " reqdate='" + requestedDate + "'";
    xml1 = xml1 + " release='" + release + "'";
   xml1 = xml1 + " />";
    PageMethods.SaveDetails(xml,xml1,d, _ondone2, _onerror,_ontimeout);
}
function _ondone2(results) {
    var values = results.split("|");
    if (values[0] == "t") {
        alert("Record saved successfully");
        window.location = "studyCertificate.aspx";
    }
    else {
        alert(values[1]);
        return;
    }
}


    function _onerror(results) {
        if (results != "") {
            if ((results.indexOf("Invalid Transaction") != -1) & (document.referrer.indexOf("/Empty.aspx") != -1)) {
                window.location = "Empty.aspx";
            }
            else if (results.indexOf("Invalid User") != -1) {
            alert(results);
                window.close();
            }
            else {
            alert("error");
                alert(results);
            }
        }
    }
    function _ontimeout(results) {
        alert("The server is taking too long to respond.");
    }
    </script>
<br/>
<b><asp:Label ID="lblHead" runat="server"></asp:Label></b>
        <br />
<uc1:CourseBranchSemester ID="CourseBranchSemester1" runat="server" />
<asp:HiddenField ID="hdnType" runat="server" />
    <div id="divfees"></div>
    
</asp:Content>
