/*
 * Sets the SEO title, description, keywords and robots flag for the offer module index page on
 * first load. The first URL path segment picks the SEO record. An empty segment, or one matching
 * the offer module's SEName, is mapped to the module code "offer". The fallback title comes from
 * module configuration, and the site name can be appended.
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
namespace DRALEVIA.Page.offer
{
    public class index : ForeBasePage
    {
        /// <summary>
        /// Holds the "offer" module's configuration, loaded during OnLoad and used to compare
        /// against the URL.
        /// </summary>
        ModuleInfo moduleInfo;
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                ////此时要取出配置到数据库的SEO值进行替换，重新赋值
                string code = "";
                string url = HttpContext.Current.Request.RawUrl;
                code = url.Split('/')[1];
                // The offer configuration is loaded first so its SEName can be compared with the
                // URL segment below.
                moduleInfo = moduleConfig.GetItem("offer");//得到当前模块配置信息
                // If SEName is "products", a request to "/products/" yields code "products", which
                // becomes "offer" here.
                if (code.Equals("") || moduleInfo.SEName.Equals(code))
                {
                    code = "offer";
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
                    // A segment other than the SEName or empty is used as-is as the module code
                    // for this lookup.
                    seo.Title = moduleConfig.GetItem(code).CName;
                }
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
