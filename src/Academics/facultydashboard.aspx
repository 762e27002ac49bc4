<%@ Page Title="" Language="C#" MasterPageFile="~/CAPMaster.master" AutoEventWireup="true"
    CodeFile="facultydashboard.aspx.cs" Inherits="Academics_facultydashboard" %>

<asp:Content ID="Content1" ContentPlaceHolderID="CapPlaceHolder" runat="Server">

<script type="text/javascript" src="../Scripts/angular.min.js"></script>
<script type="text/javascript" src="../Scripts/angular-resource.min.js"></script>
<link rel="stylesheet" type="text/css" href="../css/style_techitens.css"/>
<script type="text/javascript" src="../Scripts/charts.js"></script>
<script type="text/javascript" src="ChartSample/d3.min.js"></script>
<script type="text/javascript" src="ChartSample/Chart.min.js"></script>
<script type="text/javascript" src="../Scripts/mainController.js"></script>
<link rel="stylesheet" type="text/css" href="ChartSample/Chart.min.css"/>
<div ng-app="dashboard" ng-controller="mainController" id="divDashboard">
    <div ng-if="expired">Your session has expired, please sign in again</div>
    <h4>Today's classes</h4>
    <div ng-bind-html="todayClasses"></div>
    <h4>Absentees and lesson plan sessions</h4>
    <table class="popupTable" id="tblStudents">
        <tr class="gvHeaderStyle"><td>Class</td><td>Students</td><td>Absentees on</td><td>Absentees</td><td>In time</td><td>Leading</td><td>Lagging</td></tr>
        <tr ng-repeat="s in students"><td>{{s.subjectname}}</td><td>{{s.noofstudents}}</td><td>{{s.absenteeson}}</td><td>{{s.noofabsentees}}</td>
            <td>{{s.intimesessions}}</td><td>{{s.leadingsessions}}</td><td>{{s.laggingsessions}}</td></tr>
    </table>
    <canvas id="chartSessions" width="500" height="200"></canvas>
    <h4>Pending assignments</h4>
    <table class="popupTable" id="tblAssignments">
        <tr class="gvHeaderStyle"><td>Class</td><td>Assignment</td><td>Due</td><td>Responses</td></tr>
        <tr ng-repeat="a in assignments"><td>{{a.subjectname}}</td><td>{{a.title}}</td><td>{{a.duedate}}</td><td>{{a.responses}}</td></tr>
    </table>
    <h4>Conferences this year</h4>
    <table class="popupTable" id="tblAchievements">
        <tr ng-repeat="c in achievements"><td>{{c.fromdate}}</td><td>{{c.theme}}</td><td>{{c.organization}}</td></tr>
    </table>
    <h4>Leave history</h4>
    <table class="popupTable" id="tblLeaves">
        <tr class="gvHeaderStyle"><td>Leave</td><td>From</td><td>To</td><td>Days</td><td>Status</td></tr>
        <tr ng-repeat="l in leavehistory"><td>{{l.leavetype}}</td><td>{{l.fromdate}}</td><td>{{l.todate}}</td><td>{{l.noofdays}}</td><td>{{l.status}}</td></tr>
    </table>
</div>
</asp:Content>
