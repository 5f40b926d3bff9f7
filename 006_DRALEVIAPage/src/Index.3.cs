/*
 * On a non-post request, fills the page's SEO fields from the index SEO record fetched with key
 * "-5": title, description, keywords, robots flag and navigation tags. When no record comes back,
 * only the title is set, to the site name.
 */
using System;
using System.Web;
using DRALEVIA.Business;
using DRALEVIA.Configuration;
using DRALEVIA.Core;
using DRALEVIA.Template;
using DRALEVIA.Model;


namespace DRALEVIA.Page
{
    public class Index : BasePage
    {
        public Index()
        {

            if (!pageinfo.IsPost)
            {
                IndexSEOInfo indexitem = new IndexSEO().GetItem("-5");
                if (indexitem != null)
                {
                    seo.Title = indexitem.IS_Title;
                    seo.Description = indexitem.IS_DSP;
                    seo.Keywords = indexitem.IS_KW;
                    if (indexitem.IS_Robots)
                    {
                        seo.Robots = true;
                    }
                    else
                    {
                        seo.Robots = false;
                    }
                    seo.Tags = indexitem.IS_Nav;
                }
                else
                {
                    // Description, keywords, robots and tags are not touched on this path.
                    seo.Title = webInfo.WebName;
                }
            }
        }
    }
}
