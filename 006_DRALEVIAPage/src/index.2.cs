/*
 * Sets the search-engine metadata for the site's home page on a first, non-post load. The stored
 * SEO settings under the "webindex" key supply title, description, keywords and robots flag. When
 * no such settings exist, only the title is set, to the site name.
 */
namespace DRALEVIA.Page
{
    using System;
    using DRALEVIA.Business;
    using DRALEVIA.Configuration;
    using DRALEVIA.Core;
    using DRALEVIA.Label;
    using DRALEVIA.Model;
    using DRALEVIA.Template;

    public class index : ForeBasePage
    {
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (!this.pageinfo.IsPost)
            {
                SEOInfo iItem = base.SEO.GetIndexPageSEO("webindex");
                if (iItem != null)
                {
                    base.seo.Title = iItem.Title;
                    base.seo.Description = iItem.Description;
                    base.seo.Keywords = iItem.Keywords;
                    base.seo.Robots = iItem.IsRobots;
                }
                else
                {
                    base.seo.Title = this.webInfo.WebName;
                }
            }
        }
    }
}
