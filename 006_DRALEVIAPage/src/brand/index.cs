/*
 * Sets the search-engine title, description, keywords and robots flag for the brand page on a
 * first, non-postback load. It uses the stored settings for the "brand" key when they exist and a
 * fixed Chinese title otherwise, then may append the site name.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using DRALEVIA.Core;
using DRALEVIA.Business;
using DRALEVIA.Template;
using DRALEVIA.Model;
using DRALEVIA.Configuration;

namespace DRALEVIA.Page.brand
{
    /// <summary>
    /// Brand 【品牌信息】
    /// </summary>
    public class index : ForeBasePage
    {
        /// <summary>
        /// 页面加载
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (pageinfo.IsPost == false)
            {
                //获取搜索引擎优化信息
                SEOInfo config = SEO.GetIndexPageSEO("brand");
                if (config != null)
                {
                    seo.Title = config.Title;
                    seo.Description = config.Description;
                    seo.Keywords = config.Keywords;
                    seo.Robots = config.IsRobots;
                }
                else
                {
                    seo.Title = "品牌信息";
                }

                // The site name is appended to whichever values were just set, including the
                // fallback title.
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
