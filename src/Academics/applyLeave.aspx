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
    </script>
</asp:Content>
