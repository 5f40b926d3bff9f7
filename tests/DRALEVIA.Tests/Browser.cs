using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using DRALEVIA.Business;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;
using Xunit;

namespace DRALEVIA.Tests
{
    /// <summary>A browser on the started site: its own cookies, redirects left to the test.</summary>
    public class Browser : IDisposable
    {
        static readonly byte[] Picture = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 1, 2, 3, 4 };
        public readonly CookieContainer Cookies = new CookieContainer();
        readonly HttpClient client;
        public HttpResponseMessage Last;

        public Browser()
        {
            client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false, CookieContainer = Cookies }) { BaseAddress = new Uri(Site.Url) };
        }

        public string Get(string path) => Read(client.GetAsync(path).Result);

        /// <summary>Posts the form from the page at referer (default: the same page), url-encoded.</summary>
        public string Post(string path, Dictionary<string, string> form, string referer = null) =>
            Send(path, new FormUrlEncodedContent(form), referer);

        /// <summary>Posts the fields, and a picture as upfile1 (or fileField) when given, as multipart/form-data.</summary>
        public string PostMultipart(string path, Dictionary<string, string> fields, string referer = null, string picture = null, string fileField = "upfile1")
        {
            var content = new MultipartFormDataContent();
            foreach (var f in fields)
                content.Add(new StringContent(f.Value, Encoding.UTF8), f.Key);
            if (picture != null)
                content.Add(new ByteArrayContent(Picture), fileField, picture);
            return Send(path, content, referer);
        }

        string Send(string path, HttpContent content, string referer)
        {
            var request = new HttpRequestMessage(HttpMethod.Post, path) { Content = content };
            request.Headers.Referrer = new Uri(Site.Url + (referer ?? path));
            return Read(client.SendAsync(request).Result);
        }

        string Read(HttpResponseMessage response)
        {
            Last = response;
            return Encoding.UTF8.GetString(response.Content.ReadAsByteArrayAsync().Result);
        }

        /// <summary>Where the last response sends the browser, as a path on this site ("" when nowhere).</summary>
        public string Location => Last.Headers.Location == null ? "" : Last.Headers.Location.IsAbsoluteUri ? Last.Headers.Location.PathAndQuery : Last.Headers.Location.OriginalString;

        /// <summary>The captcha as the register page shows it: the handler's code in the VNum cookie
        /// (as the message form shows it: in the MessVNum cookie).</summary>
        public string Captcha(bool message = false)
        {
            Get("/Common/webservice.ashx?AC=xy001" + (message ? "&value=mess" : ""));
            return Cookies.GetCookies(new Uri(Site.Url))[message ? "MessVNum" : "VNum"].Value;
        }

        public void Dispose() => client.Dispose();

        /// <summary>The named fields of the page's first form as a browser posts them unchanged (scripts not run): inputs but
        /// files and buttons, the checked radios and checkboxes ("on" without a value), each select's chosen option (else its
        /// first), textareas (less the line break after the tag).</summary>
        public static Dictionary<string, string> FormFields(string page)
        {
            string form = page.Substring(page.IndexOf("<form"));
            form = form.Substring(0, form.IndexOf("</form>"));
            var fields = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(form, @"<input\b([^>]*)>|<select\b([^>]*)>(.*?)</select>|<textarea\b([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
            {
                string attributes = m.Groups[1].Value + m.Groups[2].Value + m.Groups[4].Value, name = Attribute(attributes, "name"), type = Attribute(attributes, "type");
                if (name == null || type == "file" || type == "submit" || type == "button" || (type == "radio" || type == "checkbox") && !Regex.IsMatch(attributes, @"\schecked\b"))
                    continue;
                if (m.Groups[2].Success)
                {
                    var options = Regex.Matches(m.Groups[3].Value, "<option\\b([^>]*)>([^<]*)").Cast<Match>().ToList();
                    Match chosen = options.FirstOrDefault(o => Regex.IsMatch(o.Groups[1].Value, @"\sselected\b")) ?? options.FirstOrDefault();
                    if (chosen != null)
                        fields[name] = Attribute(chosen.Groups[1].Value, "value") ?? WebUtility.HtmlDecode(chosen.Groups[2].Value);
                }
                else
                    fields[name] = m.Groups[4].Success ? WebUtility.HtmlDecode(m.Groups[5].Value.TrimStart('\r', '\n'))
                        : Attribute(attributes, "value") ?? (type == "checkbox" || type == "radio" ? "on" : "");
            }
            return fields;
        }

        static string Attribute(string attributes, string name)
        {
            Match m = Regex.Match(attributes, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        /// <summary>The script the page runs on load (body onload), decoded.</summary>
        public static string OnLoad(string page) => WebUtility.HtmlDecode(Regex.Match(page, "<body onload=\"([^\"]*)\"").Groups[1].Value);

        /// <summary>The address of the page's link whose text is text, decoded ("" without one).</summary>
        public static string Href(string page, string text) => WebUtility.HtmlDecode(Regex.Match(page, "<a href=\"([^\"]*)\">" + Regex.Escape(text) + "</a>").Groups[1].Value);
    }

    /// <summary>Data helpers shared by the tests.</summary>
    public static class TestData
    {
        public static string Unique(string prefix) => prefix + Guid.NewGuid().ToString("N").Substring(0, 10);

        public static object Scalar(string sql, object p) =>
            SqlHelper.ExecuteTable(CommandType.Text, sql, new SqlParameter("@p", p)).Rows[0][0];

        /// <summary>The values of the first row the query returns.</summary>
        public static object[] Row(string sql, object p) =>
            SqlHelper.ExecuteTable(CommandType.Text, sql, new SqlParameter("@p", p)).Rows[0].ItemArray;

        /// <summary>Registers an audited company member (or personal member, named 李四) through the register page;
        /// the browser stays logged in. Returns the member's id.</summary>
        public static long NewMember(Browser browser, string name, bool company = true)
        {
            browser.Get("/register.aspx");
            string code = browser.Captcha();
            Assert.Contains("注册成功", browser.PostMultipart("/register.aspx", new Dictionary<string, string>
            {
                ["usertype"] = company ? "enterprise" : "individual", ["loginname"] = name, ["password"] = "secret1", ["repassword"] = "secret1",
                ["question"] = "my question", ["answer"] = "my answer", ["email"] = name + "@example.com", ["vcode"] = code,
                ["enterprisename"] = "公司" + name, ["linkman"] = "张三", ["sex"] = "1", ["areaid"] = "201",
                ["i_realname"] = "李四", ["i_sex"] = "1", ["i_areaid"] = "201"
            }));
            long id = Convert.ToInt64(Scalar("select U_ID from u_User where U_Name=@p", name));
            new Auditing().UpdatesAuditing(id, "u_User", AuditingState.Pass);
            return id;
        }

        /// <summary>The started site's root folder (007_Web).</summary>
        public static string SiteRoot
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!Directory.Exists(Path.Combine(dir, "007_Web")))
                    dir = Path.GetDirectoryName(dir.TrimEnd('/'));
                return Path.Combine(dir, "007_Web");
            }
        }

        /// <summary>The body of the newest mail the site wrote (pickup directory App_Data/mail) to address.</summary>
        public static string MailTo(string address)
        {
            foreach (var file in new DirectoryInfo(Path.Combine(SiteRoot, "App_Data", "mail")).GetFiles("*.eml").OrderByDescending(f => f.LastWriteTimeUtc))
            {
                string[] mail = File.ReadAllText(file.FullName).Replace("\r\n", "\n").Split(new[] { "\n\n" }, 2, StringSplitOptions.None);
                if (mail[0].Contains("\nTo: " + address + "\n"))
                    return mail[0].Contains("Content-Transfer-Encoding: base64") ? Encoding.UTF8.GetString(Convert.FromBase64String(mail[1])) : mail[1];
            }
            return "";
        }

        /// <summary>Runs the action with the site's webinfo.config setting name set to value.</summary>
        public static void WithSiteSetting(string name, bool value, Action action)
        {
            string path = Path.Combine(SiteRoot, "config", "webinfo.config");
            string original = File.ReadAllText(path);
            try
            {
                File.WriteAllText(path, original.Replace("<" + name + ">" + (value ? "false" : "true") + "<", "<" + name + ">" + (value ? "true" : "false") + "<"));
                File.SetLastWriteTimeUtc(path, DateTime.UtcNow.AddSeconds(value ? 3 : 5));
                action();
            }
            finally
            {
                File.WriteAllText(path, original);
            }
        }
    }
}
