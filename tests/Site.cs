using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;

// A browser's view of the running site: one cookie container (one session), forms posted back as the page renders them.
public class Site
{
    public static readonly string Root = "http://" + (Environment.GetEnvironmentVariable("SITE_HOST") ?? "127.0.0.1") + ":"
        + (Environment.GetEnvironmentVariable("SITE_PORT") ?? "8080") + "/CAPWebSite/";
    readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false });

    public static Site SignedIn(string loginType = "Employee", int userId = 1, string userCode = "E001", string userName = "tester", string category = "", string recordId = "")
    {
        Site site = new Site();
        string page = site.Get("Default.aspx").Body;
        site.PostBack("Default.aspx", page, new Dictionary<string, string> {
            ["ddlLoginType"] = loginType, ["txtUserId"] = userId.ToString(), ["txtUserCode"] = userCode, ["txtRoleId"] = "1",
            ["txtLevelId"] = "1", ["txtDepartmentId"] = "1", ["txtUserName"] = userName, ["txtCategory"] = category, ["txtRecordId"] = recordId,
            ["btnSignIn"] = "Sign in" });
        return site;
    }

    public (HttpStatusCode Status, string Body, string Location) Get(string path)
    {
        HttpResponseMessage response = client.GetAsync(Root + path).Result;
        return (response.StatusCode, response.Content.ReadAsStringAsync().Result, response.Headers.Location?.ToString());
    }

    // Posts the page's hidden fields (view state, event validation, hidden inputs) with the given fields.
    public (HttpStatusCode Status, string Body, string Location) PostBack(string path, string page, Dictionary<string, string> fields)
    {
        Dictionary<string, string> form = new Dictionary<string, string>();
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\"[^>]*>"))
        {
            string name = Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value;
            form[name] = WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value);
        }
        foreach (KeyValuePair<string, string> field in fields)
            form[field.Key] = field.Value;
        HttpResponseMessage response = client.PostAsync(Root + path, new FormUrlEncodedContent(form)).Result;
        return (response.StatusCode, response.Content.ReadAsStringAsync().Result, response.Headers.Location?.ToString());
    }

    // Posts the form as multipart, with a file in the given field, as a browser does for a page with a file upload.
    public (HttpStatusCode Status, string Body, string Location) PostBackFile(string path, string page, Dictionary<string, string> fields, string fileField, string fileName, byte[] content)
    {
        MultipartFormDataContent form = new MultipartFormDataContent();
        foreach (Match m in Regex.Matches(page, "<input type=\"hidden\"[^>]*>"))
            if (!fields.ContainsKey(Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value))
                form.Add(new StringContent(WebUtility.HtmlDecode(Regex.Match(m.Value, "value=\"([^\"]*)\"").Groups[1].Value)), Regex.Match(m.Value, "name=\"([^\"]*)\"").Groups[1].Value);
        foreach (KeyValuePair<string, string> field in fields)
            form.Add(new StringContent(field.Value), field.Key);
        form.Add(new ByteArrayContent(content), fileField, fileName);
        HttpResponseMessage response = client.PostAsync(Root + path, form).Result;
        return (response.StatusCode, response.Content.ReadAsStringAsync().Result, response.Headers.Location?.ToString());
    }

    // The text of an HTML fragment as a reader sees it: tags and &nbsp; as single spaces
    public static string Text(string html) => Regex.Replace(Regex.Replace(html, "<[^>]+>|&nbsp;", " "), @"\s+", " ");

    // Calls an [AjaxMethod] as the page's proxy does; returns the JSON answer {value, error}.
    public System.Text.Json.JsonElement Ajax(string type, string method, object args)
    {
        HttpResponseMessage response = client.PostAsync(Root + "ajax/" + type + ".ashx?_method=" + method,
            new StringContent(System.Text.Json.JsonSerializer.Serialize(args), System.Text.Encoding.UTF8, "application/json")).Result;
        return System.Text.Json.JsonDocument.Parse(response.Content.ReadAsStringAsync().Result).RootElement;
    }
}
