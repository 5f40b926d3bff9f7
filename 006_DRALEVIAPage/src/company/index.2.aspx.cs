/*
 * Sets the SEO title, description, keywords and robots flag of the company home page on first
 * load, taking them from the stored "company" index-page settings. When no settings exist it uses
 * a fixed title instead, and it can then append the site name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

using DRALEVIA.Configuration;
using DRALEVIA.Template;
using DRALEVIA.Business;



namespace DRALEVIA.Page.company
{
    /// <summary>
    /// 企业首页
    /// </summary>
    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);


            if (!this.pageinfo.IsPost)
            {

                #region SEO相关验证
                SEOInfo seoE = SEO.GetIndexPageSEO("company");
                if (seoE != null)
                {
                    seo.Title = seoE.Title;
                    seo.Description = seoE.Description;
                    seo.Keywords = seoE.Keywords;
                    seo.Robots = seoE.IsRobots;
                }
                else
                {
                    seo.Title = "企业导航";
                }
                //增加网站名称后缀
                if (SEO.IsAppendWebName)
                {
                    // With site name "Site", the title "Home" becomes "Home_Site", and the
                    // description and keywords each get ",Site" added.
                    seo.Title += "_" + this.webInfo.WebName;
                    seo.Description += "," + this.webInfo.WebName;
                    seo.Keywords += "," + this.webInfo.WebName;
                }
                #endregion

            }
        }
    }
}
