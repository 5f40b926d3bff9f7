/*
 * On non-post requests, fills the page's SEO fields using the first URL path segment as the key,
 * taking stored index-page SEO or, when none exists, the module's name.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Business;

namespace DRALEVIA.Page.machining
{
    /// <summary>
    /// 加工中心首页
    /// </summary>
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (!pageinfo.IsPost)
            {
                string pageflag = "";

                string url = System.Web.HttpContext.Current.Request.RawUrl;
                // RawUrl begins with '/', so element 1 is the first segment:
                // "/machining/index.aspx" gives "machining", and "/" gives "".
                pageflag = url.Split('/')[1];
                if (pageflag.Equals(""))
                {
                    pageflag = "machining";
                }
                SEOInfo seoInfo = SEO.GetIndexPageSEO(pageflag);//首页
                if (seoInfo != null)
                {
                    this.seo.Title = seoInfo.Title;
                    this.seo.Description = seoInfo.Description;
                    this.seo.Keywords = seoInfo.Keywords;
                    this.seo.Robots = seoInfo.IsRobots;
                }
                else
                {
                    // Only Title is set here; the other SEO fields keep their defaults.
                    this.seo.Title=this.moduleConfig.GetItem(pageflag).CName;
                }
            }
        }

    }
}
