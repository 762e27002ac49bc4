<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true" CodeFile="rptstudentdayattendance.aspx.cs" Inherits="Academics_rptstudentdayattendance" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" Runat="Server">
    <script type="text/javascript">
        function _clearAllControls() {
            document.getElementById("<%=ddlCourse.ClientID %>").disabled = true;
            document.getElementById("<%=ddlBranch.ClientID %>").disabled = true;
            document.getElementById("<%=ddlSemester.ClientID %>").disabled = true;
            document.getElementById("<%=ddlSubjects.ClientID %>").disabled = true;
            document.getElementById("<%=ddlDate.ClientID %>").disabled = true;
            document.getElementById("<%=ddlPeriod.ClientID %>").disabled = true;
        }
        function _getControlsCaption() {

            var date = document.getElementById("<%=ddlDate.ClientID %>").value;
            var period = document.getElementById("<%=ddlPeriod.ClientID %>").value;
            var course = document.getElementById("<%=ddlCourse.ClientID %>").value;
            var branch = document.getElementById("<%=ddlBranch.ClientID %>").value;
            var semester = document.getElementById("<%=ddlSemester.ClientID %>").value;
            var Subject = document.getElementById("<%=ddlSubjects.ClientID %>").value;
            return date + "|" + period + "|" + course + "|" + branch + "|" + semester + "|" + Subject;
        }

        function _fillCourse() {
            _getCourse(0, '');
        }
        function _fillBranch() {
            _getBranch(_getSelectedCourse(), '', false);
        }
        function _getCourse(id, callback) {
            var ret = Academics_rptstudentdayattendance.GetCourse();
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
        function _getBranch(courseId, callback, isAsync) {
            document.getElementById("<%= ddlSubjects.ClientID %>").options.length = 0;
            document.getElementById("<%= ddlBranch.ClientID %>").options.length = 0;
            document.getElementById("<%= ddlSemester.ClientID %>").options.length = 0;
            if (courseId == "0")
                return;
            if (isAsync) {
                var arg = new AjaxCallArgument();
                arg.method = Academics_rptstudentdayattendance.FillBranch;
                arg.callbackFunction = callback;
                arg.parameters = { courseId: courseId };
                InvokeAjax(arg);
            }
            else {
                var ret = Academics_rptstudentdayattendance.FillBranch(courseId);
                if (ret != null) {
                    DropDownFill(document.getElementById("<%= ddlBranch.ClientID %>"), ret.value);
                    _getSemester(_getSelectedCourse(), _getSelectedBranch(), null, false);
                }
            }
        }

        function _getSemester(courseId, branchId, callback, isAsync) {
            document.getElementById("<%= ddlSemester.ClientID %>").options.length = 0;
            document.getElementById("<%= ddlSubjects.ClientID %>").options.length = 0;
            if (courseId == "0" || branchId == "0") {
                return;
            }
            if (isAsync) {
                var arg = new AjaxCallArgument();
                arg.method = Academics_rptstudentdayattendance.FillSemester;
                arg.callbackFunction = callback;
                arg.parameters = { courseId: courseId, branchId: branchId };
                InvokeAjax(arg);
            }
            else {
                var ret = Academics_rptstudentdayattendance.FillSemester(courseId, branchId);
                if (ret != null) {
                    DropDownFill(document.getElementById("<%= ddlSemester.ClientID %>"), ret.value);
                    _fillSubjects();
                }
            }
        }
        function _getSelectedCourse() {
            return document.getElementById("<%=ddlCourse.ClientID%>").value;
        }
        function _getSelectedBranch() {
            return document.getElementById("<%=ddlBranch.ClientID%>").value;
        }
        function _getSelectedSubject() {
            return document.getElementById("<%=ddlSubjects.ClientID%>").value;
        }
        function _getSelectedSemester() {
            return document.getElementById("<%=ddlSemester.ClientID%>").value;
        }
 
    
         function _getSubject(courseId, branchId, semesterId, callback) {
             if (courseId == "0" || branchId == "0" || semesterId == "0") {
                 return;
             }
             
             Academics_rptstudentdayattendance.FillSubject(courseId, branchId, semesterId);
         }


         function _fillSubjects() {
             document.getElementById("<%= ddlSubjects.ClientID %>").options.length = 0;
             if (_getSelectedCourse() == 0 || _getSelectedBranch() == 0 || _getSelectedSemester() == 0) {
                 return;
             }
             var ret = Academics_rptstudentdayattendance.FillSubjects(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester());
             if (ret != null) {
                 DropDownFill(document.getElementById("<%= ddlSubjects.ClientID %>"), ret.value);
             }
         }

         // The dates the subject was held on and its periods
         function _fillPeriod() {
             document.getElementById("<%= ddlDate.ClientID %>").options.length = 0;
             document.getElementById("<%= ddlPeriod.ClientID %>").options.length = 0;
             if (_getSelectedSubject() == 0)
                 return;
             var ret = Academics_rptstudentdayattendance.FillPeriod(_getSelectedCourse(), _getSelectedBranch(), _getSelectedSemester(), _getSelectedSubject());
             if (ret != null && ret.value != null) {
                 DropDownFill(document.getElementById("<%= ddlDate.ClientID %>"), ret.value[0]);
                 DropDownFill(document.getElementById("<%= ddlPeriod.ClientID %>"), ret.value[1]);
             }
         }

         // The lists of the subject attendance (2) and shortage (3) sections: course, branch, semester, subject
         var _groups = { 2: ["<%= ddlCourse2.ClientID %>", "<%= ddlBranch2.ClientID %>", "<%= ddlSemester2.ClientID %>", "<%= ddlSubject2.ClientID %>"],
             3: ["<%= ddlCourse3.ClientID %>", "<%= ddlBranch3.ClientID %>"] };
         var _groupMethods = [Academics_rptstudentdayattendance.FillBranch, Academics_rptstudentdayattendance.FillSemester, Academics_rptstudentdayattendance.FillSubjects];

         function _fillGroup(group, level) {
             var lists = $.map(_groups[group], function (id) { return document.getElementById(id); });
             for (var i = level + 1; i < lists.length; i++)
                 lists[i].options.length = 0;
             if (level + 1 >= lists.length || lists[level].value == "" || lists[level].value == "0")
                 return;
             var values = $.map(lists.slice(0, level + 1), function (list) { return list.value; });
             var ret = _groupMethods[level].apply(null, values);
             if (ret != null) {
                 DropDownFill(lists[level + 1], ret.value);
                 _fillGroup(group, level + 1);
             }
         }

         function _showDaywiseAttendance() {
             var rollno = $.trim($("#txtRollNo").val());
             if (rollno == "") {
                 alert("Enter the roll number");
                 return false;
             }
             $("#divreport").html("Please wait...");
             Academics_rptstudentdayattendance.StudentDaywiseAttendance(rollno, function (ret) {
                 $("#divreport").html(ret.error ? ret.error : ret.value);
                 ResizeIFrame();
             });
             return false;
         }

         $(document).ready(function () {
             _fillCourse();
             var ret = Academics_rptstudentdayattendance.GetCourse();
             if (ret != null) {
                 DropDownFill(document.getElementById("<%= ddlCourse2.ClientID %>"), ret.value);
                 DropDownFill(document.getElementById("<%= ddlCourse3.ClientID %>"), ret.value);
             }
         });
        </script>
        <div>
            <table align="center" width="700px">
                <tr><td class="gvHeaderStyle"><b>Student Day Wise Attendance</b></td></tr>
                <tr><td>Roll Number <input type="text" id="txtRollNo" />
                    <input type="button" id="btnDaywise" value="Get Day Wise Attendance" onclick="return _showDaywiseAttendance();" /></td></tr>
            </table>
            <div id="divreport"></div>
        </div>
        <div>
        <div id="tblMapping" runat="server" >
            <table align="center" width="700px">
                <tr>
                    <td style="width:30%;" align="left" class="gvHeaderStyle" >
                         <b>Subject Mapping</b></td>
                </tr> 
                <tr>
                    <td style="width:20%;">
                        <table>
                        <tr>
                            <td>Course</td>
                            <td align="right">Class</td>
                            <td align="right">Subject</td>
                            <td align="right">Date</td>
                            <td align="right">Period</td>
                        </tr>
                            <tr> 
                                <td>
                                     <asp:DropDownList ID="ddlCourse" Width="150px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="7" 
                                         onchange="_getBranch(_getSelectedCourse(),null,false)">
                                    </asp:DropDownList>
                                 </td>   
                                <td >
                                 <asp:DropDownList ID="ddlBranch" runat="server" Width="150px" 
                                        CssClass="form_drop_dwn_medium" TabIndex="1" 
                                         onchange="_getSemester(_getSelectedCourse(),_getSelectedBranch(),_fillSubjects,false)">
                                    </asp:DropDownList></td>
                                 <td ><asp:DropDownList ID="ddlSemester" Width="130px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="2" 
                                         onchange="_fillSubjects()">
                                    </asp:DropDownList></td>
                                 <td ><asp:DropDownList ID="ddlSubjects" Width="100px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="3" onchange="_fillPeriod()">
                                    </asp:DropDownList></td>
                                 <td>
                                 <asp:DropDownList ID="ddlDate" Width="110px" runat="server" 
                                         CssClass="form_drop_dwn_medium" onselectedindexchange="ddlDate_SelectedIndexChanged">
                                    </asp:DropDownList></td>
                                 <td><asp:DropDownList ID="ddlPeriod" Width="110px" runat="server" 
                                         CssClass="form_drop_dwn_medium">
                                    </asp:DropDownList></td>
                            </tr>
                        </table>
                    </td> 
                </tr>
                <tr> 
                    <td align="center">
                        <asp:Button ID="btnGetWeeklyReports" runat="server" CssClass="form_button" Text="Get Class Wise Attendance Report" 
                            onclick="btnGetWeeklyReports_Click1" />
                    </td>   
                </tr>
                 <tr>
                <td style="height:19px"></td>
                </tr>
                 
                
                 <tr>
                    <td style="width:30%;" align="left" class="gvHeaderStyle" >
                         <b>Subject Period Wise</b></td>
                </tr> 
                <tr>
                    <td style="width:20%;">
                        <table>
                        <tr>
                            <td>Course</td>
                            <td align="right">Class</td>
                            <td align="right">Subject</td>
                            <td align="right">Month</td>
                            <td align="right">Year</td>
                        </tr>
                            <tr> 
                                <td>
                                     <asp:DropDownList ID="ddlCourse2" Width="150px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="7" 
                                         onchange="_fillGroup(2,0)">
                                    </asp:DropDownList>
                                 </td>   
                                <td >
                                 <asp:DropDownList ID="ddlBranch2" runat="server" Width="150px" 
                                        CssClass="form_drop_dwn_medium" TabIndex="1" 
                                         onchange="_fillGroup(2,1)">
                                    </asp:DropDownList></td>
                                 <td ><asp:DropDownList ID="ddlSemester2" Width="130px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="2" 
                                         onchange="_fillGroup(2,2)">
                                    </asp:DropDownList></td>
                                 <td ><asp:DropDownList ID="ddlSubject2" Width="100px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="3" onchange="_fillPeriod()">
                                    </asp:DropDownList></td>
                                 <td>
                                 <asp:DropDownList ID="ddlMonth" Width="110px" runat="server" 
                                         CssClass="form_drop_dwn_medium">
                                    </asp:DropDownList></td>
                                 <td><asp:DropDownList ID="ddlYear" Width="60px" runat="server" 
                                         CssClass="form_drop_dwn_medium">
                                    </asp:DropDownList></td>
                            </tr>
                        </table>
                    </td> 
                </tr>
                <tr> 
                    <td align="center">
                        <asp:Button ID="btnGetSubAttReport" runat="server" CssClass="form_button" 
                            Text="Get Subject Attendance" onclick="btnGetSubAttReport_Click1" 
                             />
                    </td>   
                </tr>
                 <tr>
                <td style="height:19px"></td>
                </tr>
                 <tr>
                    <td style="width:30%;" align="left" class="gvHeaderStyle" >
                         <b>Shortage Of Attendance</b></td>
                </tr> 
                <tr>
                    <td style="width:20%;">
                        <table>
                        <tr>
                            <td>Course</td>
                            <td align="right">Class</td>
                            <td align="right">No. Of Days </td>
                            
                        </tr>
                            <tr> 
                                <td>
                                     <asp:DropDownList ID="ddlCourse3" Width="150px" runat="server" 
                                        CssClass="form_drop_dwn_medium" TabIndex="7" 
                                         onchange="_fillGroup(3,0)">
                                    </asp:DropDownList>
                                 </td>   
                                <td >
                                 <asp:DropDownList ID="ddlBranch3" runat="server" Width="150px" 
                                        CssClass="form_drop_dwn_medium" TabIndex="1" 
                                         >
                                    </asp:DropDownList></td>
                                 
                                 <td>
                                 <asp:TextBox ID="txtdays" width="90px"  MaxLength="3" Text="75" runat="server"></asp:TextBox> 
                                    </td>
                                 
                            </tr>
                        </table>
                    </td> 
                </tr>
                <tr> 
                    <td align="center">
                        <asp:Button ID="btnshortageofAttendance" runat="server" 
                            CssClass="form_button" 
                            Text="Get Shortage Of Attendance" onclick="btnshortageofAttendance_Click" 
                            />
                    </td>   
                </tr>
            </table>
             
        </div>
        </div>
        <div style="width:auto" align="center">
        <CR:CrystalReportViewer ID="CrystalReportViewer1" runat="server" 
                AutoDataBind="true" />
        </div>
</asp:Content>
