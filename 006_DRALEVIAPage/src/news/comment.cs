/*
 * Shows one news article's comments and accepts new ones for it. A GET with ns_id makes OnLoad
 * load the article and fill the SEO fields and comment flag. It then sets either the member fields
 * or a login link, updates navigation from the article's first type id, and pages the visible
 * comments newest first. A POST goes to AddDiscuss, which checks the article, login, permission
 * and content before inserting and redirecting to the same comment address that LoginUrl uses as
 * its return target. GetHref overrides the channel link and picks a sub-domain, folder, static or
 * dynamic form.
 */
using System;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Model;
using System.Data;

namespace DRALEVIA.Page.news
{
    public class comment : ForeBasePage
    {
        /// <summary>
        /// One page of comment rows with the columns chosen in OnLoad; it stays an empty table when
        /// no article is loaded.
        /// </summary>
        public DataTable nsdislist = new DataTable();
        public string nsname = "";
        public string Geturl = "";
        public string NDUserID = "";
        public string NDUserName = "";
        public string NewsID = "";
        public string strMsg = "";
        public bool IsAllowComment = false;


        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // The comment list is built only on GET; a POST skips it and only stores a comment.
            if (!pageinfo.IsPost)
            {

                if (XYRequest.GetQueryString("ns_id") != "")
                {
                    this.NewsID = XYRequest.GetQueryString("ns_id");
                    long newsId = Convert.ToInt64(NewsID);
                    NewsInfo nsinfo = new News().GetItem(newsId);
                    if (nsinfo == null)
                    {
                        // PageError 1 marks a missing article, and the return leaves SEO,
                        // navigation and paging unset.
                        this.pageinfo.PageError = 1;
                        return;
                    }
                    nsname = nsinfo.Title;
                    seo.Title = nsinfo.Title;
                    seo.Description = nsinfo.Leadin;
                    seo.Keywords = nsinfo.Keyword;
                    seo.Robots = true;
                    this.IsAllowComment = nsinfo.IsAllowComment;
                    // The user fields stay empty for anonymous readers, who get the login link instead.
                    if (CheckUser.CheckUserLogin())
                    {
                        this.NDUserID = userinfo.userid.ToString();
                        this.NDUserName = userinfo.loginname;
                    }
                    else
                    {
                        this.Geturl = this.LoginUrl(newsId);
                    }
                    // TypeIds is a comma list; after RemoveComma and splitting, the first entry
                    // picks the navigation type.
                    string[] array = DRALEVIA.Core.Utils.RemoveComma(nsinfo.TypeIds).Split(',');
                    int typeId = MyConvert.GetInt32(array[0]);
                    this.UpdateNavigation("news", typeId);
                    // The page number comes from the pageindex query value and defaults to 1; the
                    // page size is fixed at 20.
                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    pageinfo.PageSize = 20;
                    // Only shown comments (ND_IsShow=1) of this article match, and newsId is a
                    // long, so it goes in as a plain number.
                    string strWhere = " ND_IsShow=1 and NS_ID = " + newsId + "";
                    int recTotal = 0;
                    // GetPaginationData returns the requested page and, through recTotal, the
                    // count of all matching rows, which becomes TotalRecord.
                    nsdislist = DRALEVIA.Business.Utils.GetPaginationData("XYV_NewsDiscuss", "ND_ID",
                        " ND_ID, U_Name,U_Flag, U_ID, ND_Content, ND_AddTime,U_HtmlPage ", "ND_ID desc", strWhere, pageinfo.PageSize,
                                                      pageinfo.PageIndex, out recTotal);
                    this.pageinfo.TotalRecord = recTotal;

                    this.pageinfo.DomainHost = System.Web.HttpContext.Current.Request.ServerVariables["HTTP_HOST"].Substring(System.Web.HttpContext.Current.Request.ServerVariables["HTTP_HOST"].IndexOf("."));
                    if (config.BogusStatic)
                    {
                        // With bogus static on, the paging address is a pattern with a {p}
                        // placeholder, for example news/comment-15-{p}, and it is URL-encoded
                        // next.
                        this.pageinfo.PageURL = config.WebURL + "news/comment-" + this.NewsID + "-{p}";
                        pageinfo.PageURL = DRALEVIA.Core.Utils.UrlEncode(pageinfo.PageURL);
                    }
                    // If PageURL contains pageindex after position 0, the address is rebuilt from
                    // RawUrl with that parameter cut out. For example,
                    // "/news/comment.aspx?ns_id=5&pageindex=3" becomes
                    // "/news/comment.aspx?ns_id=5": the removal starts one character before
                    // pageindex, at the '&', and runs to the end.
                    if(pageinfo.PageURL.IndexOf("pageindex")>0)
                    {
                        pageinfo.PageURL = System.Web.HttpContext.Current.Request.RawUrl;
                        pageinfo.PageURL = pageinfo.PageURL.Remove(pageinfo.PageURL.IndexOf("pageindex") - 1, pageinfo.PageURL.Substring(pageinfo.PageURL.IndexOf("pageindex")).Length + 1);
                    }
                    this.ListPage(this.pageinfo.PageIndex, this.pageinfo.PageURL);

                }
                else
                {
                    this.pageinfo.PageError = 1;
                }

            }
            else
            {
                this.AddDiscuss(MyConvert.GetInt64(XYRequest.GetQueryString("ns_id")));
            }
        }

        /// <summary>
        /// Stores a posted comment for the logged-in member on an article that allows comments;
        /// an empty comment is refused. Back to the comment list afterwards.
        /// </summary>
        private void AddDiscuss(long newsId)
        {
            // This address is the target of every redirect below except the missing-article and
            // login cases, so the user comes back to the same comment page.
            string url = config.WebURL + "news/comment." + config.Suffix + "?ns_id=" + newsId;
            NewsInfo nsinfo = new News().GetItem(newsId);
            // The content is trimmed first, so a comment of only spaces counts as empty in the
            // check below.
            string content = XYRequest.GetFormString("content").Trim();
            // The checks run in this order: article exists, member logged in, comments allowed,
            // content not empty; the first failure shows its message and nothing is stored.
            if (nsinfo == null)
            {
                this.GotoMsgBoxPage("资讯不存在或已被删除！", 5, config.WebURL + "news/");
            }
            else if (!CheckUser.CheckUserLogin())
            {
                this.GotoMsgBoxPage("请先登录再发表评论！", 5, this.LoginUrl(newsId));
            }
            else if (!nsinfo.IsAllowComment)
            {
                this.GotoMsgBoxPage("该资讯不允许评论！", 5, url);
            }
            else if (content.Equals(""))
            {
                this.GotoMsgBoxPage("评论内容不能为空！", 5, url);
            }
            else
            {
                // userinfo.userid is used only after the login check above has passed.
                new NewsDiscuss().Insert(newsId, userinfo.userid, content);
                this.GotoPage(url);
            }
        }

        /// <summary>
        /// The login page, coming back to this article's comments.
        /// </summary>
        private string LoginUrl(long newsId)
        {
            // The return address is JSEscape'd so its own ?ns_id= survives inside the surl
            // parameter.
            return config.WebURL + "login." + config.Suffix + "?surl="
                + DRALEVIA.Core.Utils.JSEscape(config.WebURL + "news/comment." + config.Suffix + "?ns_id=" + newsId);
        }

        protected override string GetHref(string moduleName, long typeId)
        {
            string dynamicUrl = config.WebURL + "news/{0}channel." + config.suffix + "?nt_id={1}";
            string staticUrl = config.WebURL + "news/{0}channel-{1}." + config.suffix;
            bool hasDomain = true;
            string folder = "";
            string domain = "";
            // The channel record is looked up before the typeId 0 check; it supplies the optional
            // folder and sub-domain name.
            NewsTitlesInfo titleInfo = new NewsTitles().GetItem((int)typeId);
            // A non-blank TempletFolderAddress becomes a path segment, so "tech" with type 7 gives
            // news/tech/channel-7 in the folder forms.
            if (titleInfo != null && !titleInfo.TempletFolderAddress.Trim().Equals(""))
            {
                folder = titleInfo.TempletFolderAddress.Trim() + "/";
            }
            // Type 0 means the news home on the main domain.
            if (typeId == 0)
            {
                return webInfo.WebDomain + "news";
            }
            string strTypeId = typeId.ToString();
            // hasDomain stays true only when the channel has its own domain name; otherwise the
            // main WebDomain is used.
            if (titleInfo != null && !titleInfo.DomainName.Equals(""))
            {
                domain = webInfo.GetSubDomain(titleInfo.DomainName);
            }
            else
            {
                domain = webInfo.WebDomain;
                hasDomain = false;
            }

            // With IsNewsDomain set and a channel domain, the link is that domain plus channel-7
            // (static) or channel?nt_id=7 (dynamic). Otherwise the folder pattern under news/ is
            // used, in its static or dynamic form.
            if (webInfo.IsBogusStatic)
            {
                if (webInfo.IsNewsDomain && hasDomain)
                {
                    return domain + "channel-" + strTypeId + "." + config.suffix;
                }
                return string.Format(staticUrl, folder, strTypeId);
            }
            if (webInfo.IsNewsDomain && hasDomain)
            {
                return domain + "channel." + config.suffix + "?nt_id=" + strTypeId;
            }
            return string.Format(dynamicUrl, folder, strTypeId);
        }
    }
}
