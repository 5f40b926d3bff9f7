/*
 * On a first load, copies the job list page's SEO record, if one exists, into the page's SEO
 * fields.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using System.Web;
namespace DRALEVIA.Page.job
{
	public class sort:ForeBasePage
	{
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                SEOInfo seoInfo = SEO.GetListPageSEO("job");
                if (seoInfo != null)
                {
                    seo.Title = seoInfo.Title;
                    seo.Description = seoInfo.Description;
                    seo.Keywords = seoInfo.Keywords;
                    // The robots flag is set to true here rather than read from the record.
                    seo.Robots = true;
                }
               
            }
        }
	}
}
