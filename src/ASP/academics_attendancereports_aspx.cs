#pragma warning disable 1591

namespace ASP {
    
    
    [global::System.Runtime.CompilerServices.CompilerGlobalScopeAttribute()]
    public class academics_attendancereports_aspx : global::Academics_AttendanceReports, System.Web.IHttpHandler {
        
        private static bool @__initialized;
        
        private static object @__stringResource;
        
        private static object @__fileDependencies;
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public academics_attendancereports_aspx() {
            string[] dependencies;
            this.AppRelativeVirtualPath = "~/Academics/AttendanceReports.aspx";
            if ((global::ASP.academics_attendancereports_aspx.@__initialized == false)) {
                global::ASP.academics_attendancereports_aspx.@__stringResource = this.ReadStringResource();
                dependencies = new string[6];
                dependencies[0] = "~/Academics/AttendanceReports.aspx";
                dependencies[1] = "~/CAPMaster.master";
                dependencies[2] = "~/CAPMaster.master.cs";
                dependencies[3] = "~/Academics/AttendanceReports.aspx.cs";
                dependencies[4] = "~/CourseBranchSemester.ascx";
                dependencies[5] = "~/CourseBranchSemester.ascx.cs";
                global::ASP.academics_attendancereports_aspx.@__fileDependencies = this.GetWrappedFileDependencies(dependencies);
                global::ASP.academics_attendancereports_aspx.@__initialized = true;
            }
            this.Server.ScriptTimeout = 30000000;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private ASP.coursebranchsemester_ascx @__BuildControlctlAttendance() {
            ASP.coursebranchsemester_ascx @__ctrl;
            @__ctrl = new ASP.coursebranchsemester_ascx();
            this.ctlAttendance = @__ctrl;
            @__ctrl.InitializeAsUserControl(this.Page);
            @__ctrl.ID = "ctlAttendance";
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtDate() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtDate = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtDate";
            @__ctrl.Name = "txtDate";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 12%");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtFrom() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtFrom = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtFrom";
            @__ctrl.Name = "txtFrom";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 12%");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtTo() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtTo = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtTo";
            @__ctrl.Name = "txtTo";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 12%");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtIDate() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtIDate = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtIDate";
            @__ctrl.Name = "txtIDate";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 12%");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtIFrom() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtIFrom = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtIFrom";
            @__ctrl.Name = "txtIFrom";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 12%");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private System.Web.UI.HtmlControls.HtmlInputText @__BuildControltxtITo() {
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl;
            @__ctrl = new System.Web.UI.HtmlControls.HtmlInputText();
            this.txtITo = @__ctrl;
            @__ctrl.TemplateControl = this;
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("type", "text");
            @__ctrl.ID = "txtITo";
            @__ctrl.Name = "txtITo";
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("readonly", "readonly");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("style", "width: 12%");
            ((System.Web.UI.IAttributeAccessor)(@__ctrl)).SetAttribute("tabindex", "-1");
            return @__ctrl;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlContent1(System.Web.UI.Control @__ctrl) {
            ASP.coursebranchsemester_ascx @__ctrl1;
            @__ctrl1 = this.@__BuildControlctlAttendance();
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(@__ctrl1);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl2;
            @__ctrl2 = this.@__BuildControltxtDate();
            @__parser.AddParsedSubObject(@__ctrl2);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl3;
            @__ctrl3 = this.@__BuildControltxtFrom();
            @__parser.AddParsedSubObject(@__ctrl3);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl4;
            @__ctrl4 = this.@__BuildControltxtTo();
            @__parser.AddParsedSubObject(@__ctrl4);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl5;
            @__ctrl5 = this.@__BuildControltxtIDate();
            @__parser.AddParsedSubObject(@__ctrl5);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl6;
            @__ctrl6 = this.@__BuildControltxtIFrom();
            @__parser.AddParsedSubObject(@__ctrl6);
            System.Web.UI.HtmlControls.HtmlInputText @__ctrl7;
            @__ctrl7 = this.@__BuildControltxtITo();
            @__parser.AddParsedSubObject(@__ctrl7);
            @__ctrl.SetRenderMethodDelegate(new System.Web.UI.RenderMethod(this.@__RenderContent1));
        }
        
        private void @__RenderContent1(System.Web.UI.HtmlTextWriter @__w, System.Web.UI.Control parameterContainer) {
            this.WriteUTF8ResourceString(@__w, 185191, 1225, true);
            @__w.Write(this.txtDate.ClientID);
            this.WriteUTF8ResourceString(@__w, 186416, 262, true);
            @__w.Write(this.txtFrom.ClientID);
            @__w.Write("\');\r\n           var toDt=document.getElementById(\'");
            @__w.Write(this.txtTo.ClientID);
            this.WriteUTF8ResourceString(@__w, 186678, 335, true);
            @__w.Write(this.txtIDate.ClientID);
            @__w.Write("\');\r\n            idat.value=currDt;\r\n        }\r\n        else if(e.id==\"radPeriod1\")\r\n        {\r\n            ctlperiod1.style.display=\"block\";\r\n            var frmDt=document.getElementById(\'");
            @__w.Write(this.txtIFrom.ClientID);
            @__w.Write("\');\r\n           var toDt=document.getElementById(\'");
            @__w.Write(this.txtITo.ClientID);
            this.WriteUTF8ResourceString(@__w, 187013, 1610, true);
            @__w.Write(this.txtDate.ClientID);
            this.WriteUTF8ResourceString(@__w, 188623, 264, true);
            @__w.Write(this.txtFrom.ClientID);
            @__w.Write("\');\r\n           var toDt=document.getElementById(\'");
            @__w.Write(this.txtTo.ClientID);
            this.WriteUTF8ResourceString(@__w, 188887, 2949, true);
            @__w.Write(this.txtIDate.ClientID);
            @__w.Write("\');\r\n           if(!DateCheck(idat.id,\'Date\',true))\r\n           return false;\r\n           fromdt=idat.value;\r\n           todt=idat.value;\r\n       }\r\n       else if(rdPer.checked)\r\n       {       \r\n           var frmDt=document.getElementById(\'");
            @__w.Write(this.txtIFrom.ClientID);
            @__w.Write("\');\r\n           var toDt=document.getElementById(\'");
            @__w.Write(this.txtITo.ClientID);
            this.WriteUTF8ResourceString(@__w, 191836, 1673, true);
            parameterContainer.Controls[0].RenderControl(@__w);
            this.WriteUTF8ResourceString(@__w, 193509, 741, true);
            parameterContainer.Controls[1].RenderControl(@__w);
            @__w.Write("\r\n                                    <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtDate.ClientID);
            this.WriteUTF8ResourceString(@__w, 194250, 504, true);
            parameterContainer.Controls[2].RenderControl(@__w);
            @__w.Write("\r\n                                    <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtFrom.ClientID);
            this.WriteUTF8ResourceString(@__w, 194754, 306, true);
            parameterContainer.Controls[3].RenderControl(@__w);
            @__w.Write("\r\n                                    <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtTo.ClientID);
            this.WriteUTF8ResourceString(@__w, 195060, 2717, true);
            parameterContainer.Controls[4].RenderControl(@__w);
            @__w.Write("\r\n                                    <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtIDate.ClientID);
            this.WriteUTF8ResourceString(@__w, 197777, 505, true);
            parameterContainer.Controls[5].RenderControl(@__w);
            @__w.Write("\r\n                                    <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtIFrom.ClientID);
            this.WriteUTF8ResourceString(@__w, 198282, 306, true);
            parameterContainer.Controls[6].RenderControl(@__w);
            @__w.Write("\r\n                                    <a href=\"javascript:void(0)\" onclick=\"if(self.Pop)Pop.PopCalendar(");
            @__w.Write(this.txtITo.ClientID);
            this.WriteUTF8ResourceString(@__w, 198588, 1256, true);
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void @__BuildControlTree(ASP.academics_attendancereports_aspx @__ctrl) {
            @__ctrl.MasterPageFile = "~/CAPMaster.master";
            @__ctrl.Title = "Untitled Page";
            this.InitializeCulture();
            this.AddContentTemplate(@"CapPlaceHolder", new System.Web.UI.CompiledTemplateBuilder(new System.Web.UI.BuildTemplateMethod(this.@__BuildControlContent1)));
            System.Web.UI.IParserAccessor @__parser = ((System.Web.UI.IParserAccessor)(@__ctrl));
            @__parser.AddParsedSubObject(new System.Web.UI.LiteralControl("\r\n"));
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        protected override void FrameworkInitialize() {
            base.FrameworkInitialize();
            this.SetStringResourcePointer(global::ASP.academics_attendancereports_aspx.@__stringResource, 0);
            this.@__BuildControlTree(this);
            this.AddWrappedFileDependencies(global::ASP.academics_attendancereports_aspx.@__fileDependencies);
            this.Request.ValidateInput();
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override int GetTypeHashCode() {
            return -205396625;
        }
        
        [System.Diagnostics.DebuggerNonUserCodeAttribute()]
        public override void ProcessRequest(System.Web.HttpContext context) {
            base.ProcessRequest(context);
        }
    }
}

#pragma warning restore 1591
