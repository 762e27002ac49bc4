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
</asp:Content>
