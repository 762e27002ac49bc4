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
        Academics_StudyCertificate.ShowPeopleInGroup(
                       _getCourseBranchSemesterId(),
                       _getBatchId(),
                       true, true,
                       _ondone);
    }

	function _ondone(result) {
        $get('divfees').innerHTML = result.value;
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
       Academics_StudyCertificate.CheckForVacations(_arrangeDate(toDate), _onCheckForVacComplete);
    }
    function _onCheckForVacComplete(res) {
        var result = res.error || res.value;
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
        Academics_StudyCertificate.ShowFeeDetails(xml, remarksdetails, otherdetails, _ondone1);
    }

    function _ondone1(result) {
        Page_ClientValidate();
        $('#tbldetails').css('display', 'block');
        $('#fee').css('display', 'block');
        $get('fee').innerHTML = result.error || result.value;
        
    }
    
    function SaveFeeDetails(receiptType, receiptNo) {
        var selectedrow = $('#tblReport tr:nth-child(2)')
        var roll = selectedrow.children("td:nth-child(1)").text();
        if (roll == "") {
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
                    xml = xml + " cgpaGrade='" + cgpa + "'"; 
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
        xml = xml + " release='" + release + "' />";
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
    Academics_StudyCertificate.SaveDetails(xml1, xml, d, _ondone2);
}
function _ondone2(results) {
    $get('fee').innerHTML = results.error || results.value;
}

function _onSave() { SaveFeeDetails('SP', 0); }

function clearfunction() { window.location = "StudyCertificate.aspx?ctype=" + $get(hdnTypeId).value; }

    // The printed certificates of the type chosen (hdnType) for the roll numbers checked in the class list, or the one typed
    function _fillStudent() { $('#divStudents').html(Academics_StudyCertificate.FillStudent($('#txtRollNo').val()).value); }

    function _fillStudents() {
        $('#divStudents').html(Academics_StudyCertificate.FillStudents(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSection()).value);
    }

    function _getRollNos() {
        var checks = $('#tblStudent input[id^=chk]').not('#chkAll');
        if (checks.length == 0) return $('#txtRollNo').val();
        return checks.filter(':checked').map(function () { return $(this).closest('tr').children('td').eq(2).text(); }).get().join(',');
    }

    function _printCertificate(conductForm) {
        var C = Academics_StudyCertificate, type = $get(hdnTypeId).value, rolls = _getRollNos(), serial = $get('chkSerialNo').checked;
        var year = $('#txtYear').val(), conduct = $('#txtConduct').val(), purpose = $('#txtPurpose').val(), res;
        if (type == 'SC') res = conductForm ? C.ShowStudyCertificate_Meltetra(rolls, conduct, serial, purpose) : C.ShowStudyCertificate(rolls, serial);
        else if (type == 'SL') res = conductForm ? C.ShowCourseCompletion(rolls, conduct, serial) : C.ShowStudyCertificateLeaving(rolls, year, serial);
        else if (type == 'BC') res = conductForm ? C.ShowBonafideCertificate_Meltetra(rolls, serial) : C.ShowBonafideCertificate(rolls, year, serial);
        else if (type == 'CC') res = C.ShowStudyCustodianCertificate(rolls);
        else if (type == 'FP') res = C.ShowFeepaidLetter(rolls, purpose);
        else return;
        $('#divIssued').html(res.value);
        if ($('#tblstudentid').length) window.open('../TempPhotos/' + type.toLowerCase() + '.pdf?' + new Date().getTime());
        else alert(res.error || res.value);
    }

    function _saveIssued() {
        var ids = $('#tblstudentid td').map(function () { return parseInt($(this).text()); }).get();
        var res = Academics_StudyCertificate.SaveIssuingCertificates(ids, $get(hdnTypeId).value);
        alert(res.error || res.value);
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
    <div id="divOptions" style="display:none">
        <table class="popupTable">
            <tr><td>Student</td><td id="tdName"></td><td>Roll No</td><td id="tdRoll"></td></tr>
            <tr><td>From date</td><td><input type="text" id="txtFromDate" /></td><td>To date</td><td><input type="text" id="txtToDate" /></td>
                <td>Classes attended</td><td><input type="text" id="txtAtt" /></td>
                <td><input type="button" value="Show" class="btnStyle" onclick="OnSaveClick(event)" /></td></tr>
        </table>
    </div>
    <table id="tbldetails" style="display:none" class="popupTable">
        <tr><td>Semester from <select id="ddlFromSemester"><option>1</option><option>2</option><option>3</option><option>4</option><option>5</option>
                <option>6</option><option>7</option><option>8</option></select>
            to <select id="ddlToSemester"><option>1</option><option>2</option><option>3</option><option>4</option><option>5</option>
                <option>6</option><option>7</option><option>8</option></select>
            Completed <input type="text" id="hdnCGPAGrade" /> Discontinued on <input type="text" id="hdnDiscDate" /></td></tr>
        <tr><td><input type="radio" id="rbProc" name="rbOrder" checked="checked" />Progress report <input type="radio" name="rbOrder" />Performance report
            <input type="checkbox" id="chkAdditional" />Revised
            Periods <select id="ddlPeriods"><option>-Select-</option><option>1</option><option>2</option></select>
            Purpose <span id="chkpur"><input type="checkbox" name="chkpur" value="Bank loan" />Bank loan<input type="checkbox" name="chkpur" value="Scholarship" />Scholarship<input type="checkbox" name="chkpur" value="Passport" />Passport</span></td></tr>
        <tr><td><div id="fee"></div></td></tr>
    </table>
    <div style="display:none">
        <input type="hidden" id="hdnRolls" /><input type="hidden" id="hdnRemarks" /><input type="hidden" id="hdnPrintedBy" /><input type="hidden" id="hdnOther" />
        <input type="hidden" id="hdnAchievements" /><input type="hidden" id="hdnTaste" value="1" /><input type="hidden" id="hdnAdditional" />
        <input type="hidden" id="hdnApproved" value="Y" /><input type="hidden" id="hdnAddcharges" /><input type="hidden" id="txtLastDate" />
        <span id="tdAtt"></span><input type="hidden" id="ddlStatus" /><input type="hidden" id="txtSession" /><input type="hidden" id="ddlAll" />
        <input type="hidden" id="rdbStudyDetails" /><input type="hidden" id="rdbWorkingDetails" /><input type="hidden" id="txtFromDatee" />
        <input type="hidden" id="txtTodatee" /><input type="hidden" id="txtPrsntDate" />
    </div>
    <br />
    <div id="divCertificates">
        Roll No <input type="text" id="txtRollNo" /> <input type="button" class="btnStyle" value="Find" onclick="_fillStudent()" />
        <input type="button" class="btnStyle" value="Students of the class" onclick="_fillStudents()" /><br />
        Year <input type="text" id="txtYear" /> Conduct <input type="text" id="txtConduct" /> Purpose <input type="text" id="txtPurpose" />
        <input type="checkbox" id="chkSerialNo" checked="checked" />Number the certificates
        <input type="button" class="btnStyle" value="Print" onclick="_printCertificate(false)" />
        <input type="button" class="btnStyle" value="Print (conduct form)" onclick="_printCertificate(true)" />
        <input type="button" class="btnStyle" value="Record as issued" onclick="_saveIssued()" />
        <div id="divStudents"></div>
        <div id="divIssued" style="display:none"></div>
    </div>
    
</asp:Content>
