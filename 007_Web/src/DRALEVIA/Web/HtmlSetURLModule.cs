/*
 * Rewrites friendly URLs on every BeginRequest. The rule list is read from the site root, and the
 * first rule whose Path prefixes the request path and whose Pattern matches the whole remainder
 * wins. The request is then rewritten to that rule's page, with a query built from the captured
 * groups plus the original query.
 */
using System;
using System.Text.RegularExpressions;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Model;

namespace DRALEVIA.Web
{
    /// <summary>
    /// 伪静态地址：按站点根目录 HtmlSetURL.config 的规则（第一条匹配的），把请求改写到真实页面
    /// （Web.config 中 httpModules 注册）
    /// </summary>
    public class HtmlSetURLModule : IHttpModule
    {
        public void Init(HttpApplication app)
        {
            app.BeginRequest += delegate
            {
                HttpContext context = app.Context;
                string path = context.Request.Path;
                // The rules are read again on each request from the application's physical path.
                foreach (HtmlSetURLInfo rule in new HtmlSetURL().GetList(context.Request.PhysicalApplicationPath))
                {
                    if (!path.StartsWith(rule.Path, StringComparison.OrdinalIgnoreCase))
                        continue;
                    // The pattern is anchored in a group, so it must match the whole remainder,
                    // ignoring case. For example, Path "/news/" and Pattern "(\d+)\.html" match
                    // "/news/12.html", with group 1 = "12".
                    Match m = Regex.Match(path.Substring(rule.Path.Length), "^(?:" + rule.Pattern + ")$", RegexOptions.IgnoreCase);
                    if (!m.Success)
                        continue;
                    // Result fills $1 and similar references: a QueryString of "id=$1" gives
                    // "id=12".
                    string query = m.Result(rule.QueryString);
                    string rest = context.Request.Url.Query.TrimStart('?');
                    // The original query comes after the rule's: "?p=2" gives "id=12&p=2". The
                    // empty path info argument drops any extra path.
                    context.RewritePath(m.Result(rule.Page), "", rest == "" ? query : query + "&" + rest);
                    return;
                }
            };
        }

        public void Dispose() { }
    }
}
