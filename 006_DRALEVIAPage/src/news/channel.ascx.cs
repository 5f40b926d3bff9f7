/*
 * Renders a news channel listing page: on a first (non-postback) load it reads the nt_id query
 * value, looks up that channel and sends the visitor to a message page if the id or record is
 * invalid. It then updates navigation, fills the SEO title, description and keywords from the
 * "news" list-page template, and sets the paging state: search condition, total record count and
 * page URL. GetHref builds the link to a channel page, inserting the channel's template folder and
 * choosing the static-style or query-string URL form.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Template;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using System.Web.Caching;
using DRALEVIA.Cache;
using DRALEVIA.Model;
namespace DRALEVIA.Page.news
{
    public class channel : ForeBasePage
    {
        [Obsolete]
        public string ntname = "";
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                string ntid = XYRequest.GetQueryString("nt_id");
                // An empty nt_id skips all setup, so no paging state is filled for this request.
                if (ntid != "")
                {
                    int NT_ID = MyConvert.GetInt32(ntid);
                    // A value that converts to zero or less is rejected before any database
                    // lookup, with the referrer as the return address.
                    if (NT_ID <= 0)
                    {
                        GotoMsgBoxPage("频道已被删除或不存在！", 5, System.Web.HttpContext.Current.Request.UrlReferrer + "");
                        return;
                    }
                    NewsTitlesInfo info = new NewsTitles().GetItem(Convert.ToInt32(ntid));
                    if (info == null)
                    {
                        GotoMsgBoxPage("频道已被删除或不存在！", 5, System.Web.HttpContext.Current.Request.UrlReferrer + "");
                        return;
                    }

                    // A non-empty folder gets a trailing slash so later concatenation yields e.g.
                    // "news/sub/channel-..."; an empty one leaves "news/channel-...".
                    string folder = info.NT_TempletFolderAddress.Trim();
                    if (!folder.Equals(""))
                        folder = folder + "/";
                    //更新菜单数据
                    UpdateNavigation("news", NT_ID);

                    //更新标题信息
                    SEOInfo seoinfo = SEO.GetListPageSEO("news");
                    if (seoinfo != null)
                    {
                        // The {keyword} placeholder in each template field is replaced by the
                        // channel name.
                        seo.Title = seoinfo.Title.Replace("{keyword}", info.NT_Name);
                        seo.Description = seoinfo.Description.Replace("{keyword}", info.NT_Name);
                        seo.Keywords = seoinfo.Keywords.Replace("{keyword}", info.NT_Name);
                        // With IsMatch, the name and a comma are also prepended, e.g. name "Tech"
                        // and keywords "a,b" give "Tech,a,b".
                        if (seoinfo.IsMatch)
                        {
                            seo.Description = info.NT_Name + "," + seo.Description;
                            seo.Keywords = info.NT_Name + "," + seo.Keywords;
                        }
                    }

                    pageinfo.PageIndex = XYRequest.GetInt("pageindex", 1);
                    // Only audited news rows qualify; the channel condition is parenthesised so
                    // any OR inside it stays inside the AND.
                    pageinfo.StrPageSeachWhere = " NS_IsAuditing = 1 and (" + DRALEVIA.Business.Utils.GetNewsChannelQueryWhere(NT_ID) + ")";
                    pageinfo.TotalRecord = DRALEVIA.Business.Utils.GetTotalRecotd("n_News", "NS_ID", pageinfo.StrPageSeachWhere);

                    // The static form leaves a "{p}" page placeholder, e.g. channel id 12 encodes
                    // "12-{p}" after "news/sub/channel-".
                    if (config.BogusStatic)
                        pageinfo.PageURL = config.WebURL + "news/" + folder + "channel-" + DRALEVIA.Core.Utils.UrlEncode(ntid + "-{p}");
                    else
                    {
                        pageinfo.PageURL = System.Web.HttpContext.Current.Request.RawUrl;
                        // Removes from the character before "pageindex" (its '?' or '&') to the
                        // end, e.g. "/news/channel.aspx?nt_id=3&pageindex=2" becomes
                        // "/news/channel.aspx?nt_id=3"; anything after pageindex is dropped too.
                        if (pageinfo.PageURL.IndexOf("pageindex") > 0)
                            pageinfo.PageURL = pageinfo.PageURL.Remove(pageinfo.PageURL.IndexOf("pageindex") - 1, pageinfo.PageURL.Substring(pageinfo.PageURL.IndexOf("pageindex")).Length + 1);
                    }
                }
            }
        }

        /// <summary>
        /// Returns e.g. WebURL + "news/channel-5." + suffix for typeId 5 with no folder in static
        /// mode, otherwise "news/channel." + suffix + "?nt_id=5"; this uses webInfo.IsBogusStatic,
        /// not config.BogusStatic as OnLoad does.
        /// </summary>
        protected override string GetHref(string moduleName, long typeId)
        {
            string url = config.WebURL + "news/" + "{0}" + "channel." + config.suffix + "?nt_id={1}";
            string bogusUrl = config.WebURL + "news/" + "{0}" + "channel-{1}." + config.suffix;
            string folder = ""; 
            NewsTitlesInfo info = new NewsTitles().GetItem((int)typeId);
            if (info != null && !info.NT_TempletFolderAddress.Trim().Equals(""))
                folder = info.NT_TempletFolderAddress.Trim() + "/";

            string id = typeId.ToString();
            // typeId 0 leaves the id part of the URL empty.
            if (typeId == 0)
                id = "";
            if (webInfo.IsBogusStatic)
            {
                return string.Format(bogusUrl, folder, id);
            }
            else
            {
                return string.Format(url, folder, id);
            }
        }
    }
}
