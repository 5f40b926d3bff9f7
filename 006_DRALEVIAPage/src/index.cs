/*
 * Runs the home page load step. On a request that is not a post, it takes the title, description,
 * keywords and robots flag from the "webindex" index-page template. When no template exists, only
 * the title is set, using the site name.
 */
using System;
using System.Web;
using DRALEVIA.Template;
using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Core;
using DRALEVIA.Plugin.DZ;


namespace DRALEVIA.Page
{
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                SEOInfo seoInfo = SEO.GetIndexPageSEO("webindex");
                if (seoInfo != null)
                {
                    seo.Title = seoInfo.Title;
                    seo.Description = seoInfo.Description;
                    seo.Keywords = seoInfo.Keywords;
                    seo.Robots = seoInfo.IsRobots;
                }
                else
                {
                    seo.Title = webInfo.WebName;
                }
            }
        }
    }
}
