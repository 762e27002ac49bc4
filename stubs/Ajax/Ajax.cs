// Stand-in for the Ajax.NET library (Ajax.dll), which no package registry serves.
// Only what the site calls: Utility.RegisterTypeForAjax, AjaxMethodAttribute, HttpSessionStateRequirement,
// and the handler for ajax/*.ashx that serves the script proxies and runs the [AjaxMethod] calls.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Ajax
{
    public enum HttpSessionStateRequirement { None, Read, ReadWrite }

    [AttributeUsage(AttributeTargets.Method)]
    public class AjaxMethodAttribute : Attribute
    {
        public HttpSessionStateRequirement RequireSessionState { get; private set; }
        public AjaxMethodAttribute() : this(HttpSessionStateRequirement.None) { }
        public AjaxMethodAttribute(HttpSessionStateRequirement requirement) { RequireSessionState = requirement; }
    }

    public class Utility
    {
        /// <summary>Adds the common script and the proxy script of the type to the current page.</summary>
        public static void RegisterTypeForAjax(Type type)
        {
            Page page = (Page)HttpContext.Current.Handler;
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), "common", VirtualPathUtility.ToAbsolute("~/ajax/common.ashx"));
            page.ClientScript.RegisterClientScriptInclude(typeof(Utility), type.FullName, VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + ".ashx")
                + "?page=" + HttpUtility.UrlEncode(page.AppRelativeVirtualPath));
        }
    }

    /// <summary>Handler factory registered in web.config for ajax/*.ashx: picks the session the called method asks for.</summary>
    public class PageHandlerFactory : IHttpHandlerFactory
    {
        public IHttpHandler GetHandler(HttpContext context, string requestType, string url, string pathTranslated)
        {
            string name = VirtualPathUtility.GetFileName(context.Request.FilePath);
            name = name.Substring(0, name.Length - ".ashx".Length);
            if (name == "common")
                return new Handler(null, null);
            // the page that registered the type compiles it (again, when its files changed); the newest build is used
            if (context.Request.QueryString["page"] != null)
                System.Web.Compilation.BuildManager.GetCompiledType(context.Request.QueryString["page"]);
            Type type = FindType(name);
            if (type == null)
                throw new HttpException(404, "Unknown Ajax type " + name);
            MethodInfo method = context.Request.HttpMethod == "POST" ? AjaxMethods(type).FirstOrDefault(m => m.Name == context.Request.QueryString["_method"]) : null;
            switch (method == null ? HttpSessionStateRequirement.None : method.GetCustomAttribute<AjaxMethodAttribute>().RequireSessionState)
            {
                case HttpSessionStateRequirement.ReadWrite: return new SessionHandler(type, method);
                case HttpSessionStateRequirement.Read: return new ReadOnlySessionHandler(type, method);
                default: return new Handler(type, method);
            }
        }

        public void ReleaseHandler(IHttpHandler handler) { }

        static Type FindType(string name)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies().Reverse())
            {
                Type type = assembly.GetType(name, false);
                if (type != null)
                    return type;
            }
            return System.Web.Compilation.BuildManager.GetType(name, false);
        }

        internal static MethodInfo[] AjaxMethods(Type type)
        {
            return type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                .Where(m => m.IsDefined(typeof(AjaxMethodAttribute), true)).ToArray();
        }
    }

    class Handler : IHttpHandler
    {
        const string CommonScript =
@"var AjaxNet = {
  call: function (url, method, names, args) {
    var data = {}, callback = null;
    for (var i = 0; i < names.length; i++) data[names[i]] = args[i];
    if (typeof args[names.length] == 'function') callback = args[names.length];
    var xhr = new XMLHttpRequest();
    xhr.open('POST', url + '&_method=' + method, callback != null);
    xhr.setRequestHeader('Content-Type', 'application/json; charset=utf-8');
    var result = function () {
      try { return JSON.parse(xhr.responseText); }
      catch (e) { return { value: null, error: xhr.status + ' ' + xhr.statusText }; }
    };
    if (callback != null) {
      xhr.onreadystatechange = function () { if (xhr.readyState == 4) callback(result()); };
      xhr.send(JSON.stringify(data));
      return null;
    }
    xhr.send(JSON.stringify(data));
    return result();
  }
};
";
        readonly Type type;
        readonly MethodInfo method;

        public Handler(Type type, MethodInfo method) { this.type = type; this.method = method; }

        public bool IsReusable { get { return false; } }

        public void ProcessRequest(HttpContext context)
        {
            if (method == null)
            {
                context.Response.ContentType = "text/javascript";
                context.Response.Write(type == null ? CommonScript : ProxyScript(context));
                return;
            }
            object value = null;
            string error = null;
            try
            {
                string body = new System.IO.StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                JObject data = body.Trim() == "" ? new JObject() : JObject.Parse(body);
                object[] args = method.GetParameters().Select(p => data[p.Name] == null || data[p.Name].Type == JTokenType.Null
                    ? (p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null)
                    : data[p.Name].ToObject(p.ParameterType)).ToArray();
                value = method.Invoke(method.IsStatic ? null : Activator.CreateInstance(type), args);
            }
            catch (Exception ex)
            {
                while (ex is TargetInvocationException && ex.InnerException != null)
                    ex = ex.InnerException;
                error = ex.Message;
            }
            // a method that ended the response (Response.End after DownloadFile's file) has answered, whatever its content type
            if ((System.Threading.Thread.CurrentThread.ThreadState & System.Threading.ThreadState.AbortRequested) != 0)
                return;
            context.Response.ContentType = "application/json";
            context.Response.Write(JsonConvert.SerializeObject(new { value = value, error = error }));
        }

        string ProxyScript(HttpContext context)
        {
            string url = VirtualPathUtility.ToAbsolute("~/ajax/" + type.FullName + ".ashx") + "?page=" + HttpUtility.UrlEncode(context.Request.QueryString["page"] ?? "");
            StringBuilder script = new StringBuilder("var " + type.FullName.Replace('.', '_') + " = {\n");
            foreach (MethodInfo m in PageHandlerFactory.AjaxMethods(type))
                script.AppendFormat("  {0}: function () {{ return AjaxNet.call('{1}', '{0}', {2}, arguments); }},\n",
                    m.Name, url, JsonConvert.SerializeObject(m.GetParameters().Select(p => p.Name)));
            return script.Append("};\n").ToString();
        }
    }

    class SessionHandler : Handler, IRequiresSessionState
    {
        public SessionHandler(Type type, MethodInfo method) : base(type, method) { }
    }

    class ReadOnlySessionHandler : Handler, IReadOnlySessionState
    {
        public ReadOnlySessionHandler(Type type, MethodInfo method) : base(type, method) { }
    }
}
