/*
 * Renders a single news article page, gated by charge status and split into pages at editor
 * page-break markers. OnLoad runs only on a first request. It validates the ns_id query value and
 * calls IsChargeNews, which sets chargestate and may fill cueinfo with a login, payment or error
 * prompt. It then loads the article, builds SEO text, filters sensitive words and fills the
 * related-news list through InitAboutInfo. When cueinfo holds text, it replaces the article body.
 * Otherwise the body is filtered, attachment links are added, and page links are written to
 * pageinfo.NumPage. IsChargeNews must run before the body branch, because that branch reads
 * cueinfo.
 */
using System;
using System.Text;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Model;
using DRALEVIA.Template;
using System.Data;
using System.IO;
using System.Collections.Generic;

namespace DRALEVIA.Page.news
{
    public partial class content : ForeBasePage
    {
        /// <summary>
        /// Display fields for the article. Except ntname and NewsID, which this class never
        /// assigns, they are filled only when no charge prompt was produced.
        /// </summary>
        public string title = "";
        public string adddate = "";
        public string author = "";
        public string origin = "";
        public string infocontent = "";
        public string tag = "";
        public string ntname = "";
        public string pageurl = "";
        public string NewsID = "";
        //是否允许收藏评论
        protected int IsAllowComment;

        //标识资讯收费状态
        protected string chargestate = "";


        /// <summary>
        /// Prompt HTML from IsChargeNews; when non-empty, OnLoad shows it in place of the article
        /// body.
        /// </summary>
        public string cueinfo = "";

        public short cn_visitpopedom; //访问权限;
        public int cnconsumewebmoney;//使用虚拟币的价格
        public int cnconsumemoney;     //使用现金的价格
        /// <summary>
        /// User id for the second charge lookup in IsChargeNews; it stays 0 when userinfo is null.
        /// </summary>
        public long userId;

        protected DRALEVIA.Model.NewsInfo newsinfo;

        /// <summary>
        /// Everything after the IsPost check runs only on a first request; postbacks only register
        /// the client-side GetDiscuss() call.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Appends the script call to the page's load events, so the discussion script runs on
            // every request, including postbacks.
            pageinfo.OnLoadEvents += "GetDiscuss();";
            if (!pageinfo.IsPost)
            {
                // A missing or non-numeric ns_id becomes a value of 0 or less, which takes the
                // user to the message page with the referrer as the return target.
                var ns_id = MyConvert.GetInt64(XYRequest.GetQueryString("ns_id"));
                if (ns_id <= 0L)
                {
                    GotoMsgBoxPage("资讯不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                    return;
                }
                XYRequest.GetUrl();
                // Runs before the article is loaded, so a prompt can be set even for an id whose
                // article later turns out to be null.
                IsChargeNews(ns_id);
                var newsBll = new News();
                newsinfo = newsBll.GetItem(ns_id);
                if (newsinfo == null)
                {
                    GotoMsgBoxPage("资讯不存在或已被删除！", 5, HttpContext.Current.Request.UrlReferrer + "");
                    return;
                }

                // Any "{keyword}" placeholder in the site SEO templates for news pages is replaced
                // by the raw title, before sensitive-word filtering. For example, a title of
                // "Rates" turns "{keyword} - News" into "Rates - News".
                var tmpInfo = SEO.GetInfoPageSEO("news");
                if (tmpInfo != null)
                {
                    seo.Title = tmpInfo.Title.Replace("{keyword}", newsinfo.Title);
                    seo.Description = tmpInfo.Description.Replace("{keyword}", newsinfo.Title);
                    seo.Keywords = tmpInfo.Keywords.Replace("{keyword}", newsinfo.Title);
                    // With IsMatch set, the title is also appended: the description gains "_Rates"
                    // and the keywords gain ",Rates".
                    if (tmpInfo.IsMatch)
                    {
                        seo.Description += "_" + newsinfo.Title;
                        seo.Keywords += "," + newsinfo.Title;
                    }
                }

                // Falls back to the bare article title when no template produced one.
                if (seo.Title.Equals(""))
                {
                    seo.Title = newsinfo.Title;
                }
                // The article's own keywords go ahead of the template keywords.
                if (!newsinfo.Keyword.Equals(""))
                {
                    seo.Keywords = newsinfo.Keyword + "," + seo.Keywords;
                }
                seo.Robots = true;

                //敏感词过滤
                newsinfo.Title = FiltrateKeyWord.LeachKeyWord(newsinfo.Title);
                newsinfo.SubTitle = FiltrateKeyWord.LeachKeyWord(newsinfo.SubTitle);
                newsinfo.Keyword = FiltrateKeyWord.LeachKeyWord(newsinfo.Keyword);
                newsinfo.Leadin = FiltrateKeyWord.LeachKeyWord(newsinfo.Leadin);
                // Copies the status from IsChargeNews into the model. Attachments are cleared here
                // so that a charged article shows none unless the body branch below refills them.
                newsinfo.ChargeState = chargestate;
                newsinfo.Adjunct = "";

                // TypeIds can hold several category ids. After RemoveComma, the first entry is
                // taken as the category, for example "7,12" gives 7. This id drives the navigation
                // and the template folder used in static page links.
                var streansid = Utils.RemoveComma(newsinfo.TypeIds);
                string[] arr_id = streansid.Split(',');

                var ntId = MyConvert.GetInt32(arr_id[0]);

                UpdateNavigation("news", ntId);

                //相关信息
                InitAboutInfo(ns_id);
                // A non-empty prompt means the reader may not see the body, so it is wrapped in a
                // ChargeNewsSet box and all remaining display fields keep their defaults.
                if (cueinfo != "")
                {
                    newsinfo.Content = "<div class=\"ChargeNewsSetBox\">";
                    newsinfo.Content += cueinfo;
                    newsinfo.Content += "</div>";
                }
                else
                {
                    // Sensitive-word filtering runs on the full body before it is split, so every
                    // page segment is already filtered.
                    newsinfo.Content = FiltrateKeyWord.LeachKeyWord(newsinfo.Content);
                    newsinfo.Adjunct = GetNewsAdjunct(newsinfo.NewsId);

                    title = newsinfo.Title;
                    // The date is shown in the server culture's short date form.
                    adddate = Convert.ToDateTime(newsinfo.AddTime).ToShortDateString();
                    author = newsinfo.Author;
                    origin = newsinfo.Origin;

                    if (newsinfo.IsAllowComment)
                    {
                        IsAllowComment = 1;
                    }

                    tag = newsinfo.Tags;
                    // The 1-based page number comes from the index query value and defaults to 1.
                    var index = XYRequest.GetQueryInt("index", 1);
                    string[] Result_content = null;
                    // The editor inserts one of two page-break markers, which differ only by a
                    // trailing semicolon in the style. Each marker is swapped for the '┆'
                    // character and then split on it. Three markers give four segments.
                    if (newsinfo.Content.Contains(
                        "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>"))
                    {
                        Result_content =
                            newsinfo.Content.Replace(
                                "<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>",
                                "┆").Split('┆');
                    }
                    // Both checks read the unsplit content. If the second marker form is present,
                    // its split overwrites the first one.
                    if (newsinfo.Content.Contains(
                        "<div style=\"page-break-after: always;\"><span style=\"display: none\">&nbsp;</span></div>"))
                    {
                        Result_content =
                            newsinfo.Content.Replace(
                                "<div style=\"page-break-after: always;\"><span style=\"display: none\">&nbsp;</span></div>",
                                "┆").Split('┆');
                    }
                    // num collects the numbered page links. tmpHref is the current raw URL with
                    // any index parameter removed, so that "&index=n" can be appended.
                    var num = new StringBuilder("");
                    var tmpHref = HttpContext.Current.Request.RawUrl;
                    if (tmpHref.IndexOf("index") > 0)
                    {
                        // Removes everything from the character before "index" to the end. For
                        // example, "/news/content.aspx?ns_id=5&index=2" becomes
                        // "/news/content.aspx?ns_id=5". This assumes index is the last parameter.
                        tmpHref = tmpHref.Remove(tmpHref.IndexOf("index") - 1, tmpHref.Substring(tmpHref.IndexOf("index")).Length + 1);
                    }
                    // The URL is attribute-encoded because it is written into href values.
                    tmpHref = HttpUtility.HtmlAttributeEncode(tmpHref);
                    if (Result_content != null)
                    {
                        // Each segment gets a number, m + 1. The current one is plain text and the
                        // others are links. With 3 segments and index 2, the result is link 1,
                        // text 2, link 3. If index is outside 1..count, no segment is chosen and
                        // the body stays unsplit.
                        for (int m = 0; m < Result_content.Length; m++)
                        {
                            // The segment at position index - 1 becomes the visible body.
                            if (m == index - 1)
                            {
                                newsinfo.Content = Result_content[m];
                            }
                            if (m == index - 1)
                            {
                                num.Append(m + 1);
                                num.Append("&nbsp;");
                            }
                            else if (config.BogusStatic)
                            {
                                // In static URL mode, the category's template folder is looked up
                                // on each linked page number and placed after "news/". For
                                // example, folder "tech" gives news/tech/content-5-3.<suffix>.
                                var NTTemPath = "";
                                var NewTemInfo = new NewsTitles().GetItem(ntId);
                                if (NewTemInfo != null)
                                {
                                    if (!NewTemInfo.NT_TempletFolderAddress.Trim().Equals(""))
                                    {
                                        NTTemPath = NewTemInfo.NT_TempletFolderAddress.Trim() + "/";
                                    }
                                }
                                num.Append("<a href=\"");
                                num.Append(config.WebURL);
                                num.Append("news/" + NTTemPath + "content-");
                                num.Append(newsinfo.NewsId);
                                num.Append("-");
                                num.Append(m + 1);
                                num.Append(".");
                                num.Append(config.Suffix);
                                num.Append("\" >");
                                num.Append(m + 1);
                                num.Append("</a>&nbsp;");
                            }
                            else
                            {
                                // In dynamic mode, the link reuses the cleaned current URL plus
                                // the page number.
                                num.Append("<a href=\"");
                                num.Append(tmpHref);
                                num.Append("&index=");
                                num.Append(m + 1);
                                num.Append("\" >");
                                num.Append(m + 1);
                                num.Append("</a>&nbsp;");
                            }
                        }
                        // Numbered links are published only when the content really split into
                        // more than one segment.
                        var maxLength = Result_content.Length;
                        if (maxLength > 1)
                        {
                            pageinfo.NumPage = num.ToString();
                        }
                        // Prev/next links are built only when pageurl already holds text at this
                        // point; within this method, pageurl is written only afterwards, from
                        // NumPage.
                        if (!pageurl.Equals(""))
                        {
                            // On page 1, "上一页" (previous) is plain text, and "下一页" (next) always
                            // targets page 2.
                            if (index == 1)
                            {
                                pageinfo.NumPage = "上一页&nbsp;" + pageurl;
                                if (config.BogusStatic)
                                {
                                    pageinfo.NumPage += "<a href=\"" + config.WebURL + "news/content-" +
                                                        newsinfo.NewsId + "-2." + config.Suffix + "\">下一页</a>";
                                }
                                else
                                {
                                    pageinfo.NumPage += "<a href=\"" + tmpHref + "&index=2\">下一页</a>";
                                }
                            }
                            else if (config.BogusStatic)
                            {
                                // On later pages, the previous link always targets page 1, not
                                // index - 1. The next link targets index + 1 until the last
                                // segment, where it becomes plain text. These static links leave
                                // out the template folder.
                                pageinfo.NumPage = "<a href=\"" + config.WebURL + "news/content-" +
                                                   newsinfo.NewsId + "-1." +
                                                   config.Suffix + "\">上一页</a>&nbsp;" +
                                                   pageurl;
                                if (index < maxLength)
                                {
                                    pageinfo.NumPage += "<a href=\"" + config.WebURL + "news/content-" + newsinfo.NewsId +
                                                        "-" + (index + 1) + "." +
                                                        config.Suffix + "\">下一页</a>";
                                }
                                else
                                {
                                    pageinfo.NumPage += "下一页";
                                }

                            }
                            else
                            {
                                pageinfo.NumPage = "<a href=\"" + tmpHref + "&index=1\">上一页</a>&nbsp;" + pageurl;
                                if (index < maxLength)
                                {
                                    pageinfo.NumPage += "<a href=\"" + tmpHref + "&index=" + (index + 1) + "\">下一页</a>";
                                }
                                else
                                {
                                    pageinfo.NumPage += "下一页";
                                }
                            }
                        }
                        // infocontent and pageurl are assigned only when a page-break marker was
                        // found.
                        infocontent = newsinfo.Content;
                        pageurl = pageinfo.NumPage;
                    }
                }
            }
        }

        /// <summary>
        /// 核对是否收费资讯
        /// </summary>
        /// <param name="newsId">资讯Id</param>
        private void IsChargeNews(long newsId)
        {
            var cs = new ChargeNews();
            // The defaults are used when the request has no referrer. Reading a null UrlReferrer
            // throws, the empty catch swallows the exception, and the defaults are kept.
            var gourl = config.weburl + "news/";
            var nowurl = config.WebURL + HttpContext.Current.Request.RawUrl.Substring(1);
            try
            {
                gourl = HttpContext.Current.Request.UrlReferrer.ToString();
                nowurl = config.WebURL + HttpContext.Current.Request.RawUrl.Substring(1);
            }
            catch
            {
            }
            // gourl is encoded once here because it is later placed inside href and value
            // attributes.
            gourl = HttpUtility.HtmlAttributeEncode(gourl);

            int consumeMoney, consumeWebMoney;
            // Anonymous visitors are checked as user 0.
            var currentUserId = 0L;
            //当前登录会员
            if (CheckUser.CheckUserLogin())
            {
                currentUserId = userinfo.userid;
            }

            // The returned state decides the path. -2 or -3 means a charged article that still
            // needs handling. Other negative values mean the article is missing. A positive value
            // means already paid. Zero means unpaid, and it is free only when both prices are 0.
            var state = cs.GetIsCharged(currentUserId, newsId, out consumeMoney, out consumeWebMoney);

            #region 非收费新闻

            bool jump = false;
            if (state < 0)
            {
                // These two states continue into the charge handling below, labelled "收费资讯"
                // (charged news).
                if (state == -3 || state == -2)
                {
                    //以下情况属于收费新闻
                    chargestate = "收费资讯";
                }
                else
                {
                    //以下情况资讯不存在
                    chargestate = "";
                    jump = true;
                }
            }
            else if (state > 0)
            {
                // Already paid, so no prompt is set and the full body is shown.
                chargestate = "已付费";   //已经付费过的收费新闻
                jump = true;
            }
            else if (consumeMoney == 0 && consumeWebMoney == 0)
            {
                // Zero on both prices means a free article. A zero state with any non-zero price
                // does not return here and goes on to the prompt logic, with chargestate still
                // empty.
                chargestate = "";
                jump = true;  //无金额
            }

            if (jump)
            {
                return;
            }

            #endregion 非收费新闻

            #region 收费新闻则继续...

            new ChargeNewsSet();
            // The mode value chooses among three branches. "0" charges at view time. "1" shows the
            // result of a purchase through the ret query value. "2" denies by member group. With
            // "0", the first branch builds the prompt and returns.
            var str = "0";
            //收费新闻处理
            if (str.Equals(""))
            {
                pageinfo.PageError = 1;
            }
            // Any mode other than "0", "1" or "2" marks the page as an error.
            if (!str.Equals("0") && !str.Equals("1") && !str.Equals("2"))
            {
                pageinfo.PageError = 1;
            }
            //新闻查看原则设置，设置成浏览时扣费
            if (str.Equals("0"))
            {
                if (newsId.ToString() != "")
                {
                    // Falls back to the news home when there is no return URL, and to "#" when
                    // there is no current URL.
                    if (String.IsNullOrEmpty(gourl))
                    {
                        gourl = config.WebURL + "news/";
                    }
                    if (String.IsNullOrEmpty(nowurl))
                    {
                        nowurl = "#";
                    }
                    if (userinfo != null)
                    {
                        userId = userinfo.userid;
                    }

                    // The lookup is repeated with userId, which comes from userinfo whenever it
                    // exists, and the prices are written into the public fields used by the
                    // prompt.
                    var num = cs.GetIsCharged(userId, newsId, out cnconsumewebmoney, out cnconsumemoney);
                    if (num < 0)
                    {
                        // -3 means the visitor must log in. The login and register links carry the
                        // current URL, escaped, as surl so the reader can come back after signing
                        // in.
                        if (num == -3)
                        {
                            cueinfo = "<p>至少成为会员才能查看该资讯！<br/><br/><a href='" + config.weburl + "login." + config.suffix + "?surl=" + Utils.JSEscape(nowurl) + "'>现在登录</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href='" + config.weburl + "register." + config.suffix + "?surl=" + Utils.JSEscape(nowurl) + "'>注册新会员</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\" " + gourl + " \">点此返回</a></p>";
                        }
                        else if (num == -2)
                        {
                            cueinfo = "<p><a href=\" " + gourl + " \">抱歉,您的权限不足.点此返回.</a></p>";
                        }
                        else
                        {
                            cueinfo = "<p><a href=\"" + gourl + "\">抱歉,请求出错.点此返回.</a></p>";
                        }
                    }
                    else
                    {
                        // State 0 means a priced article not yet paid for, so a confirmation box
                        // is built. A positive state leaves cueinfo empty and the body is shown.
                        if (num == 0)
                        {
                            //弹出询问是否付费窗口
                            var sb = new StringBuilder("");
                            // The hidden fields hwebmoney, hmoney, NID, geturl and newurl carry
                            // the prices, the article id and both URLs. The buttons call the
                            // client-side Showok() and Showno() functions, which read these
                            // values.
                            sb.Append("<h2>该新闻为收费新闻,查看该资讯.</h2><br />");
                            sb.Append("<h2>将扣除虚拟货币:" + cnconsumewebmoney.ToString() + ",<input type=\"hidden\" id=\"hwebmoney\" value=\"" + cnconsumewebmoney.ToString() + "\" />&nbsp;现金货币:" + cnconsumemoney.ToString() + "<input type=\"hidden\" id=\"hmoney\" value=\"" + cnconsumemoney.ToString() + "\"/>");
                            sb.Append("<input type=\"hidden\" id=\"NID\" value=\"" + newsId + "\" />;</h2>");
                            sb.Append("<p  id=\"valueinfo\"></p>");
                            sb.Append("<h2>");
                            sb.Append("1:点击确定,系统将自动从您帐户扣除该资讯所需的金额<br />");
                            sb.Append("2:点击取消,系统默认放弃查看该资讯并返回上一页面</h2>");
                            sb.Append("<h2>");
                            sb.Append("<input type=\"button\" value=\"确 定\" id=\"btnbuttonko\" name=\"button\" onclick=Showok(); class=\"button\"/>&nbsp;&nbsp;");
                            sb.Append("<input type=\"button\" value=\"取 消\" id=\"btnbuttonno\" name=\"button\" onclick=Showno(); class=\"button\"/>");
                            sb.Append("<input type=\"hidden\" id=\"geturl\" value=\"" + gourl + "\">");
                            sb.Append("<input type=\"hidden\" id=\"newurl\" value=\"" + HttpUtility.HtmlAttributeEncode(nowurl) + "\">");
                            sb.Append("</h2>");
                            cueinfo = sb.ToString();
                        }
                    }
                }
                else
                {
                    pageinfo.PageError = 1;
                }
                // Returns so the later mode branches do not overwrite the prompt.
                return;
            }
            if (str.Equals("1"))
            {
                // Without ret, the page is marked as an error. Convert.ToInt32 throws on a
                // non-numeric ret.
                if (XYRequest.GetQueryString("ret") != "")
                {
                    if (String.IsNullOrEmpty(gourl))
                    {
                        gourl = "#";
                    }

                    //查看新闻权限检测：购买模式
                    var ret = Convert.ToInt32(XYRequest.GetQueryString("ret"));
                    // ret 0 means a parameter error and 1 means the deduction failed. -1 means
                    // insufficient balance and adds a link to the top-up page. Any other value
                    // leaves cueinfo unchanged.
                    if (ret == 0)
                    {
                        cueinfo = "<p><a href=\" " + gourl + " \">抱歉,参数错误.请稍后重试,点此返回.</a></p>";
                    }
                    else if (ret == 1)
                    {
                        cueinfo = "<p><a href=\" " + gourl + " \">扣款失败.请稍后重试,点此返回.</a></p>";
                    }
                    else if (ret == -1)
                    {
                        var pagejump = "" + config.WebURL + "user/inputmoney." + config.Suffix + "";
                        cueinfo = "<p><a href=\" " + pagejump + " \">抱歉,您的余额不足.您可以: 1.点此前往缴费页面.</a></p>";
                        cueinfo = cueinfo + "<p><a href=\" " + gourl + " \">2.点此返回.</a></p>";
                    }
                }
                else
                {
                    pageinfo.PageError = 1;
                }
                return;
            }
            //会员组权限，设置成会员扣费，不处理会员扣费
            if (str.Equals("2"))
            {
                if (String.IsNullOrEmpty(gourl))
                {
                    gourl = config.WebURL + "news/";
                }
                if (String.IsNullOrEmpty(nowurl))
                {
                    nowurl = "#";
                }

                // The member-group mode always denies, with a link back to the referrer or the
                // news home.
                cueinfo = "<p>您的权限不足以查看此条资讯！<br/><br/><a href=\" " + gourl + " \">点此返回</a></p>";
            }

            #endregion 新闻查看原则设置
        }

        /// <summary>
        /// 获取资讯附件下载
        /// </summary>
        /// <param name="newsId"></param>
        /// <returns></returns>
        private string GetNewsAdjunct(long newsId)
        {
            StringBuilder sbAdjunct = new StringBuilder("");
            // Lists the article's file attachments. An empty table yields an empty string, so
            // nothing is shown.
            DataTable dataTable = new Attachment().GetDataTable(newsId, AttachmentItem.News, UploadFileType.File);
            string path = "";
            string fileName = "";
            // One Random instance is used for all rows. Next(10, 99) yields 10 to 98 because the
            // upper bound is exclusive.
            Random random = new Random();
            foreach (DataRow dataRow in dataTable.Rows)
            {
                path = dataRow["at_path"].ToString();
                fileName = Path.GetFileName(path);

                // The download key is a fresh GUID, the attachment id and the random number joined
                // by hyphens, such as "<guid>-42-57". Only the file name from at_path is shown as
                // the link text.
                sbAdjunct.Append("<a href=\"").Append(config.WebURL).Append("common/download.ashx?f=")
                  .Append(Guid.NewGuid() + "-" + dataRow["at_id"].ToString() + "-" + random.Next(10, 99))
                  .Append("\" target=\"_blank\">");
                sbAdjunct.Append(fileName);
                sbAdjunct.Append("</a>&nbsp;");
            }

            return sbAdjunct.ToString();
        }

        /// <summary>
        /// Builds the channel URL for a category, with its template folder before "channel". In
        /// static mode, id 5 gives news/channel-5.&lt;suffix&gt;; otherwise it gives
        /// news/channel.&lt;suffix&gt;?nt_id=5. An id of 0 leaves the id part empty. The mode comes
        /// from webInfo.IsBogusStatic.
        /// </summary>
        protected override string GetHref(string moduleName, long typeId)
        {
            var chaUrl = config.WebURL + ("news/{0}channel." + config.suffix) + "?nt_id={1}";
            var chaBogUrl = config.WebURL + ("news/{0}channel-{1}." + config.suffix);
            var path = "";
            var temInfo = new NewsTitles().GetItem((int)typeId);
            if (temInfo != null)
            {
                if (!temInfo.NT_TempletFolderAddress.Trim().Equals(""))
                {
                    path = temInfo.NT_TempletFolderAddress.Trim() + "/";
                }
            }
            var id = typeId.ToString();
            if (typeId == 0L)
            {
                id = "";
            }
            if (webInfo.IsBogusStatic)
            {
                return string.Format(chaBogUrl, path, id);
            }
            return string.Format(chaUrl, path, id);
        }

        private void InitAboutInfo(long newsId)
        {
            // The related-news query still runs after this line, and its result overwrites
            // AboutInfo.
            if (webInfo.AboutNewsNum <= 0)
            {
                pageinfo.AboutInfo = "";
            }
            // No rows, or a null table, produces the "无相关新闻" (no related news) placeholder instead
            // of an empty list.
            DataTable dataTable = new News().GetAboutNews(newsId, webInfo.AboutNewsNum);
            if (dataTable == null || dataTable.Rows.Count < 1)
            {
                pageinfo.AboutInfo = "<div align=center>无相关新闻</div>";
            }
            else
            {
                StringBuilder stringBuilder = new StringBuilder("<ul>");
                foreach (DataRow dataRow in dataTable.Rows)
                {
                    //资讯 各级分类信息列表
                    var tmStr = dataRow["nt_id"].ToString();
                    // As in OnLoad, the first comma-separated id in nt_id picks the category for
                    // the channel link and its template folder.
                    tmStr = Utils.RemoveComma(tmStr);
                    var tmpNewsId = tmStr.Split(',')[0];
                    var path = "";
                    var temInfo = new NewsTitles().GetItem(MyConvert.GetInt32(tmpNewsId));
                    if (temInfo != null)
                    {
                        if (!temInfo.NT_TempletFolderAddress.Trim().Equals(""))
                        {
                            path = temInfo.NT_TempletFolderAddress.Trim() + "/";
                        }
                    }
                    // The mode is read from WebInfo.Instance here. Both forms use site-relative
                    // "/news/" links and show the category in brackets, then the article title and
                    // a yyyy-MM-dd date.
                    if (WebInfo.Instance.IsBogusStatic)
                    {
                        stringBuilder.Append("<li>");
                        stringBuilder.Append("[");
                        stringBuilder.Append("<a href='/news/" + path + "channel-").Append(tmpNewsId + "." + webInfo.WebSuffix)
                                     .Append("'>");
                        stringBuilder.Append(dataRow["NT_Name"]);
                        stringBuilder.Append("</a>");
                        stringBuilder.Append("]&nbsp;");
                        // The static form puts the ids in the path, as channel-7.<suffix> and
                        // content-5.<suffix>.
                        stringBuilder.Append("<a href='/news/" + path + "content-").Append(dataRow["ns_id"] + "." + webInfo.WebSuffix)
                                     .Append("' target='_blank'>");
                        stringBuilder.Append(dataRow["ns_newsName"]);
                        stringBuilder.Append("</a>  ");
                        stringBuilder.Append("<span>" + Convert.ToDateTime(dataRow["ns_addtime"]).ToString("yyyy-MM-dd"))
                                     .Append("</span>");
                        stringBuilder.Append("</li>");
                    }
                    else
                    {
                        stringBuilder.Append("<li>");
                        stringBuilder.Append("[");
                        // The dynamic form passes the ids as the nt_id and ns_id query values.
                        stringBuilder.Append("<a href='/news/" + path + "channel." + webInfo.WebSuffix + "?nt_id=")
                                     .Append(tmpNewsId)
                                     .Append("'>");
                        stringBuilder.Append(dataRow["NT_Name"]);
                        stringBuilder.Append("</a>");
                        stringBuilder.Append("]&nbsp;");
                        stringBuilder.Append("<a href='/news/" + path + "content." + webInfo.WebSuffix + "?ns_id=")
                                     .Append(dataRow["ns_id"])
                                     .Append("' target='_blank'>");
                        stringBuilder.Append(dataRow["ns_newsName"]);
                        stringBuilder.Append("</a>  ");
                        stringBuilder.Append("<span>" + Convert.ToDateTime(dataRow["ns_addtime"]).ToString("yyyy-MM-dd"))
                                     .Append("</span>");
                        stringBuilder.Append("</li>");
                    }
                }
                stringBuilder.Append("</ul>");
                pageinfo.AboutInfo = stringBuilder.ToString();
            }
        }
    }
}
