/*
 * Shows one news item, chosen by the ns_id query value, and sends the visitor to a message page
 * when the id is not positive or no item is found. IsChargeNews runs before anything reads
 * chargestate or cueinfo; when it leaves a prompt in cueinfo, the prompt replaces the body and the
 * method returns early. Otherwise the page fills the SEO fields and passes the text through the
 * keyword filter. It then adds attachment links and splits the body on editor page-break markers.
 * The requested page is kept, and numbered and previous/next links are written into
 * pageinfo.NumPage. The pseudo-static setting, the news-domain setting and the category's template
 * folder and bound domain decide the shape of every link built here, including those from GetHref
 * and GetAboutInfo.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Data;
using System.IO;

using DRALEVIA.Core;

using DRALEVIA.Configuration;

using DRALEVIA.Model;
using DRALEVIA.Business;

using DRALEVIA.Template;
using DRALEVIA.Label;

namespace DRALEVIA.Page.news
{
    /// <summary>
    /// 资讯内容页
    /// </summary>
    public class content : ForeBasePage
    {
        /// <summary>
        /// The loaded item, which OnLoad edits in place: it overwrites Title, Content, Adjunct and
        /// ChargeState before rendering. It stays null on postbacks and when the lookup fails,
        /// which GetAboutInfo checks.
        /// </summary>
        protected NewsInfo newsinfo;
        public short cn_visitpopedom = 0; //权限
        /// <summary>
        /// Filled through out parameters by the second GetIsCharged call in IsChargeNews and shown
        /// in the payment prompt.
        /// </summary>
        public int cnconsumewebmoney = 0; //虚拟货币
        public int cnconsumemoney = 0; //金额人民币
        /// <summary>
        /// Set from userinfo only when userinfo is not null, so anonymous visitors are checked with
        /// id 0.
        /// </summary>
        public long userId = 0;
        /// <summary>
        /// Label copied into newsinfo.ChargeState. It is "收费资讯" for charge codes -3 and -2, "已付费"
        /// for positive codes, and empty otherwise.
        /// </summary>
        private string chargestate = "";
        /// <summary>
        /// HTML message built by IsChargeNews. When it is not empty, OnLoad shows it instead of the
        /// body and skips attachments and pagination.
        /// </summary>
        public string cueinfo = "";
        /// <summary>
        /// Scratch value shared by the pagination loop and GetAboutInfo; each overwrites it before
        /// building a link.
        /// </summary>
        private string allDomainName = "";

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            
            #region 页面相关验证
            // This is appended before the postback check, so the client call is registered on
            // every request.
            this.pageinfo.OnLoadEvents += "GetDiscuss();";

            // All loading runs only on the first request; on a postback newsinfo stays null and
            // NumPage is not set here.
            if (this.pageinfo.IsPost == false)
            {
                long newsID = MyConvert.GetInt64(XYRequest.GetQueryString("ns_id"));
                if (newsID <= 0)
                {
                    // Appending "" turns a missing referrer into an empty string instead of a null
                    // reference.
                    this.GotoMsgBoxPage("资讯不存在或已被删除！", 5
                        , HttpContext.Current.Request.UrlReferrer + "");
                    return;
                }
                string url = XYRequest.GetUrl();
                this.newsinfo = new News().GetItem(newsID);
                if (this.newsinfo == null)
                {
                    this.GotoMsgBoxPage("资讯不存在或已被删除！", 5
                        , HttpContext.Current.Request.UrlReferrer + "");
                    return;
                }
                #endregion

                // Must run before chargestate is copied and cueinfo is tested below.
                this.IsChargeNews(newsID);

                #region SEO相关验证
                // The first entry of the item's comma list of category ids is used for SEO,
                // navigation and page links.
                string[] typeIds = Utils.RemoveComma(this.newsinfo.TypeIds)
                    .Split(',');
                int typeid = MyConvert.GetInt32(typeIds[0]);
                // The {keyword} placeholder is replaced by the title; for example, the template
                // "{keyword}_资讯" with title "A" gives "A_资讯".
                SEOInfo seoE = SEO.GetInfoPageSEO("news");
                if (seoE != null)
                {
                    seo.Title = seoE.Title.Replace("{keyword}", this.newsinfo.Title);
                    seo.Description = seoE.Description.Replace("{keyword}"
                        , this.newsinfo.Title);
                    seo.Keywords = seoE.Keywords.Replace("{keyword}"
                        , this.newsinfo.Title);
                    // Appends the category path. For a type of "国内_财经", the title gets "_国内_财经"
                    // and the keywords get ",国内,财经".
                    if (seoE.IsMatch)
                    {
                        string type = GetAllClassNameForSEO("news", typeid);
                        seo.Title += "_" + type;
                        seo.Description += "_" + type;
                        seo.Keywords += "," + type.Replace("_", ",");
                    }
                }
                // Falls back to the bare title when the template produced an empty title.
                if (seo.Title.Equals(""))
                {
                    seo.Title = this.newsinfo.Title;
                }
                if (!this.newsinfo.Keyword.Equals(""))
                {
                    seo.Keywords = this.newsinfo.Keyword + "," + seo.Keywords;
                }
                //增加网站名称后缀
                if (SEO.IsAppendWebName)
                {
                    seo.Title += "_" + this.webInfo.WebName;
                    seo.Description += "," + this.webInfo.WebName;
                    seo.Keywords += "," + this.webInfo.WebName;
                }
                seo.Robots = true;
                #endregion

                //处理过滤关键字
                this.newsinfo.Title = FiltrateKeyWord.LeachKeyWord(this.newsinfo.Title);
                this.newsinfo.SubTitle = FiltrateKeyWord.LeachKeyWord(this.newsinfo.SubTitle);
                this.newsinfo.Keyword = FiltrateKeyWord.LeachKeyWord(this.newsinfo.Keyword);
                this.newsinfo.Leadin = FiltrateKeyWord.LeachKeyWord(this.newsinfo.Leadin);
                this.newsinfo.ChargeState = this.chargestate;

                // Cleared so that charged items that are not yet readable carry no attachment
                // links; it is filled only in the readable branch below.
                this.newsinfo.Adjunct = "";


                this.UpdateNavigation("news", typeid);


                // Charged and not yet readable: the prompt becomes the whole body. Returning here
                // leaves NumPage unset and skips attachments.
                if (cueinfo != "")
                {
                    newsinfo.Content = "<div class=\"ChargeNewsSetBox\">";
                    newsinfo.Content += cueinfo;
                    newsinfo.Content += "</div>";
                    return;
                }
                else
                {
                    newsinfo.Content = FiltrateKeyWord.LeachKeyWord(newsinfo.Content);

                    newsinfo.Adjunct = this.GetNewsAdjunct(newsinfo.NewsId);
                }
                #region 处理分页
                // Page numbers are 1-based, and the default is 1.
                int curindex = XYRequest.GetQueryInt("index", 1);
                string[] pages = null;
                // The two checks match the marker with and without a semicolon after "always".
                // When both spellings occur, pages comes from the second split. For example,
                // "A<marker>B<marker>C" gives pages ["A","B","C"].
                if (newsinfo.Content.Contains("<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>"))
                {
                    // The marker is replaced by the character ┆ and split on it, so a ┆ already in
                    // the body also starts a new page.
                    pages = newsinfo.Content.Replace("<div style=\"page-break-after: always\"><span style=\"display: none\">&nbsp;</span></div>", "┆").Split('┆');
                }
                if (newsinfo.Content.Contains("<div style=\"page-break-after: always;\"><span style=\"display: none\">&nbsp;</span></div>"))
                {
                    pages = newsinfo.Content.Replace("<div style=\"page-break-after: always;\"><span style=\"display: none\">&nbsp;</span></div>", "┆").Split('┆');

                }
                StringBuilder sb = new StringBuilder("");
                // Cuts the raw URL from the character before the first "index" to the end. For
                // example, "/news/content.aspx?ns_id=5&index=3" becomes
                // "/news/content.aspx?ns_id=5", which is the base for the dynamic page links.
                string urlpage = HttpContext.Current.Request.RawUrl;
                if (urlpage.IndexOf("index") > 0)
                {
                    urlpage = urlpage.Remove(urlpage.IndexOf("index") - 1
                        , urlpage.Substring(urlpage.IndexOf("index")).Length + 1);
                }
                // Encoded because urlpage is written inside href attributes.
                urlpage = HttpUtility.HtmlAttributeEncode(urlpage);
                // Becomes false once a missing category or an empty bound domain sends links to
                // the main domain. It is never reset inside the loop.
                bool isorder = true;
                if (pages != null)
                {
                    for (int i = 0; i < pages.Length; i++)
                    {
                        // When curindex is outside 1..pages.Length, no page is chosen. Content
                        // then keeps the full body with its markers, and every number becomes a
                        // link.
                        if (i == curindex - 1)
                        {
                            newsinfo.Content = pages[i];
                        }

                        // The current page is written as plain text with no link.
                        if (i == curindex - 1)
                        {
                            sb.Append(i + 1);
                            sb.Append("&nbsp;");
                            continue;
                        }
                        //开启静态页
                        if (config.BogusStatic == true)
                        {
                            string TempletFolderAddress = "";

                            //是否有模板地址
                            NewsTitlesInfo newsModel = new NewsTitles().GetItem(typeid);
                            if (newsModel != null
                                && !newsModel.TempletFolderAddress.Trim().Equals(""))
                            {
                                TempletFolderAddress = newsModel.TempletFolderAddress.Trim() + "/";
                            }

                            //域名绑定开关
                            if ((newsModel == null) || (newsModel.DomainName.Equals("")))
                            {
                                this.allDomainName = this.webInfo.WebDomain;

                                isorder = false;
                            }
                            else
                            {
                                this.allDomainName = this.webInfo.GetSubDomain(newsModel.DomainName);
                            }
                            sb.Append("<a href=\"");
                            // For item 5, page 2, suffix "html" and no template folder, the
                            // main-domain branch gives WebURL + "news/content-5-2.html". The
                            // bound-domain branch gives allDomainName + "content-5-2.html".
                            if (this.webInfo.IsNewsDomain && isorder != false)
                            {
                                sb.Append(allDomainName);
                                sb.Append("content-");
                                sb.Append(newsinfo.NewsId);
                            }
                            else
                            {
                                sb.Append(config.WebURL);
                                sb.Append("news/" + TempletFolderAddress + "content-");
                                sb.Append(newsinfo.NewsId);
                            }

                            sb.Append("-");
                            sb.Append(i + 1);
                            sb.Append(".");
                            sb.Append(config.Suffix);
                            sb.Append("\" >");
                            sb.Append(i + 1);
                            sb.Append("</a>&nbsp;");
                        }
                        else
                        {
                            // The dynamic link adds "&index=n" to the trimmed URL, so that URL
                            // must already contain a query string such as ns_id.
                            sb.Append("<a href=\"");
                            sb.Append(urlpage);
                            sb.Append("&index=");
                            sb.Append(i + 1);
                            sb.Append("\" >");
                            sb.Append(i + 1);
                            sb.Append("</a>&nbsp;");
                        }
                    }
                    // Numbered links are published only when there are two or more pages. A body
                    // with no markers leaves pages null and skips this block.
                    int count = pages.Length;
                    if (count > 1)
                    {
                        this.pageinfo.NumPage = sb.ToString();
                    }
                    if (!this.pageinfo.NumPage.Equals(""))
                    {
                        // On the first page, "上一页" is plain text and the next link points to page
                        // 2.
                        if (curindex == 1)
                        {
                            this.pageinfo.NumPage = "上一页&nbsp;" + this.pageinfo.NumPage;
                            if (config.BogusStatic == true)
                            {
                                if (this.webInfo.IsNewsDomain)
                                {
                                    if (isorder != false)
                                    {
                                        // Returning here keeps the bound-domain link from being
                                        // overwritten by the main-domain link below.
                                        this.pageinfo.NumPage = this.pageinfo.NumPage
                                       + "<a href=\"" + allDomainName + "content-"
                                       + newsinfo.NewsId + "-2."
                                       + config.Suffix + "\">下一页</a>";
                                        return;
                                    }
                                }
                                this.pageinfo.NumPage = this.pageinfo.NumPage
                                    + "<a href=\"" + config.WebURL + "news/content-"
                                    + newsinfo.NewsId + "-2."
                                    + config.Suffix + "\">下一页</a>";
                            }
                            else
                            {
                                this.pageinfo.NumPage = this.pageinfo.NumPage
                                    + "<a href=\"" + urlpage + "&index=2\">下一页</a>";
                            }
                        }
                        else
                        {
                            // On later pages, the previous link points to curindex-1. The next
                            // link exists only while curindex < count; for example, with count 3
                            // and curindex 3 the end shows plain "下一页".
                            if (config.BogusStatic == true)
                            {
                                if (this.webInfo.IsNewsDomain)
                                {
                                    // isorder comes from the loop, which looked up the same
                                    // category for every link.
                                    if (isorder != false)
                                    {
                                        this.pageinfo.NumPage = "<a href=\"" + allDomainName + "content-"
                                   + newsinfo.NewsId + "-"
                                   + (curindex - 1) + "."
                                   + config.Suffix + "\">上一页</a>&nbsp;" + this.pageinfo.NumPage;
                                        if (curindex < count)
                                        {
                                            this.pageinfo.NumPage = this.pageinfo.NumPage
                                                + "<a href=\"" + allDomainName + "content-"
                                                + newsinfo.NewsId + "-" + (curindex + 1) + "."
                                                + config.Suffix + "\">下一页</a>";
                                        }
                                        else
                                        {
                                            this.pageinfo.NumPage += "下一页";
                                        }
                                        return;
                                    }
                                }
                                this.pageinfo.NumPage = "<a href=\"" + config.WebURL + "news/content-"
                                    + newsinfo.NewsId + "-"
                                    + (curindex - 1) + "."
                                    + config.Suffix + "\">上一页</a>&nbsp;" + this.pageinfo.NumPage;
                                if (curindex < count)
                                {
                                    this.pageinfo.NumPage = this.pageinfo.NumPage
                                        + "<a href=\"" + config.WebURL + "news/content-"
                                        + newsinfo.NewsId + "-" + (curindex + 1) + "."
                                        + config.Suffix + "\">下一页</a>";
                                }
                                else
                                {
                                    this.pageinfo.NumPage += "下一页";
                                }
                            }
                            else
                            {
                                this.pageinfo.NumPage = "<a href=\"" + urlpage + "&index="
                                    + (curindex - 1) + "\">上一页</a>&nbsp;" + this.pageinfo.NumPage;
                                if (curindex < count)
                                {
                                    this.pageinfo.NumPage = this.pageinfo.NumPage
                                        + "<a href=\"" + urlpage + "&index=" + (curindex + 1)
                                        + "\">下一页</a>";
                                }
                                else
                                {
                                    this.pageinfo.NumPage += "下一页";
                                }
                            }
                        }
                    }
                }
                #endregion
            }

        }


        #region 判断是否收费资讯start

        /// <summary>
        /// 判断是否收费资讯
        /// </summary>
        /// <param name="newsId"></param>
        private void IsChargeNews(long newsId)
        {
            // Decides whether the item needs a prompt and, if so, builds it into cueinfo.
            // chargestate is set along the way.
            ChargeNews bll_ChargeNews = new ChargeNews();

            // These are the defaults for the back link and the current absolute URL. The try block
            // replaces geturl with the referrer, and when there is no referrer the exception is
            // swallowed and the default stays.
            string geturl = config.weburl + "news/";
            // Drops the leading slash of RawUrl before joining it to config.WebURL.
            string NewUrl = config.WebURL + HttpContext.Current.Request.RawUrl.Substring(1);
            try
            {
                geturl = HttpContext.Current.Request.UrlReferrer.ToString();
                NewUrl = config.WebURL + HttpContext.Current.Request.RawUrl.Substring(1);
            }
            catch { }

            int consumeWebMoney; int consumeMoney;
            long loginUserId = 0;
            // Anonymous visitors are checked with user id 0.
            if (DRALEVIA.Business.CheckUser.CheckUserLogin())
            {
                loginUserId = this.userinfo.userid;
            }

            // First check: codes -3 and -2 continue as charged. Other negative codes, any positive
            // code, and code 0 with both prices zero all return with no prompt. Code 0 with a
            // price continues and leaves chargestate empty.
            int isfull = bll_ChargeNews.GetIsCharged(loginUserId, newsId, out consumeWebMoney, out consumeMoney);

            bool flagreturn = false;
            if (isfull < 0)
            {
                if (isfull == -3 || isfull == -2)
                {
                    chargestate = "收费资讯";
                }
                else
                {
                    chargestate = "";
                    flagreturn = true;
                }
            }
            else if (isfull > 0)
            {
                chargestate = "已付费";
                flagreturn = true;
            }
            else if (consumeWebMoney == 0 && consumeMoney == 0)
            {
                chargestate = "";
                flagreturn = true;
            }

            if (flagreturn)
                return;

            ChargeNewsSet newsSet = new ChargeNewsSet();

            //二、获取收费配置
            string temp = "0";
            if (temp.Equals(""))
            {
                this.pageinfo.PageError = 1;
            }
            // Converts temp to the read code. Code 0 builds a login or payment prompt, code 1
            // reports a payment result taken from ret, code 2 denies access, and any other code
            // sets PageError.
            short read_qx = MyConvert.GetInt16(temp); //查看权限
            #region 操作返回信息提示处理
            if (read_qx != 0 && read_qx != 1 && read_qx != 2)
            {
                this.pageinfo.PageError = 1;
            }
            if (read_qx == 0)
            {
                if (newsId.ToString() != "")
                {
                    // Empty URLs fall back to the news home and "#", so the prompt links always
                    // have a target.
                    if (string.IsNullOrEmpty(geturl))
                    {
                        geturl = config.WebURL + "news/";
                    }
                    if (string.IsNullOrEmpty(NewUrl))
                    {
                        NewUrl = "#";
                    }

                    if (userinfo != null)
                    {
                        userId = this.userinfo.userid;
                    }
                    // Second check. It also fills the public price fields shown in the dialog.
                    int iscode = bll_ChargeNews.GetIsCharged(userId, newsId, out cnconsumewebmoney, out cnconsumemoney);

                    if (iscode < 0)
                    {
                        // -3 gives login and register links, each carrying the escaped current URL
                        // as surl so the visitor can come back.
                        if (iscode == -3)
                        {
                            cueinfo = "<p>至少成为会员才能查看该资讯！<br/><br/><a href='" + config.weburl + "login." + config.suffix +
                            "?surl=" + Utils.JSEscape(NewUrl) + "'>现在登录</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href='" + config.weburl +
                            "register." + config.suffix + "?surl=" + Utils.JSEscape(NewUrl) + "'>注册新会员</a>&nbsp;&nbsp;&nbsp;&nbsp;<a href=\" " + HttpUtility.HtmlAttributeEncode(geturl) + " \">点此返回</a></p>";
                        }
                        else if (iscode == -2)
                        {
                            cueinfo = "<p><a href=\" " + HttpUtility.HtmlAttributeEncode(geturl) + " \">抱歉,您的权限不足.点此返回.</a></p>";
                        }
                        else
                        {
                            cueinfo = "<p><a href=\"" + HttpUtility.HtmlAttributeEncode(geturl) + "\">抱歉,请求出错.点此返回.</a></p>";
                        }
                    }
                    else
                    {
                        #region 弹出框

                        // Code 0 builds the confirmation dialog. Its buttons call Showok() and
                        // Showno(), and hidden inputs expose the prices, the item id and both URLs
                        // by element id. A positive code leaves cueinfo empty, so the body is
                        // shown.
                        if (iscode == 0)
                        {
                            StringBuilder TopIsChargeNews = new StringBuilder("");
                            TopIsChargeNews.Append("<h2>该新闻为收费新闻,查看该资讯.</h2><br />");
                            TopIsChargeNews.Append("<h2>将扣除虚拟货币:" + cnconsumewebmoney + ",<input type=\"hidden\" id=\"hwebmoney\" value=\"" + cnconsumewebmoney + "\" />&nbsp;现金货币:" + cnconsumemoney + "<input type=\"hidden\" id=\"hmoney\" value=\"" + cnconsumemoney + "\"/><input type=\"hidden\" id=\"NID\" value=\"" + newsId + "\" />;</h2>");
                            TopIsChargeNews.Append("<p  id=\"valueinfo\"></p>");
                            TopIsChargeNews.Append("<h2>");
                            TopIsChargeNews.Append("1:点击确定,系统将自动从您帐户扣除该资讯所需的金额<br />");
                            TopIsChargeNews.Append("2:点击取消,系统默认放弃查看该资讯并返回上一页面</h2>");
                            TopIsChargeNews.Append("<h2>");
                            TopIsChargeNews.Append("<input type=\"button\" value=\"确 定\" id=\"btnbuttonko\" name=\"button\" onclick=Showok(); class=\"button\"/>&nbsp;&nbsp;");
                            TopIsChargeNews.Append("<input type=\"button\" value=\"取 消\" id=\"btnbuttonno\" name=\"button\" onclick=Showno(); class=\"button\"/>");
                            TopIsChargeNews.Append("<input type=\"hidden\" id=\"geturl\" value=\"" + HttpUtility.HtmlAttributeEncode(geturl) + "\">");
                            TopIsChargeNews.Append("<input type=\"hidden\" id=\"newurl\" value=\"" + HttpUtility.HtmlAttributeEncode(NewUrl) + "\">");
                            TopIsChargeNews.Append("</h2>");
                            this.cueinfo = TopIsChargeNews.ToString();
                        }
                        #endregion
                    }
                }
                else
                {
                    this.pageinfo.PageError = 1;
                }
            }
            else if (read_qx == 1)
            {
                // Without a ret value the request sets PageError.
                if (XYRequest.GetQueryString("ret") != "")
                {
                    if (string.IsNullOrEmpty(geturl))
                    {
                        geturl = "#";
                    }

                    // ret=0参数错误 ret=1 扣费失败 ret=-1充值
                    int ret = Convert.ToInt32(XYRequest.GetQueryString("ret"));
                    if (ret == 0)
                    {
                        cueinfo = "<p><a href=\" " + HttpUtility.HtmlAttributeEncode(geturl) + " \">抱歉,参数错误.请稍后重试,点此返回.</a></p>";
                    }
                    else if (ret == 1)
                    {
                        cueinfo = "<p><a href=\" " + HttpUtility.HtmlAttributeEncode(geturl) + " \">扣款失败.请稍后重试,点此返回.</a></p>";
                    }
                    else if (ret == -1)
                    {
                        // A balance that is too low links to the top-up page and back to geturl.
                        string fullurl = config.WebURL + "user/inputmoney." + config.Suffix;
                        cueinfo = "<p><a href=\" " + fullurl + " \">抱歉,您的余额不足.您可以: 1.点此前往缴费页面.</a></p>";
                        cueinfo += "<p><a href=\" " + HttpUtility.HtmlAttributeEncode(geturl) + " \">2.点此返回.</a></p>";
                    }

                }
                else
                {
                    //非法参数请求时执行页面自动消息跳转提示页面
                    this.pageinfo.PageError = 1;
                }
            }
            else if (read_qx == 2)
            {
                if (string.IsNullOrEmpty(geturl))
                {
                    geturl = config.WebURL + "news/";
                }
                if (string.IsNullOrEmpty(NewUrl))
                {
                    NewUrl = "#";
                }
                // Code 2 always denies, whatever the user's state.
                cueinfo = "<p>您的权限不足以查看此条资讯！<br/><br/><a href=\" " + HttpUtility.HtmlAttributeEncode(geturl) + " \">点此返回</a></p>";
            }
            #endregion
        }
        #region 判断是否收费资讯end
        #endregion
        #endregion
        /// <summary>
        /// 获取附属资料
        /// </summary>
        /// <param name="newsId">资讯ID</param>
        /// <returns>附属资料链接</returns>
        private string GetNewsAdjunct(long newsId)
        {
            // Builds one download link per non-picture attachment of the item and returns "" when
            // there are none.
            StringBuilder sb = new StringBuilder("");
            DataTable dt_adjunct = new Attachment()
                .GetDataTable(newsId
                , AttachmentItem.NewsAdjunct, UploadFileType.NoPicture);
            string filepath = "", filename = "";
            // Random.Next(10, 99) yields 10 to 98, since the upper bound is exclusive.
            Random ran = new Random();
            foreach (DataRow row in dt_adjunct.Rows)
            {
                filepath = row["at_path"].ToString();

                filename = System.IO.Path.GetFileName(filepath);
                // The link is download.ashx?f=<new guid>-<at_id>-<random>; for attachment 7 it
                // looks like "f=<guid>-7-42". The visible text is only the file-name part of
                // at_path.
                sb.Append("<a href=\"").Append(this.config.WebURL)
                    .Append("common/download.ashx?f=")
                    .Append(Guid.NewGuid()).Append("-")
                    .Append(row["at_id"].ToString()).Append("-")
                    .Append(ran.Next(10, 99)).Append("\" target=\"_blank\">");
                sb.Append(filename);
                sb.Append("</a>&nbsp;");
            }
            return sb.ToString();
        }


        /// <summary>
        /// 栏目列表跳转地址
        /// </summary>
        /// <param name="moduleName">模块名称</param>
        /// <param name="typeId">栏目编号</param>
        /// <returns>跳转地址</returns>
        protected override string GetHref(string moduleName, long typeId)
        {
            #region /url/bussinesstype/channel.aspx?bt_id=xxxx
            // {0} is the template folder and {1} the category id. For folder "tech/", id 12 and
            // suffix "aspx", this gives WebURL + "news/tech/channel.aspx?nt_id=12".
            string notemplethref = this.config.WebURL + "news/"
               + "{0}channel" + "." + config.suffix + "?nt_id={1}";
            #endregion
            #region /url/bussinesstype/channel-xxxx.html
            // With the same values, this gives WebURL + "news/tech/channel-12.aspx".
            string templethref = this.config.WebURL + "news/" + "{0}channel-{1}" + "." + config.suffix;
            #endregion

            //跳转格式
            bool isorder = true;
            string TempletFolderAddress = "";
            string templetUrl = "";

            // Looked up before the typeId check, so the query also runs for id 0.
            NewsTitlesInfo tempModel = new NewsTitles().GetItem((int)typeId);
            if (tempModel != null && !tempModel.TempletFolderAddress.Trim().Equals(""))
            {
                TempletFolderAddress = tempModel.TempletFolderAddress.Trim() + "/";
            }

            // Id 0 maps to the news home on the main domain.
            if (typeId == 0)
            {
                return webInfo.WebDomain + "news";
            }
            string typeid = typeId.ToString();

            // An empty bound domain, or no category, turns off the bound-domain form.
            if (tempModel != null && !tempModel.DomainName.Equals(""))
            {

                templetUrl = this.webInfo.GetSubDomain(tempModel.DomainName);
            }
            else
            {
                templetUrl = webInfo.WebDomain;
                isorder = false;
            }

            // Reads webInfo.IsBogusStatic, while the pagination in OnLoad reads
            // config.BogusStatic.
            if (this.webInfo.IsBogusStatic)
            {//判断是否伪静态

                if (webInfo.IsNewsDomain)
                {
                    // The bound-domain form is used only when news domains are on and the category
                    // has a domain. Every other case uses the folder-based format string.
                    if (isorder)
                    {//判断是否绑定域名
                        return templetUrl + "channel-" + typeid + "." + config.suffix;
                    }
                }
                return string.Format(templethref, TempletFolderAddress, typeid);
            }
            else
            {
                if (webInfo.IsNewsDomain)
                {
                    if (isorder)
                    {
                        return templetUrl + "channel." + config.suffix + "?nt_id=" + typeid;
                    }
                }
                return string.Format(notemplethref, TempletFolderAddress, typeid);
            }

        }
        /// <summary>
        /// 相关主题信息
        /// </summary>
        /// <returns></returns>
        protected string GetAboutInfo()
        {
            // Returns "" before an item is loaded or when the related-news count is zero or less.
            // It returns a "无相关新闻" block when the lookup finds nothing.
            if (this.newsinfo == null
                || this.newsinfo.NewsId <= 0)
            {
                return "";
            }
            #region 判断相关信息数目
            if (this.webInfo.AboutNewsNum <= 0)
            {
                return "";
            }
            DataTable dt_about = new News().GetAboutNews(newsinfo.NewsId
                , this.webInfo.AboutNewsNum);
            if (dt_about == null || dt_about.Rows.Count < 1)
            {
                return "<div align=center>无相关新闻</div>";
            }
            StringBuilder sb = new StringBuilder("<ul>");
            string FolderAddress = "";
            string newsurl = "";
            string modelurl = "";



            foreach (DataRow row in dt_about.Rows)
            {
                FolderAddress = "";
                newsurl = "";
                modelurl = "";
                // Only the first id of the row's category list names the category for both links.
                string tempTypeid = row["nt_id"].ToString();
                tempTypeid = Utils.RemoveComma(tempTypeid);
                tempTypeid = tempTypeid.Split(',')[0];

                NewsTitlesInfo tempModel = new NewsTitles().GetItem(MyConvert.GetInt32(tempTypeid));
                if (tempModel != null && !tempModel.TempletFolderAddress.Trim().Equals(""))
                {
                    FolderAddress = tempModel.TempletFolderAddress.Trim() + "/";
                }

                bool isorder = true;

                //判断是否绑定域名
                if(tempModel==null)
                    
                    {
                    this.allDomainName = this.webInfo.WebDomain;

                    isorder = false;
                }
                else

                {
                    this.allDomainName = this.webInfo.GetSubDomain(tempModel.DomainName);
                }

                // A category with a fixed HTMLPage uses that page as the item link, overriding
                // every generated form.
                if (tempModel != null && !tempModel.HTMLPage.Equals(""))
                {
                    //绑定url地址
                    newsurl = tempModel.HTMLPage;
                }
                else if (DRALEVIA.Configuration.WebInfo.Instance.IsBogusStatic == true)
                {
                    // For ns_id 8, suffix "html", no folder and no news domain, the link becomes
                    // "/news/content-8.html". On a bound news domain it is the relative
                    // "content-8.html".
                    if (this.webInfo.IsNewsDomain)
                    {
                        if (isorder != false)
                        {
                            newsurl = "content-" + row["ns_id"] + "." + this.webInfo.WebSuffix;
                        }
                        else
                        {
                            newsurl = "/news/" + FolderAddress + "content-" + row["ns_id"] + "." + this.webInfo.WebSuffix;
                        }
                    }
                    else
                    newsurl = "/news/" + FolderAddress + "content-" + row["ns_id"] + "." + this.webInfo.WebSuffix;
                }
                else
                {
                    if (this.webInfo.IsNewsDomain && isorder != false)
                    {
                        newsurl = "content." + this.webInfo.WebSuffix + "?ns_id=" + row["ns_id"];
                    }
                    else
                        newsurl = "/news/" + FolderAddress + "content." + this.webInfo.WebSuffix + "?ns_id=" + row["ns_id"];
                }
                // The category link follows the same rules. For nt_id "3" in the main-domain case
                // it becomes "/news/channel-3.html", or "/news/channel.html?nt_id=3" without
                // pseudo-static.
                if (DRALEVIA.Configuration.WebInfo.Instance.IsBogusStatic == true)
                {//开启伪静态

                    if (this.webInfo.IsNewsDomain)
                    {
                        if (isorder != false)
                        {
                            modelurl = "channel-" + tempTypeid + "." + this.webInfo.WebSuffix;
                        }
                        else
                        {
                            modelurl = "/news/" + FolderAddress + "channel-" + tempTypeid + "." + this.webInfo.WebSuffix;
                        }
                    }
                    else
                    modelurl = "/news/" + FolderAddress + "channel-" + tempTypeid + "." + this.webInfo.WebSuffix;
                }
                else
                {
                    if (this.webInfo.IsNewsDomain && isorder != false)
                    {
                        modelurl = "channel." + this.webInfo.WebSuffix + "?nt_id=" + tempTypeid;
                    }
                    else
                        modelurl = "/news/" + FolderAddress + "channel." + this.webInfo.WebSuffix + "?nt_id=" + tempTypeid;
                }

                // Each entry is rendered as "[category] title date", with the date as yyyy-MM-dd
                // taken from ns_addtime.
                sb.Append("<li>");
                sb.Append("[");
                sb.Append("<a href='").Append(modelurl).Append("'>");
                sb.Append(row["NT_Name"]);
                sb.Append("</a>");
                sb.Append("]&nbsp;");
                sb.Append("<a href='").Append(newsurl).Append("' target='_blank'>");
                sb.Append(row["ns_newsName"]);
                sb.Append("</a>  ");
                sb.Append("<span>" + Convert.ToDateTime(row["ns_addtime"]).ToString("yyyy-MM-dd")).Append("</span>");
                sb.Append("</li>");
            }
            sb.Append("</ul>");
            return sb.ToString();
            #endregion
        }
    }
}
