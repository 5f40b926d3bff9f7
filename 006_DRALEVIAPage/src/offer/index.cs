/*
 * Sets the SEO fields for the offer module's index page on a non-post request, using the first
 * segment of the raw request URL as the SEO key.
 */
using System;
using System.Web;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Business;

namespace DRALEVIA.Page.offer
{
    /// <summary>
    ///     模块首页类 继承基类 ForeBasePage
    /// </summary>
    public class index : ForeBasePage
    {
        private ModuleInfo moduleInfo;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                string ename =  "";

                string url = HttpContext.Current.Request.RawUrl;
				
                // For "/offer/index.aspx" the split gives "", "offer", …, so ename is "offer". For
                // "/" element 1 is "", which falls back to "offer", as does a segment equal to the
                // offer module's SEName.
                ename = url.Split('/')[1];

                moduleInfo = moduleConfig.GetItem("offer");
                if (ename.Equals("") || moduleInfo.SEName.Equals(ename))
                {
                    ename = "offer";
                }

                SEOInfo si = SEO.GetIndexPageSEO(ename);
                if (si != null)
                {
                    seo.Title = si.Title;
                    seo.Description = si.Description;
                    seo.Keywords = si.Keywords;
                    seo.Robots = si.IsRobots;
                }
                else
                {
                    seo.Title = moduleConfig.GetItem(ename).CName;
                }
            }
        }
    }
}
