/*
 * Provides shared page state and pagination for web pages. Fields are filled when the page object
 * is constructed; pages write into pageinfo and seo, and templates read them. FPage and
 * listnonumpage both delegate to Pager, which counts pages, clamps the index and builds the HTML.
 * Pager calls PageLink for each link, so the URL form (placeholder, query string or rewritten
 * path) is decided in one place.
 */
using System;
using System.Text;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Template;

namespace DRALEVIA.Page
{
    /// <summary>
    /// 页面基类（旧页面在构造函数中工作，故各字段在构造时即已取好）；ForeBasePage 由此派生。
    /// 页面类只写入字段，模板（.aspx）以内联代码读出。
    /// </summary>
    public class BasePage : System.Web.UI.Page
    {
        /// <summary>本次请求的页面状态</summary>
        protected PageInfo pageinfo = new PageInfo();
        /// <summary>页头的 title、keywords、description</summary>
        protected PageSEOInfo seo = new PageSEOInfo();
        /// <summary>网站地址、后缀、模板目录等</summary>
        protected TemplateConfig config = TemplateConfig.Instance;
        protected WebInfo webInfo = WebInfo.Instance;
        protected Module moduleConfig = Module.Instance;

        public BasePage()
        {
            // The site name is the default title, set before any page code runs, so pages only
            // override it when needed.
            seo.Title = webInfo.WebName;
        }

        /// <summary>
        /// 查询用户头部信息：页头显示的会员登录名
        /// </summary>
        protected void SetUserInfo(long userId)
        {
            // A missing account gives an empty name instead of an exception.
            DRALEVIA.Model.UserRegInfo info = new DRALEVIA.Business.UserReg().GetItem(userId);
            pageinfo.UserName = info == null ? "" : info.LoginName;
        }

        /// <summary>
        /// 分页条（首页、上一页、页码、下一页、尾页）写入 pageinfo.NumPage
        /// </summary>
        protected void FPage(int pageIndex, string url, int totalRecord, int pageSize)
        {
            pageinfo.NumPage = Pager(pageIndex, url, totalRecord, pageSize, true);
        }

        /// <summary>
        /// 不带页码的分页条（首页、上一页、下一页、尾页）
        /// </summary>
        protected void listnonumpage(int pageIndex, string url, int totalRecord, int pageSize)
        {
            pageinfo.NumPage = Pager(pageIndex, url, totalRecord, pageSize, false);
        }

        /// <summary>
        /// 分页条的HTML。url 中的 {p} 换为页码；没有 {p} 时，带参数的地址加 pageindex 参数，
        /// 以后缀结尾的地址加 ?pageindex=，伪静态地址（无后缀）加 -页码.后缀
        /// </summary>
        protected string Pager(int pageIndex, string url, int totalRecord, int pageSize, bool numbers)
        {
            // Ceiling division with at least one page. For example, 45 records at 10 per page
            // gives 5 pages, 0 records gives 1, and a zero or negative page size gives 1.
            int pages = pageSize > 0 ? Math.Max(1, (totalRecord + pageSize - 1) / pageSize) : 1;
            // Out-of-range indexes are clamped: 0 becomes 1, and 9 with 5 pages becomes 5.
            pageIndex = Math.Min(Math.Max(pageIndex, 1), pages);
            StringBuilder sb = new StringBuilder();
            sb.Append("共").Append(totalRecord).Append("条 第").Append(pageIndex).Append("/").Append(pages).Append("页 ");
            if (pageIndex > 1)
                sb.Append(PageLink(url, 1, "首页")).Append(PageLink(url, pageIndex - 1, "上一页"));
            // Up to nine numbers are shown, centred on the current page. For example, page 7 of 20
            // shows 3 to 11, and page 2 shows 1 to 6. The current page is bold, not a link.
            if (numbers)
                for (int p = Math.Max(1, pageIndex - 4); p <= Math.Min(pages, pageIndex + 4); p++)
                    sb.Append(p == pageIndex ? "<b>" + p + "</b> " : PageLink(url, p, p.ToString()));
            if (pageIndex < pages)
                sb.Append(PageLink(url, pageIndex + 1, "下一页")).Append(PageLink(url, pages, "尾页"));
            return sb.ToString();
        }

        private string PageLink(string url, int page, string text)
        {
            // {p} takes precedence over every other rule. With suffix html: "list.html" gives
            // "list.html?pageindex=2", "list" gives "list-2.html", "list?a=1" gives
            // "list?a=1&pageindex=2", and "list?" gives "list?pageindex=2".
            string href;
            if (url.Contains("{p}"))
                href = url.Replace("{p}", page.ToString());
            else if (url.Contains("?"))
                href = url + (url.EndsWith("?") || url.EndsWith("&") ? "" : "&") + "pageindex=" + page;
            else if (url.EndsWith("." + config.Suffix, StringComparison.OrdinalIgnoreCase))
                href = url + "?pageindex=" + page;
            else
                href = url + "-" + page + "." + config.Suffix;
            // Only the href is attribute-encoded; text is written as given, so callers pass plain
            // labels or numbers.
            return "<a href=\"" + HttpUtility.HtmlAttributeEncode(href) + "\">" + text + "</a> ";
        }
    }
}
