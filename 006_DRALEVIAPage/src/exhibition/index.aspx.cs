/*
 * On a first, non-post load, takes a page name from the raw URL, defaulting to exhibition, and
 * fills the SEO title, description, keywords and robots flag from that page's index SEO record;
 * with no record, only the title is set, from the module's CName.
 */
using System;
using DRALEVIA.Configuration;
using DRALEVIA.Template;
using System.Web;
namespace DRALEVIA.Page.exhibition
{
	public class index:ForeBasePage
	{
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                string pageName = "";
                string rawUrl = HttpContext.Current.Request.RawUrl;
                // A raw URL such as "/exhibition/index.aspx" splits into "", "exhibition" and
                // "index.aspx", so element 1 is "exhibition".
                pageName = rawUrl.Split('/')[1];


                if (pageName.Equals(""))
                {
                    pageName = "exhibition";
                }


                SEOInfo seoInfo = SEO.GetIndexPageSEO(pageName);
                if (seoInfo != null)
                {
                    seo.Title = seoInfo.Title;
                    seo.Description = seoInfo.Description;
                    seo.Keywords = seoInfo.Keywords;
                    seo.Robots = seoInfo.IsRobots;
                }
                else
                {
                    seo.Title = moduleConfig.GetItem(pageName).CName;
                }
            }
            
        }
	}
}
