<%@ Page Title="Untitled Page" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="classattendancenew.aspx.cs" Inherits="Academics_classattendancenew" %>

<%@ Register src="~/CourseBranchSemester.ascx" TagName="cbs" TagPrefix="uc" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
<script type="text/javascript">
function _getControlsCaption()
         {
             var course,branch,semester,group,period,status;
             
             var year,month,days,sections,date;
             
             year = document.getElementById("<%=ddlYear.ClientID %>").value;
             month = document.getElementById("<%=ddlMonth.ClientID %>").value;
             sections =  document.getElementById("<%=ddlSections.ClientID %>").value;
             date = document.getElementById("<%=ddlDate.ClientID %>").value;
             days =  "1";
      
             course = _getSelectedCourse();
             branch = _getSelectedBranch();
             semester = _getSelectedSemester();
             
             
             return _getSelectedCourseY() + "^" + _getSelectedBranchY() + "^" + _getSelectedSemesterY() + "^" +  year + "|" + month + "|" + " " + "|" + date + "|" + sections + "|" + _getSelectedSubject() + "|" + _getSelectedSubjectY() ;
         }
        function _populateYearDate()
         {
            var ret = Academics_classattendancenew.GetYearDate();
            if(ret != null)
            {
                dt.options.length = 0;
                mon.options.length = 0;
                dy.options.length = 0;
                
                DropDownFill(dt,ret.value[0]);
                
                DropDownFill(mon,ret.value[1]);
                DropDownFill(dy,ret.value[2]);
                
                document.getElementById("<%=ddlMonth.ClientID %>").options[ret.value[3]].selected = true;
                return true;
            }
            return false;
        }
        function _ShowReport()
        {
            var caption = _getControlsCaption();
            window.open("ViewReports.aspx?rtype=<%=HttpUtility.JavaScriptStringEncode(Request.QueryString["rtype"]) %>&headcap=" + caption,"rep","scrollbars=1,resizable=1");
            return false;
        }
        
         function _onBodyLoad()
         {
             dt = document.getElementById("<%=ddlYear.ClientID %>");
             mon = document.getElementById("<%=ddlMonth.ClientID %>");
             dy = document.getElementById("<%=ddlDate.ClientID %>");
             _populateYearDate();
             if("<%=Session["RoleId"] %>" != "1")
             {
                _getCourseY(0,'');
             }
             else
             {
                _getCourse1(0,'');
             }
         }
         
         function _getsync(day)
         {
            
             document.getElementById("<%=ddlDate.ClientID %>").value = day;
         }
         
        function _getSelectedSubject() {
            if ("<%=Session["RoleId"] %>" != "1") {
                return document.getElementById("<%=ddlSubjectsY.ClientID%>").value;
            } else {
                return document.getElementById("<%=ddlSubjects.ClientID%>").value;
            }
        }
        
        
        
        function _getCourse1(id, callback) {
            if("<%=Session["RoleId"] %>"!="1")
         {   return;}
            var ret = Academics_classattendancenew.GetCourse();
            if (ret != null) {
                document.getElementById("<%=ddlCourse.ClientID%>").options.length = 0;
                DropDownFill(document.getElementById("<%=ddlCourse.ClientID%>"), ret.value);

                if (id != 0) {
                    document.getElementById("<%=ddlCourse.ClientID%>").value = id;
                    _getBranch(id, callback, true);
                }
            }
            return false;
        }
        
        function _getSections(courseId,branchId,semesterId,callback)
        {
            var ddl = document.getElementById("<%=ddlSections.ClientID %>");
            ddl.options.length =0;
            if(courseId =="0" || branchId == "0" || semesterId=="0")
            {
                return;
            }
            var ret = Academics_classattendancenew.GetSections(courseId,branchId,semesterId);
            if(ret!= null)
            {
                DropDownFill(ddl,ret.value);
            }
        }
        function _getSubject(courseId, branchId, semesterId, callback) {
           
            if (courseId == "0" || branchId == "0" || semesterId == "0") {
                return;
            }
            if ("<%=Session["RoleId"] %>" != "1") {
                DropDownFill(document.getElementById("<%=ddlSubjectsY.ClientID %>"), Academics_classattendancenew.FillSubjectsY(semesterId).value);
            }
            else {
                DropDownFill(document.getElementById("<%=ddlSubjects.ClientID %>"), Academics_classattendancenew.FillSubject(courseId, branchId, semesterId).value);
            }
        }
        
        function _getSelectedSubjectY()
        {
	        return document.getElementById("<%=ddlSubjectsY.ClientID %>").value;
        }
        
       function _fillSubjects() {
            return;
        }
        
        function _fillSubjectsY()
        {
            document.getElementById("<%= ddlSubjectsY.ClientID %>").options.length =0;
            if(_getSelectedSemesterY()=="0")
            {
                return;
            }
            if("<%=Session["RoleId"] %>"!="1")
            {
                DropDownFill(document.getElementById("<%=ddlSubjectsY.ClientID %>"), Academics_classattendancenew.FillSubjectsY(_getSelectedSemesterY()).value);
            }
        }
        
        function _fillPeriod() {
            document.getElementById("<%= ddlPeriod.ClientID %>").options.length = 0;

            var branchId = _getSelectedBranch();
            if ("<%=Session["RoleId"] %>" != "1") {
                branchId = _getSelectedBranchY();
            }
            if (_getSelectedSubject() == 0 || branchId == 0) {
                return;
            }
            var ret = Academics_classattendancenew.FillPeriod(branchId);
            if (ret != null) {
                DropDownFill(document.getElementById("<%= ddlPeriod.ClientID %>"), ret.value);
            }
        }
        
        function _fillStrength(objImg, sectionId) {
            Academics_classattendancenew.CalculateStrength(objImg, sectionId);
        }
      
      function _showCalendar(e)
        {
             
           if(document.getElementById("<%=ddlDate.ClientID %>").options.length == 0)
           {
             alert("Information not available...!");
             return false;
           }
            
            var year,month,secs,sub,period,type;
          
                 year = document.getElementById("<%=ddlYear.ClientID %>").value;
                 month = document.getElementById("<%=ddlMonth.ClientID %>").value;
                 secs = document.getElementById("<%=hdnSections.ClientID %>").value;
                 
                 if ("<%=Session["RoleId"] %>" != "1") {
                     sub = document.getElementById("<%=ddlSubjectsY.ClientID %>").value;
                 }
                 else {
                     sub = document.getElementById("<%=ddlSubjects.ClientID %>").value;
                 }
                 period = document.getElementById("<%=ddlPeriod.ClientID %>").value;
            
            $('#divFingerprints').html(Academics_classattendancenew.ShowCalendar(e,year,month,secs,sub,period).value);
            return false;
        }
         
        function _getList() {
            document.getElementById("<%=ddlSubjects.ClientID %>").options.length=0;
            document.getElementById("<%=ddlSubjectsY.ClientID %>").options.length=0;
            if ("<%=Session["RoleId"] %>" != "1") {
                document.getElementById("<%=ddlSubjectsY.ClientID %>").options.length = 0;
                _getSemesterLpview(_getSelectedCourseY(),_getSelectedBranchY());
            }
            else {
                document.getElementById("<%=ddlSubjects.ClientID %>").options.length = 0;
                _getSemesterLpview(_getSelectedCourse(),_getSelectedBranch());
                _getSections(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), null);
            }
            var e = document.getElementById("<%=ddlView.ClientID %>");
            
            if(e.options[e.selectedIndex].value=="Student Wise")
            {
                document.getElementById("<%=trStudid.ClientID %>").style.display = 'table-row';
            }
            else
            {
                document.getElementById("<%=trStudid.ClientID %>").style.display = 'none';
            }
        }
        
        function _getsem()
        {
            _fillsubLpView();
        }
        
        function _previewLP()
        {
          var reportType  = document.getElementById("<%=ddlReportType.ClientID %>").value;
            if("<%=Session["RoleId"] %>"!="1")
            {
            var subject = _getSelectedCourseY() + "^" + _getSelectedBranchY() + "^" + _getSelectedSemesterY()+ "^"+_getSelectedSubjectY();
                if (reportType == 'E') {
                    window.open("ViewReports.aspx?rtype=ATTENDANCE REGISTER&mtype=MONTH ENCLOSURE REPORT&cbs=" + subject, "LPREPORT", "scrollbars=1,resizable=1");
                    return false;
                }
                else {
                    window.open("ViewReports.aspx?rtype=ATTENDANCE REGISTER&mtype=MONTHLY ATTENDANCE REGISTER&cbs=" + subject, "LPREPORT", "scrollbars=1,resizable=1");
                    return false;
                }
            }
            else
            {
            var subject = _getSelectedCourse() + "^" + _getSelectedBranch() + "^" + _getSelectedSemester()+ "^"+ _getSelectedSubject();
                if (reportType == 'E') {
                    window.open("ViewReports.aspx?rtype=ATTENDANCE REGISTER&mtype=MONTH ENCLOSURE REPORT&cbs=" + subject, "LPREPORT", "scrollbars=1,resizable=1");
                }
                else {
                    window.open("ViewReports.aspx?rtype=ATTENDANCE REGISTER&mtype=MONTHLY ATTENDANCE REGISTER&cbs=" + subject, "LPREPORT", "scrollbars=1,resizable=1");
                }
            }
        }
       
        var dt, mon, dy;

        function _getSelectedCourseY() { return document.getElementById("<%=ddlCoursesY.ClientID %>").value || 0; }
        function _getSelectedBranchY() { return document.getElementById("<%=ddlBranchesY.ClientID %>").value || 0; }
        function _getSelectedSemesterY() { return document.getElementById("<%=ddlSemesterY.ClientID %>").value || 0; }

        function _getCourseY(id, callback) {
            DropDownFill(document.getElementById("<%=ddlCoursesY.ClientID %>"), Academics_classattendancenew.GetCourse().value);
        }

        // The branches and the semesters of the View section's course (or of the given one)
        function _getBranchY(courseId) {
            var lists = (CourseBranchSemester.GetBranchesAndSemesters(courseId).value || '~').split('~');
            DropDownFill(document.getElementById("<%=ddlBranchesY.ClientID %>"), lists[0]);
            _getSemesterLpview(courseId);
        }

        function _getSemesterLpview(courseId, branchId) {
            var lists = (CourseBranchSemester.GetBranchesAndSemesters(courseId || _getSelectedCourseY()).value || '~').split('~');
            DropDownFill(document.getElementById("<%=ddlSemesterY.ClientID %>"), "<option value='0'>-Select-</option>" + lists[1]);
            _fillsubjectsLpView();
        }

        // The subjects, sections and periods of the View section's class
        function _fillsubjectsLpView() {
            var cbs = "<%=Session["RoleId"] %>" != "1" ? [_getSelectedCourseY(), _getSelectedBranchY(), _getSelectedSemesterY()]
                : [_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester()];
            _getSubject(cbs[0], cbs[1], cbs[2], null);
            _getSections(cbs[0], cbs[1], cbs[2], null);
            _changeSection();
            _fillPeriod();
        }

        function _fillsubLpView() {
            _getList();
        }

        function _changeSection() {
            document.getElementById("<%=hdnSections.ClientID %>").value = document.getElementById("<%=ddlSections.ClientID %>").value;
        }

        function _HideTableAll(e, all) {
            var grid = $("#<%=divgv.ClientID %>");
            grid.toggle();
            $(e).text(grid.is(':visible') ? 'Hide All' : 'Show All');
        }

        // Marking attendance: the signed-in faculty member's periods of the class on the date
        var _markMethod = null;
        function _showFacultyAttendance(method) {
            if (_getSelectedSemester() == 0 || _getSelectedSection() == 0) {
                alert('Select the class and its section');
                return false;
            }
            if (!DateCheck('txtMarkDate', 'Date', true))
                return false;
            _markMethod = method;
            $('#divMarkAttendance').html('Please wait...');
            Academics_classattendancenew[method](_getSelectedBranch(), _getSelectedSemester(), _getSelectedSection(), $('#txtMarkDate').val(), function (res) {
                $('#divMarkAttendance').html(res.error ? res.error : res.value);
            });
            return false;
        }

        // The check boxes of the students' grid in the column of a cell
        function _columnBoxes(cell) {
            var col = $(cell).index();
            return $('#tblStudents tr:gt(1)').map(function () { return $(this).children().eq(col).find('input:checkbox').get(0); });
        }

        // A period (or extra class) ticked in the header is being marked: its topic can be entered;
        // without a period given, the period is the one the ticked column's header names (substitute grid)
        function enableUnitsCovered(chk, isExtraClass, period) {
            if (!chk.checked)
                _columnBoxes($(chk).closest('td')).prop('checked', false);
            if (period == null && !isExtraClass)
                period = $(chk).closest('td').attr('title');
            if (period != null) {
                var plan = $("#tbltopics select[name='ddlplan" + period + "']");
                plan.prop('disabled', !chk.checked);
                if (!chk.checked) {
                    plan.val('0');
                    onPlanchange(plan.get(0));
                }
            }
        }

        // A student marked absent: the student's period is being marked too
        function onStudentLabClick(box) {
            var header = $('#tblStudents tr').eq(1).children().eq($(box).closest('td').index()).find('input:checkbox');
            if (box.checked && !header.prop('checked') && !header.prop('disabled')) {
                header.prop('checked', true);
                if (header.get(0).onclick)
                    header.get(0).onclick();
            }
        }

        function onPlanchange(plan) {
            if (plan)
                $(plan).closest('tr').find("input[name='remarks']").prop('disabled', plan.value == '0' || plan.disabled);
        }

        function onAttendanceSaveClick() {
            var table = $('#tblStudents'), columns = [];
            var arrPeriod = [], arrSubjectId = [], arrBatch = [], arrNoOfPeriods = [], arrStudentId = [], arrAbsentees = [];
            table.find('tr').eq(1).children().each(function (i) {
                var chk = $(this).find('input:checkbox');
                if (i < 3 || !chk.prop('checked') || chk.prop('disabled'))
                    return;
                columns.push(i);
                arrPeriod.push(parseInt($(this).attr('title')));
                arrSubjectId.push(parseInt(chk.attr('name')));
                arrBatch.push($(this).attr('name'));
                arrNoOfPeriods.push(parseInt(chk.val()) || 1);
            });
            if (columns.length == 0) {
                alert('Tick the periods to save');
                return;
            }
            table.find('tr:gt(1)').each(function () {
                var row = $(this);
                arrStudentId.push(parseInt(row.attr('name')));
                arrAbsentees.push($.map(columns, function (col) {
                    var box = row.children().eq(col).find('input:checkbox');
                    return box.prop('checked') && !box.prop('disabled') ? 'A' : 'P';
                }).join(','));
            });
            var arrunitsubjectid = [], arrunitperiod = [], arrunitno = [], arrtopics = [], arrsessionno = [], arrremarks = [];
            $('#tbltopics tr').each(function () {
                var plan = $(this).find('select');
                if (plan.length == 0 || plan.prop('disabled') || plan.val() == '0')
                    return;
                var option = plan.find('option:selected');
                arrunitsubjectid.push(parseInt($(this).attr('name')));
                arrunitperiod.push('1');
                arrunitno.push(option.attr('name'));
                arrtopics.push(option.text());
                arrsessionno.push(parseInt(plan.val()));
                arrremarks.push($(this).find("input[name='remarks']").val());
            });
            var ret = Academics_classattendancenew.SaveAttendanceByFaculty($('#txtMarkDate').val(), arrPeriod, arrSubjectId, arrBatch, arrNoOfPeriods,
                arrStudentId, arrAbsentees, table.attr('name'), _getSelectedSection(), arrunitsubjectid, arrunitperiod, arrunitno, arrtopics, arrsessionno, arrremarks);
            alert(ret.error ? ret.error : ret.value);
            _showFacultyAttendance(_markMethod);
        }

        function onAttendanceCancelClick() {
            $('#divMarkAttendance').html('');
        }

         function fnSyncCheck(dy,mnth,sectionId,subjectId,periodId,year,val)
         {
            var ret = Academics_classattendancenew.InsertSyncAll(dy,mnth,sectionId,subjectId,periodId,year,val);
            if (ret.value)
                alert(ret.value);
            
         }
        
       </script>
       <uc:cbs ID="CourseBranchSemester1" runat="server" />
<table width="1000px">
<tr><td class="gvHeaderStyle" align="left"><b>Class Attendance Process</b></td></tr>
<tr><td align="left">Date <input type="text" id="txtMarkDate" readonly="readonly" style="width: 12%" />
    <a href="javascript:void(0)" onclick="if(self.Pop)Pop.PopCalendar(txtMarkDate);return false;">Calendar</a>
    <input type="button" id="btnMyPeriods" value="My Periods" onclick="return _showFacultyAttendance('ShowClassAttendance');" />
    <input type="button" id="btnSubstitutePeriods" value="Substitute Periods" onclick="return _showFacultyAttendance('ShowSubstituteSubjectsOnDay');" />
    <input type="button" id="btnRegister" value="Attendance Register" onclick="return _showFacultyAttendance('ShowClassAttendance_Elladex');" />
    <asp:DropDownList ID="ddlCourse" runat="server" style="display:none" />
</td></tr>
</table>
<div id="divMarkAttendance"></div>
    <table align="center" style="position: relative">
        <tr>
         <td>
                <table width="100%" cellpadding="1">
                <tr>
                    <td align="left" style="font-weight: 700; background-color: #CCDDFF;" colspan="11">
                        View
                    </td>
                </tr>
                <tr>
                    <td align="left" style="width:100px;">
                        Report Type</td>
                    <td style="width:30px;">
                        
                    </td>
                    <td align="left" style="width:100px">
                        Class wise</td>
                    <td style="width:200px;">
                        <asp:DropDownList ID="ddlView" CssClass="form_drop_dwn_large" onchange="_fillsubLpView()" runat="server" Width="100px">
                        <asp:ListItem>Class Wise</asp:ListItem>
                        <asp:ListItem>Student Wise</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                    
                    
                    <td style="width:30px;" align="left" id="tdAtt1" runat="server"> Report Type</td>
                    <td align="left" style="width:150px;" id="tdAtt2" runat="server">
                        <asp:DropDownList ID="ddlReportType" 
                            CssClass="form_drop_dwn_large" onchange="" runat="server" Width="130px">
                        <asp:ListItem Value="V">Period Wise</asp:ListItem>
                        <asp:ListItem Value="E">Enclosure</asp:ListItem>
                        </asp:DropDownList>
                    </td>
                    
                    <td align="right" style="width:300px;">
                        <span id="idcbs" runat="server" visible="false">&nbsp;<input 
                            id="Checkbox2" type="checkbox" runat="server"/>&nbsp;&nbsp;&nbsp;&nbsp;CBS</span>
                        &nbsp;&nbsp;
                        <input id="chkalldates" type="checkbox" runat="server"/>&nbsp;&nbsp;&nbsp;&nbsp;All
                        <input id="chkallSemesters" type="checkbox" runat="server" />&nbsp;&nbsp;&nbsp;&nbsp;All
                        Semesters
                    </td>
                    <td align="left" >
                        <input id="rgCourse" type="radio" checked runat="server" />
                    </td>
                    <td colspan="3">
                        <asp:DropDownList ID="ddlCoursesY" 
                            CssClass="form_drop_dwn_large" ForeColor="Blue" TabIndex="2"
                            runat="server" Width="150px" onchange="_getBranchY(_getSelectedCourseY());">
                        </asp:DropDownList>
                    </td>
                    <td  colspan="2">
                        <asp:DropDownList ID="ddlBranchesY" CssClass="form_drop_dwn_medium" ForeColor="Blue"
                            TabIndex="3" runat="server" Width="150px" onchange="_getSemesterLpview()">
                        </asp:DropDownList>
                    </td>
                </tr>
                <tr id="trStudid" runat="server" style="display:none">
                    <td align="left">Roll No</td>
                    <td colspan="3"><input type="text" id="txtStudentRollNo" /></td>
                </tr>
                <tr>
                    <td align="left">
                    </td>
                    <td align="left">
                        <input id="rgSemestersY" type="radio" runat="server" checked />
                    </td>
                    <td colspan="2">
                        <asp:DropDownList ID="ddlSemesterY" 
                            CssClass="form_drop_dwn_medium" ForeColor="Blue" TabIndex="4" 
                            runat="server" Width="150px" onchange="_fillsubjectsLpView()">
                        </asp:DropDownList>
                    </td>
                    <td align="left">
                        <input id="rgSubjectsY" type="radio" runat="server" />
                    </td>
                    <td align="left" colspan="2">
                        <asp:DropDownList ID="ddlSubjectsY" CssClass="form_drop_dwn_large" ForeColor="Blue"
                            TabIndex="5" runat="server" Width="150px">
                        </asp:DropDownList>
                    </td>
                    <td colspan="1">
                        <asp:Button ID="btnviewY" runat="server" CssClass="form_button" 
                            Text="Report" onclick="btnManageAttendance_Click" TabIndex="6" 
                            Visible="False" />
                    </td>
                    <td colspan="2">
                        <span id="Span1"  style="color: blue; cursor: hand; display:block;" 
                            onclick="return _showCalendar(this);" 
                            title="Show this days in fingure print records">Fingure print</span>
                        <div id="divFingerprints"></div>
                        <asp:TextBox ID="txtdate1Y" Visible="false" runat="server"></asp:TextBox>
                        <asp:TextBox ID="txtdate2Y" Visible="false" runat="server"></asp:TextBox>
                        <asp:Button ID="btnViewReportY" Visible="False" runat="server" CssClass="form_button" 
                            Text="Report" onclick="btnManageAttendance_Click" />
                    </td>
                </tr>
            </table>
            </td>
        </tr>
        <tr>
            <td colspan="2">
                <table width="600px" cellpadding="1">
                            <tr>
                                <td align="left" style="background-color:#CCDDFF;font-weight:700;">
                                    Manage Attendance
                                </td>
                            </tr>
                        </table>
                        
                        </td>
                        </tr>
        <tr>
            <td colspan="2">
                
                <table width="800px" cellpadding="1">
                    <tr>
                        <td>
                            Subject
                        </td>
                        <td >
                            <asp:DropDownList ID="ddlSubjects" CssClass="form_drop_dwn_large" runat="server"
                                Width="150px" TabIndex="7">
                            </asp:DropDownList>
                        </td>
                        <td align="right">
                            Period
                        </td>
                        <td style="padding-left: 0">
                            <asp:DropDownList ID="ddlPeriod" 
                                CssClass="form_drop_dwn_medium" runat="server" Width="100px">
                            </asp:DropDownList>
                        </td>
                        <td align="right" class="Bodytext">
                            Year
                        </td>
                        <td>
                            <asp:DropDownList ID="ddlYear" CssClass="form_drop_dwn_medium" TabIndex="8" 
                                runat="server" Width="60px">
                            </asp:DropDownList>
                        </td>
                        <td>
                            Month
                        </td>
                        <td>
                            <asp:DropDownList ID="ddlMonth" CssClass="form_drop_dwn_medium" 
                                runat="server" Width="110px">
                            </asp:DropDownList>
                        </td>
                       
                       <td align="right"> 
                       <asp:Label ID="lblsectionN" Text="Section" runat="server" Visible="False"></asp:Label>
                       </td>
                        <td align="right" style="padding-left: 0">
                            <asp:DropDownList ID="ddlSections" TabIndex="6" CssClass="form_drop_dwn_large" 
                                runat="server" Width="100px" onchange="_changeSection()">
                            </asp:DropDownList>
                            <asp:HiddenField ID="hdnSections" ClientIDMode="Static" runat="server" />
                        </td>
                        <td align="left" class="Bodytext">
                            Date
                        </td>
                        <td>
                            <asp:DropDownList ID="ddlDate" CssClass="form_drop_dwn_medium" runat="server" Width="55px"
                                 onchange="_getsync(this.value);" 
                                onselectedindexchange="ddlDate_SelectedIndexChanged">
                            </asp:DropDownList>
                        </td>
                        <td colspan="4">
                            <asp:Button ID="btnRefresh" TabIndex="9" runat="server" CssClass="form_button" Text="Refresh" 
                                ToolTip="Refresh" OnClick="btnRefresh_clicked" />
                            <br />
                                <asp:Button ID="btnreport" runat="server" Text="Report" CssClass="form_button" 
                                    onclick="btnreport_Click" />
                                <span style="cursor:hand;display:block;color:Blue" onclick="_ShowReport()">View Report</span>
                        </td>
                        <td align="right">
                            <span style="cursor:hand" onclick="_HideTableAll(this,1)">Hide All</span>
                        </td>
                        <td align="center" colspan="3">
                            <asp:Button ID="btnGetStrength" runat="server" CssClass="form_button" Text="Today's Strength"  CausesValidation="False" 
                                onclick="btnGetStrength_Click" />
                                
                        </td>
                    </tr>
                    <tr id="trExPrd" runat="server">
                        <td style="color: Red; font-weight: 700">
                            UnPlanned Periods
                        </td>
                        <td  align="left" style="padding-left:0">
                            <asp:DropDownList ID="ddlUnPlannedSubs" AutoPostBack="true" TabIndex="6" CssClass="form_drop_dwn_large" 
                                onselectedindexchanged="ddlUnPlannedSubs_SelectedIndexChanged" 
                                runat="server" Width="180px">
                            </asp:DropDownList>
                        </td>
                    </tr>
                </table>
            </td>
        </tr>
        <tr>
            <td valign="top" style="font-weight: 400">
                <div runat="server" id="divgv">
                    <asp:GridView ID="gvStudentAttnedance" runat="server" BackColor="White" BorderColor="#336699"
                        AutoGenerateColumns="False" OnPreRender="gvStudentAttnedance_PreRender" 
                        OnRowDataBound="gvStudentAttnedance_OnRowDataBound">
                        <Columns>
                            <asp:BoundField DataField="StudentAttendanceId" HeaderText="StudentAttendanceId"
                                Visible="False" />
                            <asp:BoundField DataField="StudentId" HeaderText="StudentId" 
                                Visible="False"/>
                            <asp:TemplateField HeaderText="Sl No" HeaderStyle-HorizontalAlign="Left">
                                <ItemTemplate>
                                    <%#Container.DataItemIndex + 1 %>
                                </ItemTemplate>
                            </asp:TemplateField>
                            
                            <asp:BoundField DataField="StudentName" HeaderText="Student Name" 
                                HeaderStyle-HorizontalAlign="Left" />
                            <asp:BoundField DataField="RegistrationNo" HeaderText="Admission No" 
                                HeaderStyle-HorizontalAlign="Left" />
                            <asp:TemplateField HeaderText="Attendance" HeaderStyle-HorizontalAlign="Left">
                                <ItemTemplate>
                                    <asp:DropDownList ID="ddlAttendanceStatus" CssClass="form_drop_dwn_medium" 
                                                 runat="server">
                                    </asp:DropDownList>
                                    <asp:Label ID="lblAttendanceStatus" Text='<%# Bind("AttendanceStatus") %>' runat="server"
                                                 Visible="False">
                                    </asp:Label>
                                </ItemTemplate>
                            </asp:TemplateField>
                            <asp:TemplateField HeaderText="Remarks" HeaderStyle-HorizontalAlign="Left">
                                <ItemTemplate>
                                    <asp:TextBox ID="txtRemarks" ForeColor="blue" runat="server" Width="400px" 
                                                 Text='<%#Bind("Remarks") %>'>
                                    </asp:TextBox>
                                </ItemTemplate>
                            </asp:TemplateField>
                        </Columns>
                        <EmptyDataTemplate>
                            <asp:Label ID="lblMsgP" runat="server" Text="No Students found" />
                        </EmptyDataTemplate>
                        <HeaderStyle CssClass="gvHeaderStyle" HorizontalAlign="Left" />
                    </asp:GridView>
                </div>
            </td>
         </tr>
   </table>
        <div style="width: auto">
            <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" AutoDataBind="true" />
        </div>
</asp:Content>
