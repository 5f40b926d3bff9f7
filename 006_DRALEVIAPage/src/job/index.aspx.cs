/*
 * On a first (non-post) load, fills the page's SEO title, description, keywords and robots setting
 * from the "job" entry, or sets only a fixed title when that entry is missing.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
namespace DRALEVIA.Page.job
{
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.pageinfo.IsPost)
            {
                SEOInfo pageSEO = SEO.GetIndexPageSEO("job");
                if (pageSEO != null)
                {
                    this.seo.Title = pageSEO.Title;
                    this.seo.Description = pageSEO.Description;
                    this.seo.Keywords = pageSEO.Keywords;
                    this.seo.Robots = pageSEO.IsRobots;
                }
                else
                {
                    this.seo.Title = "企业招聘";
                }
            }
        }
    }
}
