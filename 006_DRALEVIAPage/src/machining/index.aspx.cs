/*
 * Sets the SEO title, description, keywords and robots flag for a module index page on first load.
 * The first URL path segment picks the SEO record, and "machining" is used when that segment is
 * empty. The module's CName is the fallback title, and the site name can be appended.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using DRALEVIA.Configuration;

using DRALEVIA.Template;

namespace DRALEVIA.Page.machining
{
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                //此时要取出配置到数据库的SEO值进行替换，重新赋值
                string code = "";
                string url = HttpContext.Current.Request.RawUrl;
                // For RawUrl "/machining/list.aspx" the split gives "", "machining", "list.aspx",
                // so index 1 is the first path segment.
                code = url.Split('/')[1];
                if (code.Equals(""))
                {
                    code = "machining";
                }
                SEOInfo _seoinfo = SEO.GetIndexPageSEO(code);

                if (_seoinfo != null)
                {
                    seo.Title = _seoinfo.Title;
                    seo.Description = _seoinfo.Description;
                    seo.Keywords = _seoinfo.Keywords;
                    seo.Robots = _seoinfo.IsRobots;
                }
                else
                {
                    // Only the title is set here; description and keywords keep whatever values
                    // they already had.
                    seo.Title = moduleConfig.GetItem(code).CName;
                }
                // This runs after both branches, so a title "Machining" becomes "Machining_"
                // followed by the web name.
                if (SEO.IsAppendWebName)
                {
                    seo.Title += "_" + webInfo.WebName;
                    seo.Description += "," + webInfo.WebName;
                    seo.Keywords += "," + webInfo.WebName;
                }
            }
        }
    }
}
