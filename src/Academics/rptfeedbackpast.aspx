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
            _ddldegree=$('#ddldegree');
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

        // the branches of the course chosen
        function _onBrachFill()
        {
            var branch = _ddldegree.val();
            _ddldegree.html($('#ddlAllBranches option[data-course=' + _ddlcourse.val() + ']').clone());
            _ddldegree.val(branch);
            if (_ddldegree.val() == null) _ddldegree.children(':first').prop('selected', true);
            _SetBatchYear();
            return true;
        }

        // the class's caption on the report: course, branch and batch
        function _SetBatchYear()
        {
            $('#txtcoursebranch').val(_ddlcourse.children(':selected').text() + ' ' + _ddldegree.children(':selected').text() + ' ' + _ddlbatch.val());
        }

        function _focusonshow()
        {
            _btnshow.focus();
            return true;
        }

        function _onShowClick()
        {
            _SetBatchYear();
            $('#divreport').html(Academics_rptfeedbackpast.ShowAlumniFeedbackReport($('input[name=rptype]:checked').val(), parseInt(_ddlcourse.val()),
                parseInt(_ddldegree.val()), parseInt(_ddlbatch.val()), parseInt(_ddlsemester.val()), parseInt($('#hdnSection').val()),
                parseInt($('#hdnTerm').val()), $('#txtcoursebranch').val()).value);
            ResizeIFrame();
            return false;
        }

        $(document).ready(function () { _onBodyLoad(); _onBrachFill(); });
    </script>
    <table>
        <tr><td>Course</td><td><span id="ddlProgram"><select><%= CourseOptions %></select></span></td>
            <td>Branch</td><td><select id="ddldegree"></select><select id="ddlAllBranches" style="display:none"><%= BranchOptions %></select></td>
            <td>Batch</td><td><select id="ddlbatch"><%= BatchOptions %></select></td>
            <td>Semester</td><td><select id="ddlsem"><option>1</option><option>2</option><option>3</option><option>4</option><option>5</option>
                <option>6</option><option>7</option><option>8</option></select></td></tr>
    </table>
    <table id="tblsection" style="display:none"><tr><td>Section</td><td><select id="ddlsec"><option value="1">A</option><option value="2">B</option>
        <option value="3">C</option></select></td></tr></table>
    <table id="tblsectionfeedback" style="display:none"><tr><td>Term</td><td><select id="ddlterm"><option value="1">I</option>
        <option value="2">II</option></select></td></tr></table>
    <input type="hidden" id="hdnSection" value="1" /><input type="hidden" id="hdnTerm" value="1" />
    <input type="text" id="txtcoursebranch" /><input type="text" id="txtsectoionid" /><input type="text" id="txttermid" />
    <span id="rdbtnlstrptype"><input type="radio" name="rptype" value="D" checked="checked" />Detailed
        <input type="radio" name="rptype" value="G" />Grouped</span>
    <input type="button" id="btnshow" class="buttonStyle" value="Show" />
    <div id="divreport"></div>
</asp:Content>
