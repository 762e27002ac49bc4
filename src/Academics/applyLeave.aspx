<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeFile="applyLeave.aspx.cs" Inherits="Employee_applyLeave" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">
<script language="javascript" type="text/javascript">
    var _btnsubmit;
    var _txtfromdate,_txttodate,_ddllt,_txtreason;
    function _onBodyLoad()
    {
       
        
        _txtfromdate=document.getElementById('TxtFromDate');
        _txttodate=document.getElementById('TxtToDate');
       _ddllt=document.getElementById('ddlltype');
       _txtreason=document.getElementById('txtreason');
        _btnsubmit=$('#BtnSubmit');
        _btnsubmit.val('Apply');
        _btnsubmit.click(function(){
        
        
        return _onSubmitClick();
        });
    }
    function _onSubmitClick()
    {
        if(_ddllt.value=='-1')
        {
            _ddllt.focus();
            alert('Please select leave type');
            return false;
        }
        if(_txtfromdate.value!=''&&_txttodate.value!='')
        {
            var frmdate=new Date(_txtfromdate.value);
            var todate=new Date(_txttodate.value);
            if(frmdate>todate)
            {
                _txttodate.focus();
                alert('To date should be later or equal to the From date');
                return false;
            }
        }
        else
        {
            _txtfromdate.focus();
            alert('Please set the leave dates');
            return false;
        }
        if(_txtreason.value=='')
        {
            _txtreason.focus();
            alert('Please enter the resason');
            return false;
        }
        return true;
    }

    // Class work of a date: each period's substitute, proposed from a department's staff
    function showClasses() {
        if (!DateCheck('txtClassDate', 'Date', true))
            return false;
        var res = Employee_applyLeave.showClasses($('#txtClassDate').val());
        $('#divClassWork').html(res.error ? res.error : res.value);
        return false;
    }

    function enableSubstitute(i, chk) {
        $('#ddldept_' + i + ', #ddlstaff_' + i).prop('disabled', !chk.checked);
    }

    // the staff of the department chosen in row i (showStaff gives them as a table: EID, name)
    function fillstaff(i) {
        var res = Employee_applyLeave.showStaff($('#ddldept_' + i).val());
        var options = "<option value='0'>Select</option>";
        $(res.value).find('tr').slice(1).each(function () {
            var cells = $(this).children();
            options += "<option value='" + cells.eq(0).text() + "'>" + cells.eq(1).text() + "</option>";
        });
        $('#ddlstaff_' + i).html(options);
    }

    function saveRequest() {
        var periods = [], employees = [], subjects = [], sections = '';
        $("#tblClasses input[id^='chb_']:checked").each(function () {
            var i = this.id.substr(4), cells = $(this).closest('tr').children();
            periods.push(parseInt(cells.eq(2).text()));
            employees.push(parseInt($('#ddlstaff_' + i).val()));
            subjects.push(parseInt(this.title));
            sections += $.trim(cells.eq(4).text()) + ',';
        });
        if (periods.length == 0 || $.inArray(0, employees) >= 0) {
            alert('Tick the periods and choose their substitutes');
            return;
        }
        var ret = Employee_applyLeave.saveSubstitutes(periods, employees, subjects, $('#txtClassDate').val(), sections);
        alert(ret.error ? ret.error : ret.value);
        showClasses();
    }
    </script>
    <h4>Apply for leave</h4>
    <table>
        <tr><td>Leave type</td><td><select id="ddlltype"><option value="-1">Select</option><option value="1">Casual Leave</option><option value="2">Medical Leave</option></select></td></tr>
        <tr><td>From</td><td><input type="date" id="TxtFromDate" /> To <input type="date" id="TxtToDate" /></td></tr>
        <tr><td>Reason</td><td><input type="text" id="txtreason" /></td></tr>
        <tr><td></td><td><input type="submit" id="BtnSubmit" value="Apply" /></td></tr>
    </table>
    <h4>Class work adjustment</h4>
    Date <input type="text" id="txtClassDate" placeholder="dd/mm/yyyy" />
    <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(txtClassDate);return false;">Calendar</a>
    <input type="button" id="btnShowClasses" value="Show Classes" onclick="return showClasses();" />
    <div id="divClassWork"></div>
</asp:Content>
