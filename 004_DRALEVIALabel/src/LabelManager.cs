/*
 * Expands label placeholders in page HTML into lists of items. Replace finds each placeholder and
 * loads the label definition by name through the Label business class. It then hands the
 * definition either to PollLabelManager or to CreateHTML. CreateHTML parses the definition with
 * GetParameters, picks a Source from the static table by label type, builds the where clause
 * through ConditionManager and the order clause itself, and reads rows as one page or as a top-N
 * query; Rows turns each row into an li, using Link for addresses and Encode for text, and page
 * links for paged labels follow the rows.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Core.Data;
using DRALEVIA.Model;

namespace DRALEVIA.Label
{
    /// <summary>
    /// 标签引擎：页面中的 {XY_名称} 换为该名称的标签（XY_Label）按其定义生成的HTML。
    /// 定义由标签设置对话框（Infoset、AddressSet、TopicSet）以 Utils.LableSet 写成：
    /// {XY$标签类型┆参数$值┆...}；生成的是若干 &lt;li&gt;，列表外层由页面写。
    /// </summary>
    public static class LabelManager
    {
        /// <summary>
        /// 标签类型取数的表（视图）与列；Url 中 {列名} 换为该行的值，{Suffix} 为动态页后缀
        /// </summary>
        private class Source
        {
            /// <summary>
            /// Column names in the view or table. An empty Date means the type has no date column,
            /// which switches its default sort to ascending and suppresses dates; an empty Company
            /// suppresses the company span.
            /// </summary>
            public string Table, Id, Title, Date, Company, Url, Flag, Key;
            /// <summary>行的HTML由此生成（不用标题、链接的通用写法）；参数为行与 target 属性</summary>
            public Func<DataRow, string, string> Html;

            /// <param name="flag">ConditionManager 中的标签类型（与本类型不同时）</param>
            /// <param name="key">分类页地址中类别编号的参数名</param>
            public Source(string table, string id, string title, string date, string company, string url, string flag = null, string key = "typeid")
            {
                Table = table; Id = id; Title = title; Date = date; Company = company; Url = url; Flag = flag; Key = key;
            }
        }

        /// <summary>
        /// Shared link for lead lists: {ModuleName} comes from the row, and each entry appends its
        /// own id column.
        /// </summary>
        private const string Lead = "search/sell.{Suffix}?flag={ModuleName}&infoid=";
        private const string News = "news/content.{Suffix}?ns_id={NS_ID}";
        // 专题的静态页：topic/英文名/index.后缀名
        private const string Topic = "topic/{EName}/index.{URL}";

        /// <summary>
        /// Keys are the label type from the definition's first pair, and a type not listed here
        /// renders as an empty string. Types ending in PageList are paged, and Flag redirects the
        /// condition lookup; for example, AddressList uses CorporationList's conditions.
        /// </summary>
        private static readonly Dictionary<string, Source> sources = new Dictionary<string, Source>
        {
            { "SupplyList", new Source("XYV_Supply", "SD_ID", "SD_Title", "SD_PublishDate", "UI_Name", Lead + "{SD_ID}") },
            { "DemandList", new Source("XYV_Demand", "SD_ID", "SD_Title", "SD_PublishDate", "UI_Name", Lead + "{SD_ID}") },
            { "BusinessList", new Source("XYV_InviteBusinessmanInfo", "IBI_ID", "IBI_Title", "IBI_PublishDate", "UI_Name", Lead + "{IBI_ID}") },
            { "SurrogateList", new Source("XYV_ServiceInfo", "S_ID", "S_Title", "S_AddTime", "UI_Name", Lead + "{S_ID}") },
            { "ShowList", new Source("XYV_ShowInfo", "SHI_ID", "SHI_Title", "SHI_AddTime", "UI_Name", "exhibition/info.{Suffix}?infoid={SHI_ID}") },
            { "BrandList", new Source("XYV_Barnd", "B_ID", "B_Type", "Addtime", "UI_Name", "shop/brandinfo.{Suffix}?u_name={U_Name}&id={B_ID}") },
            { "CorporationList", new Source("XYV_Corporation", "U_ID", "UI_Name", "U_RegDate", "UI_Name", "company/info.{Suffix}?ui={U_ID}") },
            { "AddressList", new Source("XYV_Corporation", "U_ID", "UI_Name", "U_RegDate", "UI_Name", "shop/introduction.{Suffix}?u_name={U_Name}", "CorporationList") },
            { "EngageList", new Source("XYV_EngageLabel", "EI_ID", "EI_Job", "EI_AddDate", "UI_Name", "shop/job.{Suffix}?u_name={U_Name}&id={EI_ID}") },
            { "NewsList", new Source("XYV_News", "NS_ID", "NS_NewsName", "NS_AddTime", "", News) },
            { "hotspotNewsList", new Source("XYV_News", "NS_ID", "NS_NewsName", "NS_AddTime", "", News) },
            { "indexNewsList", new Source("XYV_News", "NS_ID", "NS_NewsName", "NS_AddTime", "", News) },
            { "commendNewsList", new Source("XYV_News", "NS_ID", "NS_NewsName", "NS_AddTime", "", News) },
            { "correlationNewsList", new Source("XYV_News", "NS_ID", "NS_NewsName", "NS_AddTime", "", News) },
            { "anomulyNewsList", new Source("XYV_AnomulyNews", "AI_ID", "AI_Title", "AI_AddTime", "", "{AI_Link}") },
            { "NewsPageList", new Source("XYV_News", "NS_ID", "NS_NewsName", "NS_AddTime", "", News, "NewsList", "nt_id") },
            { "TopicList", new Source("XY_Topic", "ID", "CName", "AddTime", "", Topic) },
            { "TopicPageList", new Source("XY_Topic", "ID", "CName", "AddTime", "", Topic) },
            { "CompanyType", new Source("u_UserType", "UT_ID", "UT_Type", "", "", "company/index.{Suffix}?typeid={UT_ID}") },
            { "ProductType", new Source("i_ProductType", "PT_ID", "PT_Name", "", "", "offer/sort.{Suffix}?typeid={PT_ID}") },
            { "MachiningType", new Source("i_MachiningType", "MT_ID", "MT_Name", "", "", "machining/sort.{Suffix}?typeid={MT_ID}") },
            { "InvestmentType", new Source("i_InviteBusinessType", "IT_ID", "IT_Name", "", "", "investment/sort.{Suffix}?typeid={IT_ID}") },
            { "ServiceType", new Source("i_ServiceType", "ST_ID", "ST_Name", "", "", "service/sort.{Suffix}?typeid={ST_ID}") },
            { "ExhibitionType", new Source("i_ShowType", "SHT_ID", "SHT_Name", "", "", "exhibition/sort.{Suffix}?typeid={SHT_ID}") },
            { "PostType", new Source("b_Post", "P_ID", "P_Name", "", "", "job/list.{Suffix}?typeid={P_ID}") },
            { "NewsType", new Source("n_NewsTitleInfo", "NT_ID", "NT_Name", "", "", "news/channel.{Suffix}?nt_id={NT_ID}") },
            { "Province", new Source("XY_Area", "ID", "Name", "", "", "") },
            { "advertisingList", new Source("XYV_AdInfo", "AD_ID", "AD_Name", "", "", "{AD_LinkURL}", null, "ap_id") { Html = Ad } },
            { "FriendLink", new Source("XY_FriendLink", "FL_ID", "FL_Name", "", "", "{FL_URL}") },
        };

        /// <summary>
        /// 把 html 中的每个 {XY_名称} 换为该标签生成的HTML（投票标签为该名称的投票表单）；没有该名称的标签时原样保留。
        /// query 为页面地址的参数（分类页的 typeid、分页标签的 pageindex、next、previous）
        /// </summary>
        public static string Replace(string html, NameValueCollection query)
        {
            // One Label instance serves every match in this page.
            DRALEVIA.Business.Label labels = new DRALEVIA.Business.Label();
            // The lazy group stops at the first closing brace, so adjacent placeholders are
            // matched separately and a name cannot contain }.
            return Regex.Replace(html, "{" + Function.LabelPrefix + "(.*?)}", m =>
            {
                LabelInfo li = labels.GetItem(m.Groups[1].Value);
                if (li == null)
                    return m.Value;
                // The type is the value stored under LabelPrefix without its trailing underscore,
                // the same key CreateHTML reads.
                return Get(GetParameters(li.L_Content), Function.LabelPrefix.TrimEnd('_')) == "Poll"
                    ? PollLabelManager.GetInstance(li.L_Name).CreateHTML() : CreateHTML(li.L_Content, query);
            });
        }

        /// <summary>
        /// 标签定义的参数：去掉两端的 { }，按 ┆ 分为各对，每对第一个 $ 前为名称、后为值；
        /// 第一对为 XY$标签类型
        /// </summary>
        public static Dictionary<string, string> GetParameters(string content)
        {
            // Null content gives an empty dictionary rather than an exception.
            string s = (content ?? "").Trim();
            if (s.StartsWith("{") && s.EndsWith("}"))
                s = s.Substring(1, s.Length - 2);
            Dictionary<string, string> p = new Dictionary<string, string>();
            foreach (string pair in s.Split('┆'))
            {
                // Splitting into at most two parts keeps any later $ inside the value, so URL$a$b
                // gives value a$b. Pairs without $ are dropped, and a repeated name keeps its last
                // value.
                string[] kv = pair.Split(new[] { '$' }, 2);
                if (kv.Length == 2)
                    p[kv[0].Trim()] = kv[1].Trim();
            }
            return p;
        }

        /// <summary>
        /// 按标签定义生成HTML：条件取自 ConditionManager，取 调用数量 条（分页标签为一页），按 排序字段、排序方式 排序，
        /// 标题截为 标题字数，日期按 日期格式，链接的 target 为 打开方式，标签样式 为 list、date（带日期）、company（带公司）、image（带图片）
        /// </summary>
        public static string CreateHTML(string content, NameValueCollection query)
        {
            Dictionary<string, string> p = GetParameters(content);
            string type = Get(p, Function.LabelPrefix.TrimEnd('_'));
            Source src;
            // Unknown types, including an empty one, produce no output.
            if (!sources.TryGetValue(type, out src))
                return "";

            // 信息类型：new 最新，vouch / SD_Vouch 推荐，数字为信息类别编号（分类标签为 0 时只取该类别本身）
            string kind = Get(p, "信息类型");
            string commend = Get(p, "是否推荐");
            // An explicit 是否推荐 value wins over the one implied by 信息类型.
            if (commend == "" && (kind == "vouch" || kind == "SD_Vouch"))
                commend = "1";
            // 信息类别为空时取页面地址的类别（分类页的 typeid，资讯频道的 nt_id）
            string typeId = Get(p, "信息类别");
            if (typeId == "")
                typeId = query[src.Key] ?? "";
            // Only an all-digit 信息类型 is passed as the category filter; new, vouch and anything
            // else become 0.
            string where = ConditionManager.GetCondition(src.Flag ?? type, typeId, Get(p, "点击次数"), commend,
                Get(p, "是否显示缩略图"), Regex.IsMatch(kind, @"^\d+$") ? kind : "0");

            string column = Get(p, "排序字段");
            // A sort column must be a single word; otherwise, or when it is absent, the id column
            // is used, descending when the type has a date and ascending when it has none. Any
            // 排序方式 other than asc, in any case, sorts descending.
            string order = Regex.IsMatch(column, @"^\w+$")
                ? " order by " + column + (Get(p, "排序方式").Equals("asc", StringComparison.OrdinalIgnoreCase) ? " asc" : " desc")
                : " order by " + src.Id + (src.Date == "" ? " asc" : " desc");
            // A missing count defaults to 10, and anything below 1 is raised to 1.
            int count = Math.Max(1, Number(p, "调用数量", 10));

            StringBuilder sb = new StringBuilder();
            DataTable dt;
            if (type.EndsWith("PageList"))
            {
                // Any page number of zero or less becomes page 1.
                int page = Math.Max(1, MyConvert.GetInt32(query["pageindex"]));
                // Ceiling division: with GetRows giving 25 and count 10, pages is (25 + 9) / 10 =
                // 3.
                int pages = (Function.GetRows(src.Table, src.Id, where) + count - 1) / count;
                dt = Function.GetPages(count, page, where, order, src.Table, "*", src.Id);
                if (page > 1)
                    sb.Append(PageLink(query, "previous", page - 1, "上一页"));
                if (page < pages)
                    sb.Append(PageLink(query, "next", page + 1, "下一页"));
            }
            else
                dt = SqlHelper.ExecuteTable("select top " + count + " * from " + src.Table + " " + where + order);
            return Rows(dt, src, p) + sb;
        }

        private static string Rows(DataTable dt, Source src, Dictionary<string, string> p)
        {
            // 公司名称字数 takes priority over 企业名称字数; 0 leaves names untruncated.
            int companyLength = Number(p, "公司名称字数", Number(p, "企业名称字数", 0));
            // 企业列表的标题就是企业名称
            int titleLength = Number(p, "标题字数", src.Title == src.Company ? companyLength : 0);
            string style = Get(p, "标签样式");
            string dateFormat = Get(p, "日期格式");
            // Style date with no format uses yyyy-MM-dd; any explicit format shows dates for every
            // style.
            if (dateFormat == "" && style == "date")
                dateFormat = "yyyy-MM-dd";
            string target = Get(p, "打开方式");
            // The target attribute text, with its leading space, is appended inside each anchor.
            target = target == "" ? "" : " target=\"" + Encode(target) + "\"";

            StringBuilder sb = new StringBuilder();
            foreach (DataRow row in dt.Rows)
            {
                // Types with their own Html renderer skip the generic title, image, company and
                // date output.
                if (src.Html != null)
                {
                    sb.Append("<li>").Append(src.Html(row, target)).Append("</li>");
                    continue;
                }
                string title = row[src.Title].ToString();
                // Truncation happens before encoding, so the length counts characters of the
                // title, not entities.
                string text = Encode(titleLength > 0 ? DRALEVIA.Core.Utils.IsLength(titleLength, title) : title);
                string url = src.Url == "" ? "" : Encode(Link(src.Url, row));
                sb.Append("<li>");
                // An image appears only when the table has an At_ID column with a value in this
                // row; its src joins S_URL and At_Path.
                if (style == "image" && dt.Columns.Contains("At_ID") && row["At_ID"] != DBNull.Value)
                    sb.Append("<a href=\"").Append(url).Append("\"").Append(target).Append("><img src=\"")
                        .Append(Encode(row["S_URL"].ToString() + row["At_Path"])).Append("\" alt=\"").Append(Encode(title)).Append("\"></a> ");
                // Types without a URL pattern, such as Province, show plain text.
                if (url == "")
                    sb.Append(text);
                else
                    sb.Append("<a href=\"").Append(url).Append("\"").Append(target).Append(" title=\"").Append(Encode(title)).Append("\">").Append(text).Append("</a>");
                if (style == "company" && src.Company != "")
                {
                    string company = row[src.Company].ToString();
                    sb.Append(" <span class=\"company\">").Append(Encode(companyLength > 0 ? DRALEVIA.Core.Utils.IsLength(companyLength, company) : company)).Append("</span>");
                }
                // Date values that are null or not DateTime are skipped.
                if (dateFormat != "" && src.Date != "" && row[src.Date] is DateTime)
                    sb.Append(" <span class=\"date\">").Append(Encode(((DateTime)row[src.Date]).ToString(dateFormat))).Append("</span>");
                sb.Append("</li>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// 广告条：AD_Type 1 文字广告为链接文字 AD_NoteText，2 图片广告为图片 AD_PicURL（提示 AD_Alt），3 为 AD_PicURL 的 Flash
        /// </summary>
        private static string Ad(DataRow row, string target)
        {
            string link = "<a href=\"" + Encode(row["AD_LinkURL"].ToString()) + "\"" + target + " title=\"" + Encode(row["AD_Alt"].ToString()) + "\">";
            string pic = Encode(row["AD_PicURL"].ToString());
            // Any AD_Type other than 2 or 3 falls to the text form.
            switch (Convert.ToInt32(row["AD_Type"]))
            {
                case 2: return link + "<img src=\"" + pic + "\" alt=\"" + Encode(row["AD_Alt"].ToString()) + "\"></a>";
                // The Flash form has no link or target.
                case 3: return "<embed src=\"" + pic + "\" type=\"application/x-shockwave-flash\">";
                default: return link + Encode(row["AD_NoteText"].ToString()) + "</a>";
            }
        }

        /// <summary>
        /// 行的链接：网站地址加 pattern，其中 {列名} 换为该行的值；pattern 只是 {列名} 时为该列的地址（站外资讯）
        /// </summary>
        private static string Link(string pattern, DataRow row)
        {
            // A pattern starting with { is taken as a whole-column URL; for example, {AI_Link}
            // returns that column's value unchanged and without the site domain.
            if (pattern.StartsWith("{"))
                return row[pattern.Trim('{', '}')].ToString();
            // Every {name} other than Suffix must be a column of the row, or the row lookup
            // throws; its value is escaped with Uri.EscapeDataString, so a U_Name of a b becomes
            // a%20b.
            return WebInfo.Instance.WebDomain + Regex.Replace(pattern, @"\{(\w+)\}", m => m.Groups[1].Value == "Suffix"
                ? WebInfo.Instance.WebSuffix : Uri.EscapeDataString(row[m.Groups[1].Value].ToString()));
        }

        /// <summary>
        /// 分页标签的上一页、下一页：生成静态页时用地址参数 previous、next 给的地址，否则为本页地址加 pageindex
        /// </summary>
        private static string PageLink(NameValueCollection query, string given, int page, string text)
        {
            // Addresses given as previous or next are used as they are.
            string url = query[given] ?? "";
            if (url == "")
            {
                List<string> pairs = new List<string>();
                // Rebuilds the current query without its old pageindex, escaping keys and values,
                // then adds the new page number; for example, typeid=5&pageindex=2 gives the next
                // link ?typeid=5&pageindex=3.
                foreach (string key in query.AllKeys)
                    if (key != null && key != "pageindex")
                        pairs.Add(Uri.EscapeDataString(key) + "=" + Uri.EscapeDataString(query[key]));
                pairs.Add("pageindex=" + page);
                url = "?" + string.Join("&", pairs);
            }
            return " <a class=\"pager\" href=\"" + Encode(url) + "\">" + text + "</a>";
        }

        /// <summary>
        /// HTML 编码（只换 &amp; &lt; &gt; 和引号，中文原样）
        /// </summary>
        private static string Encode(string s)
        {
            // & is replaced first so the entities added afterwards are not encoded twice.
            return s.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;").Replace("'", "&#39;");
        }

        private static string Get(Dictionary<string, string> p, string key)
        {
            string value;
            // Missing parameters read as empty strings, so callers test for "" rather than null.
            return p.TryGetValue(key, out value) ? value : "";
        }

        private static int Number(Dictionary<string, string> p, string key, int empty)
        {
            string value = Get(p, key);
            // An empty value falls back to the given default; any other text goes through
            // MyConvert.GetInt32.
            return value == "" ? empty : MyConvert.GetInt32(value);
        }
    }
}
