<%@ Page Title="Paper Research" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"  
         CodeFile="facultypaperresearch.aspx.cs" Inherits="Academics_facultypaperresearch" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
 <script type="text/javascript">  
    
     function _onBodyLoad(e)
     {
        _getDepartments("<%=HttpUtility.JavaScriptStringEncode(Request.QueryString["tab"]) %>");
     }
 
     function _fillExtraFormData(selectedValue)
    {        
        var arg = _getStatusAndMessage();       
        if(arg == null)
            return "SERVER_ERROR";       
        arg.filter = selectedValue;
        return arg;
    }
    
    function GetbrcsId()
    {
        return document.getElementById("<%=ddlBranch.ClientID%>").value;
    }
    function _onRowSelected(record)
    {
        _fillPaperReseachDetails(_getInternalColumnValue(record,0));
    }
    
    function _getDepartments(format)
    {
        var ddlDepartment = document.getElementById("<%=ddlDepartment.ClientID %>");
        ddlDepartment.options.length = 0;
        
        var ret = Academics_facultypaperresearch.GetDepartments(); 
        
        if(ret != null)
        { 
            DropDownFill(ddlDepartment,ret.value[0]);
        }
    }
    
    function _fillPaperReseachDetails(id)
    {
       
        if(id == null)
            return true;
     
        var ret = Academics_facultypaperresearch.GetPaperResearchDetails(id);
        if(ret != null)
        {   
            
            _fillRightsAndMessage(ret);   
            var pap = ret.value.split("¥");
            _setDate(pap[88]);
            ddlBranch.value = pap[1];
            ddlEmployee.value = pap[0];
            ddlDesignations.value = pap[92];
            ddlAreaOfResearch.value = pap[102];
            window.scrollTo(0,0);
             
        }
        else 
            alert("Data retrival failed");
        
        return false;
    }
    
    function _control_blur()
    {
        var img = document.getElementById("<%=ibBranch.ClientID %>");
        
        if(this.value.length != 0)
        {
            img.src = "icons/ok.png";
            img.alt = "";
        }
        else
        {
            img.src ="icons/error.png";
            img.alt = "Invalid value";
        }
    }
    
    function _validateAndTrimLength()
     {
         var id = this.id.substr(4);
         var img = document.getElementById("ib"+id);
         var len = this.getAttribute("maxlength");
         if(this.value.length > len)
         {
            this.value = this.value.substring(0,len);
         }
         
         if(this.value.length!=0)
        {
            img.src = "icons/ok.png";
            img.alt = "";
        }
        else
        {
            img.src ="icons/error.png";
            img.alt = "Invalid value";
        }
     }
     function _validateNumericField()
     {
      this.value = _trimNumber(this.value);
      _validateAndTrimLength.apply(this);
     }
     
     function _okButtonHandler()
    {
        var  status = _showErrorMessage();
        var id = _getDataStatusHdnValue();
        var ret = Academics_facultypaperresearch.ModifyPaperResearch(status,id,_getElementsValue(_getControls(_getSubRenderDiv())));
            
        if(ret != null)
        {
            var aid = ret.value[0];
            _fillRightsAndMessage(ret);
            _fillGridData("Academics_facultypaperresearch.GetData","filter",
            document.getElementById("<%=ddlDepartment.ClientID %>").value,aid);       
        }
    }
    
    function _filterOptionChange()
    {
        _fillGridData("Academics_facultypaperresearch.GetData","filter",
            document.getElementById("<%=ddlDepartment.ClientID %>").value,_getDataStatusHdnValue());
    }
    
    

    // The department papers' form (#divForm): the elements its record fills
    var ddlBranch, ddlEmployee, ddlDesignations, ddlAreaOfResearch;

    function PapersOnLoad() {
        ddlBranch = document.getElementById("<%=ddlBranch.ClientID%>");
        ddlEmployee = document.getElementById("ddlEmployee");
        ddlDesignations = document.getElementById("ddlDesignations");
        ddlAreaOfResearch = document.getElementById("ddlAreaOfResearch");
        _onBodyLoad();
        DropDownFill(ddlBranch, Academics_facultypaperresearch.GetDepartments().value[0]);
        _onBranchChange();
        _filterOptionChange();
        _showMyPapers();
    }

    function _onBranchChange() {
        var list = $(Academics_facultypaperresearch.LoadEmployees(ddlBranch.value, 'ddlEmployee').value);
        $(ddlEmployee).html(list.html());
    }

    function _onNewClick() {
        $('#hdnDataStatus').val(0);
        $('#divForm input[type=text]').val('');
    }

    function _onDeleteGridClick() {
        var id = _getDataStatusHdnValue();
        if (id == 0 || !confirm('Delete the paper?'))
            return;
        _fillRightsAndMessage(Academics_facultypaperresearch.ModifyPaperResearch('D', id, []));
        _filterOptionChange();
    }

    // The signed-in faculty member's own papers
    var _mySerialNo = 0;
    function _showMyPapers() {
        $('#divPapers').html(Academics_facultypaperresearch.FillPapers(true, true, 0).value);
    }

    function OnResearchEditClick(cell, serialNo) {
        var cells = $(cell).closest('tr').children();
        _mySerialNo = serialNo;
        $('#ddlMyType').val(cells.eq(1).attr('name'));
        $('#txtMyTitle').val(cells.eq(2).text());
        $('#txtMyJournal').val(cells.eq(3).text());
        $('#txtMyIndex').val(cells.eq(4).text());
        $('#txtMyIndexDate').val(cells.eq(5).text());
        $('#txtMyDate').val(cells.eq(6).text());
        $('#txtMyVolume').val(cells.eq(7).text());
        $('#txtMyUrl').val(cells.eq(8).text());
    }

    function OnPaperSearchDeleteClick(serialNo) {
        if (!confirm('Delete the paper?'))
            return;
        var ret = Academics_facultypaperresearch.DeletePaperSearch(serialNo);
        alert(ret.error ? ret.error : (ret.value || 'Research paper deleted'));
        _showMyPapers();
    }

    function _onMySaveClick() {
        var ret = Academics_facultypaperresearch.SaveResearchPaper(_mySerialNo, 0, $('#txtMyTitle').val(), $('#txtMyJournal').val(), $('#txtMyIndex').val(),
            $('#txtMyIndexDate').val(), $('#txtMyDate').val(), $('#txtMyUrl').val(), $('#txtMyVolume').val(), $('#ddlMyType').val(), '');
        alert(ret.error ? ret.error : ret.value);
        _mySerialNo = 0;
        _showMyPapers();
    }
 </script>
    <script type="text/javascript" src="../Scripts/CAPForms.js"></script>
    <h4>My research papers</h4>
    <div id="divPapers"></div>
    <table>
        <tr><td>Type</td><td><select id="ddlMyType"><option value="N">National</option><option value="I">International</option></select></td>
            <td>Title</td><td><input type="text" id="txtMyTitle" /></td><td>Journal</td><td><input type="text" id="txtMyJournal" /></td></tr>
        <tr><td>Index factor</td><td><input type="text" id="txtMyIndex" /></td><td>Date of index</td><td><input type="text" id="txtMyIndexDate" placeholder="dd/mm/yyyy" /></td>
            <td>Publication date</td><td><input type="text" id="txtMyDate" placeholder="dd/mm/yyyy" /></td></tr>
        <tr><td>Volume</td><td><input type="text" id="txtMyVolume" /></td><td>URL</td><td><input type="text" id="txtMyUrl" /></td>
            <td></td><td><input type="button" id="btnMySave" value="Save" onclick="_onMySaveClick()" /></td></tr>
    </table>
    <h4>Department research papers</h4>
    <div>
        <asp:DropDownList ID="ddlDepartment" runat="server" onchange="_filterOptionChange()">
        </asp:DropDownList>
    </div>
    <div id="divGrid"></div>
    <input type="hidden" id="hdnDataStatus" value="0" />
    <div id="divForm">
        Department <asp:DropDownList ID="ddlBranch" runat="server" onchange="_onBranchChange()" /> <asp:Image ID="ibBranch" runat="server" ImageUrl="~/Images/download.jpg" Width="1" Height="1" />
        Employee <select id="ddlEmployee"></select>
        Designation <select id="ddlDesignations"><option>Professor</option><option>Associate Professor</option><option>Assistant Professor</option><option>Lecturer</option></select>
        Area of research <input type="text" id="ddlAreaOfResearch" />
        Title <input type="text" id="txtTitle" />
        Date <input type="text" id="txtDate" placeholder="dd/mm/yyyy" />
        Type <select id="ddlType"><option value="N">National</option><option value="I">International</option></select>
    </div>
    <input type="button" id="btnNew" value="New" onclick="_onNewClick()" />
    <input type="button" id="btnOk" value="OK" onclick="_okButtonHandler()" />
    <input type="button" id="btnDelete" value="Delete" onclick="_onDeleteGridClick()" />
</asp:Content>
