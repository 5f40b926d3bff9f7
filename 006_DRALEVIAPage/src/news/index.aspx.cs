/*
 * Sets the news index page's SEO title, description, keywords and robots flag, but only on a
 * non-post request. The values come from the configured "news" index SEO entry, or a fixed title
 * when there is none, and the site name may then be appended.
 */
using System;
using System.Web;

using DRALEVIA.Configuration;
using DRALEVIA.Business;
using DRALEVIA.Model;
using DRALEVIA.Core;


namespace DRALEVIA.Page.news
{
    public partial class index : ForeBasePage
    {
        /// <summary>
        /// 页面初始化事件
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            //基类OnLoad
            base.OnLoad(e);
            if (!pageinfo.IsPost)
            {
                //关注我们的搜索引擎优化
                DRALEVIA.Configuration.SEOInfo indexseo = SEO.GetIndexPageSEO("news");
                // Without a configured entry only Title is set, so Description and Keywords keep
                // whatever values seo already held.
                if (indexseo != null)
                {
                    seo.Title = indexseo.Title;
                    seo.Description = indexseo.Description;
                    seo.Keywords = indexseo.Keywords;
                    seo.Robots = indexseo.IsRobots;
                }
                else
                {
                    seo.Title = "资讯信息";
                }
                // With the setting on, a title "T" and site name "W" become "T_W", and description
                // and keywords get ",W" added.
                if (SEO.IsAppendWebName)
                {
                    //分类搜索引擎优化处理
                    seo.Title += "_" + webInfo.WebName;//后缀统一处理(空格或者减号)
                    seo.Description += "," + webInfo.WebName;//后缀统一处理(,或者分号)
                    seo.Keywords += "," + webInfo.WebName;//后缀统一处理(,或者分号)
                }
            }
        }
    }
}
