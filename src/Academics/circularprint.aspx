<%@ Page Language="C#" AutoEventWireup="true" CodeFile="circularprint.aspx.cs" Inherits="Academics_circularprint" %>

<!DOCTYPE html PUBLIC "-//W3C//DTD XHTML 1.0 Transitional//EN" "http://www.w3.org/TR/xhtml1/DTD/xhtml1-transitional.dtd">
<html xmlns="http://www.w3.org/1999/xhtml">
<head runat="server">
    <link href="../Styles/CAP.css" type="text/css" rel="Stylesheet" runat="server" />
    <script type="text/javascript" src="../Scripts/jquery.min.js"></script>
    <script type="text/javascript" src="../Scripts/jquery.cookie.js"></script>
    <script type="text/javascript" src="../Scripts/Misc.js"></script>
    <script language="javascript" type="text/javascript">
    function _showCircular()
    {
        var _divhead = $('#divHead');
        var _messageTitle = _getQSvalue("Title");
        var _show = _getQSvalue("Show");
        var _header = null;
        var _message = _getQSvalue("cm");
        if(_message != null)
            _message = _htmlEncode(_message);
        
        if(_messageTitle != null)
        {
            _messageTitle = _htmlEncode(_messageTitle);
            if(_getQSvalue("Circular") == "y")                   
                _header = "<strong>Circular:</strong> " + _messageTitle;
            else
                    _header = _messageTitle;
            if(_show == "P")
            {
                _divhead.append("<span class='reportHeading2'>" +  _header + "</span>");
                   if(_getQSvalue("Circular") != "y")
                {
                        _message = _message.replace(/\\n/g, "<br/>");
                        _message= _message.replace(/\\"/g, '"');
                    $('#divHead').after(_message);
                }
                else
                {
                     $.ajax({
                                    type:"POST",
                                    async:false,
                                    dataType:"json",
                                    contentType: "application/json; charset=utf-8",
                                    data:"{'_cId':'" + _getQSvalue("CId") + "'}",
                                    url: "Circular.aspx/ShowCircularMessage",                                        
                                    success:function(response) 
                                    {
                                        var _divcirculardata="<div id='dv' style='overflow-x:scroll;'>";
                                        _divcirculardata+=response.d;    
                                        _divcirculardata += "</div></div></div>";
                                        $('#divHead').html(_divcirculardata);
                                    },
                                    error: function(response)                                     
                                    {                            
                                        me._showAlert("Fail");
                                    }
                            });
                } 
            }
            else if(_show == "W")
            {
                _divhead.html("<marquee direction='left' onmouseover='stop()' onmouseout='start()' scrollamount='4' behavior='scroll' onMouseOut='marqueeact.start()' onMouseOver='marqueeact.stop()'><span class='reportHeading2'>" + _header + ":</span>&nbsp;" + _message +  "</marquee>");
                _divhead.css("overflow-x", "scroll");
                _divhead.css("background-color", "whitesmoke");
            }
        }
    }
    
    function _htmlEncode(sValue)
    {
        return $('<div/>').text(sValue).html();
    }
    
    function _getQSvalue(sKey) 
    {
        //Gets value from query string or cookie for give key (skey)
        
        var _qsObj = {};
        var _url = self.location + "";
        var _splitUrl = _url.split('?');
        
        if(_splitUrl.length > 1) 
        {
            if(_splitUrl[1].indexOf(sKey) !== -1) 
            {
                var indx = _splitUrl[1].split('&');
                
                for(var i=0;i<indx.length;i++) 
                {   
                    var sTempKey = indx[i].split('=')[0];
                    var sTempVal = decodeURIComponent(indx[i].split('=')[1]);
                    
                    storing_critData_to_dictionary_array(sTempKey, sTempVal);                           
                    _qsObj[sTempKey] = sTempVal;
                }
                if(_valueExist(sKey, _qsObj)) 
                {
                    return _qsObj[sKey];
                }
            }
        }
        else 
        {
            if(_isValidCookie(sKey))        //checks and sets the cookie, as per the validation.
            {
                var _cookievalue=$.cookie(sKey);
                if(getCookie(sKey)) 
                {
                    return getCookie(sKey);    
                }
            }
        }
        return null;
    }
    </script>
    <title>Circular</title>
</head>
<body onload="_showCircular()">
    <form id="form1" runat="server">
    <div id="divHead" runat="server"></div>
    </form>
</body>
</html>
