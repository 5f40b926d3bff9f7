/*
 * Fills the page's SEO title, description, keywords and robots flag on a first, non-post load. The
 * data is looked up by the first path segment of the raw URL, with the module config name as a
 * fallback title.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
namespace DRALEVIA.Page.service
{
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.pageinfo.IsPost)
            {
                // RawUrl starts with '/', so element 0 is empty and element 1 is the first
                // segment. For "/service/index.aspx" it gives "service", and for "/" it gives "".
                string pageName = HttpContext.Current.Request.RawUrl.Split(new char[] { '/' })[1];
                if (pageName.Equals(""))
                {
                    pageName = "service";
                }
                SEOInfo indexPageSEO = SEO.GetIndexPageSEO(pageName);
                if (indexPageSEO != null)
                {
                    this.seo.Title = indexPageSEO.Title;
                    this.seo.Description = indexPageSEO.Description;
                    this.seo.Keywords = indexPageSEO.Keywords;
                    this.seo.Robots = indexPageSEO.IsRobots;
                }
                else
                {
                    // Without stored SEO data, only the title is set, from the module config
                    // item's CName.
                    this.seo.Title = this.moduleConfig.GetItem(pageName).CName;
                }
                // The site name is appended to all three fields, so an empty description becomes
                // "," followed by the name.
                if (SEO.IsAppendWebName)
                {
                    this.seo.Title = this.seo.Title + "_" + this.webInfo.WebName;
                    this.seo.Description = this.seo.Description + "," + this.webInfo.WebName;
                    this.seo.Keywords = this.seo.Keywords + "," + this.webInfo.WebName;
                }
            }
        }
    }
}
