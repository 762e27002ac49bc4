<%@ Page Language="C#" MasterPageFile="~/CAPMaster.master" CodeFile="projectsearch.aspx.cs" Inherits="Academics_projectsearch" Title="Untitled Page" %>
<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script language="javascript" type="text/javascript">
var _btnsearch,_txtsearch;
function _onBodyLoad()
{
    _btnsearch=$('#btnSearch');
    _txtsearch=document.getElementById('txtsearch');
    _btnsearch.click(function(){return _onSearchClick();});
    _txtsearch.focus();
    _txtsearch.onkeypress=function(e) {if (e.keyCode==13) {return _onSearchClick();}}
    _btnsearch.val('Search');
}
function _onSearchClick()
{
    if(_txtsearch.value=='')
    {
        _txtsearch.focus();
        alert('Please enter project id or project name to search');
        return false;
    }
    $('#divResults').html(Academics_projectsearch.ShowSearchResults(_txtsearch.value).value);
    return false;
}
$(document).ready(_onBodyLoad);
</script>
<input type="text" id="txtsearch" /> <input type="button" id="btnSearch" class="buttonStyle" />
<div id="divResults"></div>
</asp:Content>
