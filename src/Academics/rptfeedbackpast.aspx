<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptfeedbackpast.aspx.cs" Inherits="Academics_rptfeedbackpast" Title=""%>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
      <script type="text/javascript" language="javascript">
        var _ddlProgram,_ddlcourse,_ddldegree,_ddlbatch,_ddlsemester,_btnshow,_ddlsection,_btntermfb,_rdbtnlstrptype;   
        function _onBodyLoad()
        {
            $('#txtcoursebranch').hide();
            $('#txtsectoionid').hide();
            $('#txttermid').hide();
           _ddlProgram  = $('#ddlProgram');
            _ddlcourse=_ddlProgram.children(':first');
            _ddlbatch=$('#ddlbatch');
            _ddlsemester=$('#ddlsem');
            _btnshow=$('#btnshow');
            _ddlsection= $('#ddlsec');
            _btntermfb= $('#ddlterm');
            _rdbtnlstrptype= $('#rdbtnlstrptype');
            _ddlcourse.focus();
                  _ddlbatch.change(function() 
                {
                    _onClearandDisable();
                });
            _ddlbatch.change(function() 
                {
                    _SetBatchYear();
                });   
            _ddlcourse.change(function() 
                {
                    if ($(this).children(':selected').text().toLowerCase() == 'instructor progress report')
                    $('#tblsection').show();
            else
                $('#tblsection').hide();
                    if( $(this).children(':selected').text().toLowerCase() == 'instructor feedback progress report')
                    $('#tblsectionfeedback').show();
            else
                $('#tblsectionfeedback').hide();
                return _onBrachFill();
                });
            _ddlsemester.change(function() {
                   return _focusonshow();
                    
                });
            _ddldegree.change(function() {
                    _onClearandDisable();
                    return _onBrachFill();
                     
                });
            _ddlsection.change(function() {
                   var selectedindex=$('#ddlsec option:selected').val();
                   
                   $('#hdnSection').val(selectedindex); 
                    
                });
            _btntermfb.change(function() {
                   var selectedindex=$('#ddlterm option:selected').val();
                   
                   $('#hdnTerm').val(selectedindex); 
                    
                });       
             _btnshow.click(function(){
                return _onShowClick();
            });
            _rdbtnlstrptype.click(function(){                  
                return _onRdbTypeChange();
            });    
        }
        function _onRdbTypeChange()
        {
            _onClearandDisable();
           return true;
        }
        function _onClearandDisable()
        {
             $('#divreport').html('');
        }
    </script>
</asp:Content>
