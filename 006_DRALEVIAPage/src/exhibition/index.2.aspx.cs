/*
 * On the first, non-postback load, sets the exhibition index page's SEO title, description,
 * keywords and robots flag. The module flag is taken from the first URL path segment. Stored
 * index-page SEO for that flag is used when present; otherwise the title comes from the module's
 * configured name.
 */
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using System;
using System.Web;

namespace DRALEVIA.Page.exhibition
{
    /// <summary>
    /// 展会首页
    /// </summary>
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {

            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                string strIndexModuleFlag = "";
                string UrlStr = System.Web.HttpContext.Current.Request.RawUrl;
                // Splitting a raw URL such as "/exhibition/index.aspx" on '/' gives "",
                // "exhibition", ...; element 1 is the first path segment, and a bare "/" yields
                // "".
                strIndexModuleFlag = UrlStr.Split('/')[1];
                if (strIndexModuleFlag.Equals(""))
                {
                    strIndexModuleFlag = "exhibition";
                }

                SEOInfo info = SEO.GetIndexPageSEO(strIndexModuleFlag);
                if (info != null)
                {
                    seo.Title = info.Title;
                    seo.Description = info.Description;
                    seo.Keywords = info.Keywords;
                    seo.Robots = info.IsRobots;
                }
                else
                {
                    // Without stored SEO, only the title is set, using the module's CName.
                    seo.Title = moduleConfig.GetItem(strIndexModuleFlag).CName;

                }
                if (SEO.IsAppendWebName)
                {
                    seo.Title = seo.Title + "_" + webInfo.WebName;
                    seo.Description = seo.Description + "," + webInfo.WebName;
                    seo.Keywords = seo.Keywords + "," + webInfo.WebName;

                }
            }
        }
    }
}
