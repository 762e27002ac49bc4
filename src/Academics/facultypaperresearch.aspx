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
    
    
 </script>
    <div>
        <asp:DropDownList ID="ddlDepartment" runat="server">
        </asp:DropDownList>
    </div>
</asp:Content>
