/*
 * Fills the SEO title, description, keywords and robots flag for the brand module's index page
 * from the stored index-page SEO entry for "brand", but only on a non-post request. When no entry
 * exists, only the title is set, to a fixed brand-information caption.
 */
using System;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;

namespace DRALEVIA.Page.brand
{
    /// <summary>
    ///     模块首页类 继承基类 ForeBasePage
    /// </summary>
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                SEOInfo si = SEO.GetIndexPageSEO("brand");
                if (si != null)
                {
                    seo.Title = si.Title;
                    seo.Description = si.Description;
                    seo.Keywords = si.Keywords;
                    seo.Robots = si.IsRobots;
                }
                else
                {
                    seo.Title = "品牌信息";
                }
            }
        }
    }
}
