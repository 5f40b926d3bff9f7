/*
 * On first load, applies the stored list-page SEO for the "job" module and forces robots on. When
 * nothing is stored, this page leaves seo untouched.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Core;

namespace DRALEVIA.Page.job
{
    public class sort : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                DRALEVIA.Configuration.SEOInfo info = base.SEO.GetListPageSEO("job");
                if (info != null)
                {
                    this.seo.Title = info.Title;
                    this.seo.Description = info.Description;
                    this.seo.Keywords = info.Keywords;
                    this.seo.Robots = true;
                }
            }
        }
    }
}
